/*
 * Renders the page footer: a link whose text is the library name from Constants, followed by a
 * fixed line of text.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SolraZo.BlazorApp.Management.Shared
{
    public class MainFooter : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "footer");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "footer-content main-grid");
            builder.OpenElement(6, "a");
            // href receives the boolean true, and Blazor writes a true boolean attribute as the
            // bare attribute name with no value.
            builder.AddAttribute(7, "href", true);
            builder.AddContent(9, Constants.LibraryName);
            builder.CloseElement();
            builder.AddMarkupContent(10, "\r\n        is a library built with .NET 6.0\r\n    ");
            builder.CloseElement();
            builder.CloseElement();
        }
    }
}
