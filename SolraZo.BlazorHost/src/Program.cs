using SolraZo.BlazorHost;

// Serves the public site and the back office as one Blazor Server app.
var builder = WebApplication.CreateBuilder(args);
builder.WebHost.UseStaticWebAssets();
SolraZo.BlazorApp.Startup.ConfigServices(builder.Services);
SolraZo.BlazorApp.Management.Startup.ConfigServices(builder.Services);
builder.Services.AddRazorComponents().AddInteractiveServerComponents();

var app = builder.Build();
// An address with no page, typed in, is answered by the 404 page.
app.UseStatusCodePagesWithReExecute("/404");
app.UseAntiforgery();
app.MapStaticAssets();
app.MapRazorComponents<App>()
    .AddInteractiveServerRenderMode()
    .AddAdditionalAssemblies(Routes.PageAssemblies);
app.Run();
