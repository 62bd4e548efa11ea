/*
 * Renders the site footer: a link labelled with Constants.LibraryName, followed by a fixed
 * sentence saying the library is built with .NET 6.0.
 */
#nullable enable
using SolraZo.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SolraZo.BlazorApp.Shared
{
    public class MainFooter : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "footer");
            builder.AddAttribute(2, "b-eqbufiv9y6");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "footer-content main-grid");
            builder.AddAttribute(5, "b-eqbufiv9y6");
            builder.OpenElement(6, "a");
            // href is added as an attribute with no value, so the link is rendered with href but
            // without an address.
            builder.AddAttribute(7, "href");
            builder.AddAttribute(8, "b-eqbufiv9y6");
            builder.AddContent(9, Constants.LibraryName);
            builder.CloseElement();
            builder.AddMarkupContent(10, "\r\n        is a library built with .NET 6.0\r\n    ");
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
