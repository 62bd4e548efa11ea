// Stand-in for MatBlazor (not served by any registry here): only what SolraZo's pages use.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MatBlazor;

/// <summary>
/// A component drawn as one element with its mdc-* class around its child content.
/// </summary>
public abstract class MatElementBase : ComponentBase
{
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected abstract string Tag { get; }

    protected abstract string CssClass { get; }

    protected virtual string ElementStyle => null;

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, Tag);
        builder.AddAttribute(1, "class", CssClass);
        builder.AddAttribute(2, "style", ElementStyle);
        builder.AddContent(3, ChildContent);
        builder.CloseElement();
    }
}
