// Stand-in for the admin hub server (not part of this code): serves AdminHub at /hubs/adminhub
// on ServerBounds.Server, over the ASP.NET development certificate.
using AdminHubServer;
using SolraZo.Shared.ViewConstants;

var builder = WebApplication.CreateBuilder(args);
builder.Services.AddSignalR();
builder.Services.AddSingleton<AdminStore>();
var app = builder.Build();
app.MapHub<AdminHub>("/hubs/adminhub");
app.Run(ServerBounds.Server);
