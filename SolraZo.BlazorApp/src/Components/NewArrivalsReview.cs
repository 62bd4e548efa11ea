/*
 * Renders a fixed card-styled placeholder as static markup, with no parameters or state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SolraZo.BlazorApp.Components;

public class NewArrivalsReview : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.AddMarkupContent(0, "<div class=\"new-arrivals-review mdc-card\"><span>1</span></div>");
    }
}
