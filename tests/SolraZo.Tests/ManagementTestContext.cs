using System.Text.Json;
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using SolraZo.Client;
using SolraZo.Shared;
using SolraZo.Shared.HubSchemas;
using Xunit;

namespace SolraZo.Tests;

/// <summary>
/// Services as both Startups register them, with AdminHubClient joined to the hub stand-in and
/// the browser's local storage answered by bUnit's JS interop.
/// </summary>
public abstract class ManagementTestContext : BunitContext, IAsyncLifetime
{
    private const string StorageKey = "authenticationInfo";

    protected HubTestServer Server { get; private set; }

    protected IAdminHub Hub { get; private set; }

    protected string Uri => Services.GetRequiredService<NavigationManager>().Uri;

    public async Task InitializeAsync()
    {
        Server = await HubTestServer.StartAsync();
        Hub = Server.Client();
        JSInterop.Mode = JSRuntimeMode.Loose;
        SolraZo.BlazorApp.Startup.ConfigServices(Services);
        SolraZo.BlazorApp.Management.Startup.ConfigServices(Services);
        Services.AddTransient(_ => new AdminHubClient(Server.Connection()));
    }

    async Task IAsyncLifetime.DisposeAsync() => await Server.DisposeAsync();

    /// <summary>
    /// Makes local storage hold these credentials, as after a sign-in.
    /// </summary>
    protected void StoreCredentials(AuthenticationInfo authenticationInfo) =>
        JSInterop.Setup<string>("localStorage.getItem", StorageKey).SetResult(JsonSerializer.Serialize(authenticationInfo));

    /// <summary>
    /// The credentials the page last wrote to local storage, or null when it wrote none.
    /// </summary>
    protected AuthenticationInfo WrittenCredentials()
    {
        var writes = JSInterop.Invocations["localStorage.setItem"];
        return writes.Count == 0 ? null : JsonSerializer.Deserialize<AuthenticationInfo>(
            (string)writes[^1].Arguments[1], new JsonSerializerOptions(JsonSerializerDefaults.Web));
    }

    /// <summary>
    /// Waits up to five seconds for work that no render shows, such as a navigation.
    /// </summary>
    protected static async Task Until(Func<bool> condition)
    {
        for (var i = 0; i < 100 && !condition(); i++)
            await Task.Delay(50);
        Assert.True(condition());
    }

    protected string LastAlert() => JSInterop.Invocations["alert"].LastOrDefault().Arguments?[0] as string;
}
