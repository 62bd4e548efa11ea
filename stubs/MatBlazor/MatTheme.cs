// Stand-in for MatBlazor (not served by any registry here): the theme colours.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace MatBlazor;

public class MatTheme
{
    public string Primary { get; set; }
    public string Background { get; set; }
    public string Surface { get; set; }
}

/// <summary>
/// Applies the theme as the --mdc-theme-* CSS variables around its child content.
/// </summary>
public class MatThemeProvider : ComponentBase
{
    [Parameter] public MatTheme Theme { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "style");
        builder.AddContent(1, $":root {{ --mdc-theme-primary: {Theme.Primary}; --mdc-theme-background: {Theme.Background}; --mdc-theme-surface: {Theme.Surface}; }}");
        builder.CloseElement();
        builder.AddContent(2, ChildContent);
    }
}
