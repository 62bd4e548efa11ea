using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SolraZo.BlazorHost;

/// <summary>
/// The document: the public site's stylesheet and theme around the router, which runs
/// interactively on the server without prerendering.
/// </summary>
public class App : ComponentBase
{
    /// <summary>
    /// Not prerendered: the home page's picture wall starts its timer while it renders, and the
    /// back office reads the browser's storage only once it is interactive.
    /// </summary>
    private static readonly IComponentRenderMode InteractiveServer = new InteractiveServerRenderMode(prerender: false);

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<!DOCTYPE html>\n");
        builder.OpenElement(1, "html");
        builder.AddAttribute(2, "lang", "zh");
        builder.OpenElement(3, "head");
        builder.AddMarkupContent(4, "<meta charset=\"utf-8\" />\n<base href=\"/\" />\n<link rel=\"stylesheet\" href=\"_content/SolraZo.BlazorApp/css/site.css\" />\n");
        builder.OpenComponent<HeadOutlet>(5);
        builder.AddComponentRenderMode(InteractiveServer);
        builder.CloseComponent();
        builder.CloseElement();
        builder.OpenElement(6, "body");
        builder.OpenComponent<MatThemeProvider>(7);
        builder.AddAttribute(8, "Theme", SolraZo.BlazorApp.Startup.Theme);
        builder.AddAttribute(9, "ChildContent", (RenderFragment)(content =>
        {
            content.OpenComponent<Routes>(10);
            content.AddComponentRenderMode(InteractiveServer);
            content.CloseComponent();
        }));
        builder.CloseComponent();
        builder.AddMarkupContent(11, "\n<script src=\"_framework/blazor.web.js\"></script>\n");
        builder.CloseElement();
        builder.CloseElement();
    }
}
