/*
 * Page at "/404", rendered inside MainLayout. It sets the browser title, shows a large "404 Not
 * Found" heading, then a message line ending in a link whose text is the library name.
 */
using SolraZo.BlazorApp.Shared;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SolraZo.BlazorApp.Pages;

[Layout(typeof(MainLayout))]
[Route("/404")]
public class NotFoundPage : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(2, "404 Not Found");
        }));
        builder.CloseComponent();

        builder.OpenElement(3, "div");
        builder.AddAttribute(4, "class", "main-grid not-found-main");
        builder.AddMarkupContent(5, "<h2 class=\"mdc-typography--headline2\">404 Not Found</h2>");

        builder.OpenElement(6, "p");
        builder.AddAttribute(7, "class", "mdc-typography--headline5");
        // The newlines and indentation in this markup collapse to single spaces when the browser
        // renders it.
        builder.AddMarkupContent(8, "\n        没有找到指定的资源。\n        返回\n        ");
        builder.OpenElement(9, "a");
        builder.AddAttribute(10, "href");
        builder.AddContent(11, Constants.LibraryName);
        builder.CloseElement();
        // The period is added as separate markup so it follows the link directly.
        builder.AddMarkupContent(12, ".\n    ");
        builder.CloseElement();

        builder.CloseElement();
    }
}
