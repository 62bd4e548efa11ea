// Stand-in for MatBlazor (not served by any registry here): typography and cards.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MatBlazor;

public class MatHeadline6 : MatElementBase
{
    [Parameter] public string Style { get; set; }
    protected override string Tag => "h6";
    protected override string CssClass => "mdc-typography mdc-typography--headline6";
    protected override string ElementStyle => Style;
}

public class MatSubtitle2 : MatElementBase
{
    [Parameter] public string Style { get; set; }
    protected override string Tag => "h6";
    protected override string CssClass => "mdc-typography mdc-typography--subtitle2";
    protected override string ElementStyle => Style;
}

public class MatBody2 : MatElementBase
{
    [Parameter] public string Style { get; set; }
    protected override string Tag => "p";
    protected override string CssClass => "mdc-typography mdc-typography--body2";
    protected override string ElementStyle => Style;
}

public class MatCard : MatElementBase
{
    [Parameter] public string Class { get; set; }
    [Parameter] public string Style { get; set; }
    protected override string Tag => "div";
    protected override string CssClass => "mdc-card " + Class;
    protected override string ElementStyle => Style;
}

public class MatCardContent : MatElementBase
{
    protected override string Tag => "div";
    protected override string CssClass => "mdc-card__primary-action";
}

/// <summary>
/// The card's picture, drawn as the background of a block.
/// </summary>
public class MatCardMedia : ComponentBase
{
    [Parameter] public string ImageUrl { get; set; }
    [Parameter] public string Style { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "mdc-card__media");
        builder.AddAttribute(2, "style", $"background-image: url('{ImageUrl}');background-size: cover;{Style}");
        builder.CloseElement();
    }
}
