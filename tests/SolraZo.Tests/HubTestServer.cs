/*
 * Starts the admin hub inside the test process on ASP.NET Core's TestServer, with SignalR and a
 * singleton AdminStore, so each instance keeps its own store for as long as it lives. Connection
 * builds a SignalR client whose HTTP requests go through the test server's handler instead of the
 * network. Client wraps such a connection in AdminHubClient, and SignIn asks a hub for
 * credentials. The assembly-wide attribute runs tests one at a time.
 */
using AdminHubServer;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Http.Connections;
using Microsoft.AspNetCore.SignalR.Client;
using Microsoft.AspNetCore.TestHost;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using SolraZo.Client;
using SolraZo.Shared;
using SolraZo.Shared.HubSchemas;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SolraZo.Tests;

/// <summary>
/// The admin hub stand-in started inside the test process, with a fresh store each time.
/// </summary>
public sealed class HubTestServer : IAsyncDisposable
{
    private readonly WebApplication _app;

    private HubTestServer(WebApplication app) => _app = app;

    public static async Task<HubTestServer> StartAsync()
    {
        var builder = WebApplication.CreateBuilder();
        // Replaces the real web server with the in-memory test server, so nothing listens on a
        // port.
        builder.WebHost.UseTestServer();
        builder.Logging.ClearProviders();
        builder.Services.AddSignalR();
        builder.Services.AddSingleton<AdminStore>();
        var app = builder.Build();
        app.MapHub<AdminHub>("/hubs/adminhub");
        await app.StartAsync();
        return new HubTestServer(app);
    }

    public HubConnection Connection()
    {
        var server = _app.GetTestServer();
        return new HubConnectionBuilder()
            .WithUrl(new Uri(server.BaseAddress, "hubs/adminhub"), options =>
            {
                // Long polling keeps the connection to ordinary HTTP requests, which the handler
                // from CreateHandler serves in memory.
                options.Transports = HttpTransportType.LongPolling;
                options.HttpMessageHandlerFactory = _ => server.CreateHandler();
            })
            .Build();
    }

    /// <summary>
    /// A client as the back office holds it, on its own connection.
    /// </summary>
    public IAdminHub Client() => new AdminHubClient(Connection());

    /// <summary>
    /// By default this signs in user 1 with the password "admin". The returned AuthenticationInfo
    /// is what tests place in local storage for the pages to read.
    /// </summary>
    public static async Task<AuthenticationInfo> SignIn(IAdminHub hub, int userId = 1, string password = "admin") =>
        await hub.GetAuthentication(new AuthenticationInfo { UserId = userId, Password = password });

    public ValueTask DisposeAsync() => _app.DisposeAsync();
}
