using System.Reflection;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using SolraZo.BlazorApp.Pages;
using RouteData = Microsoft.AspNetCore.Components.RouteData;

namespace SolraZo.BlazorHost;

/// <summary>
/// Routes over both libraries: a back-office page is laid out by the back office's layout, every
/// other page by the public site's; an address with no page shows NotFoundPage.
/// </summary>
public class Routes : ComponentBase
{
    private static readonly Assembly ManagementAssembly = typeof(SolraZo.BlazorApp.Management.Startup).Assembly;

    public static readonly Assembly[] PageAssemblies = { typeof(SolraZo.BlazorApp.Startup).Assembly, ManagementAssembly };

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<Router>(0);
        builder.AddAttribute(1, "AppAssembly", PageAssemblies[0]);
        builder.AddAttribute(2, "AdditionalAssemblies", new[] { ManagementAssembly });
        builder.AddAttribute(3, "NotFoundPage", typeof(NotFoundPage));
        builder.AddAttribute(4, "Found", (RenderFragment<RouteData>)(routeData => found =>
        {
            found.OpenComponent<RouteView>(5);
            found.AddAttribute(6, "RouteData", routeData);
            found.AddAttribute(7, "DefaultLayout", routeData.PageType.Assembly == ManagementAssembly
                ? typeof(SolraZo.BlazorApp.Management.Shared.MainLayout)
                : typeof(SolraZo.BlazorApp.Shared.MainLayout));
            found.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
