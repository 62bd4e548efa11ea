// Stand-in for MatBlazor (not served by any registry here): the top app bar.
using Microsoft.AspNetCore.Components;

namespace MatBlazor;

public enum MatAppBarSectionAlign
{
    Start,
    End
}

public class MatAppBarContainer : MatElementBase
{
    protected override string Tag => "div";
    protected override string CssClass => "mdc-top-app-bar-container";
}

public class MatAppBar : MatElementBase
{
    [Parameter] public bool Fixed { get; set; }
    protected override string Tag => "header";
    protected override string CssClass => "mdc-top-app-bar primary-bg" + (Fixed ? " mdc-top-app-bar--fixed" : "");
}

public class MatAppBarRow : MatElementBase
{
    protected override string Tag => "div";
    protected override string CssClass => "mdc-top-app-bar__row";
}

public class MatAppBarSection : MatElementBase
{
    [Parameter] public MatAppBarSectionAlign Align { get; set; }
    protected override string Tag => "section";
    protected override string CssClass => "mdc-top-app-bar__section mdc-top-app-bar__section--align-" + Align.ToString().ToLowerInvariant();
}

public class MatAppBarTitle : MatElementBase
{
    protected override string Tag => "span";
    protected override string CssClass => "mdc-top-app-bar__title";
}

/// <summary>
/// The page below a fixed app bar.
/// </summary>
public class MatAppBarContent : MatElementBase
{
    [Parameter] public string Style { get; set; }
    protected override string Tag => "div";
    protected override string CssClass => "mdc-top-app-bar--fixed-adjust";
    protected override string ElementStyle => Style;
}
