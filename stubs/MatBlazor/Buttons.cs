// Stand-in for MatBlazor (not served by any registry here): buttons and icon names.
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace MatBlazor;

/// <summary>
/// Material icon names; an icon shows its name as its text.
/// </summary>
public static class MatIconNames
{
    /// <summary>
    /// Only four names are defined in this stub, whereas MatBlazor's MatIconNames holds the whole
    /// Material icon set.
    /// </summary>
    public const string Home = "home";
    public const string Search = "search";
    public const string More_horiz = "more_horiz";
    public const string Perm_identity = "perm_identity";
}

public class MatButton : ComponentBase
{
    [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }
    [Parameter] public bool Raised { get; set; }
    [Parameter] public bool Disabled { get; set; }
    [Parameter] public EventCallback<bool> DisabledChanged { get; set; }
    [Parameter] public string Style { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "button");
        builder.AddAttribute(1, "class", "mdc-button" + (Raised ? " mdc-button--raised" : ""));
        builder.AddAttribute(2, "style", Style);
        builder.AddAttribute(3, "disabled", Disabled);
        builder.AddAttribute(4, "onclick", OnClick);
        builder.OpenElement(5, "span");
        builder.AddAttribute(6, "class", "mdc-button__label");
        builder.AddContent(7, ChildContent);
        builder.CloseElement();
        builder.CloseElement();
    }
}

/// <summary>
/// A link drawn as a button, with an icon before its text.
/// </summary>
public class MatButtonLink : ComponentBase
{
    [Parameter] public string Href { get; set; }
    [Parameter] public string Icon { get; set; }
    [Parameter] public bool Outlined { get; set; }
    [Parameter] public RenderFragment ChildContent { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "a");
        builder.AddAttribute(1, "class", "mdc-button" + (Outlined ? " mdc-button--outlined" : ""));
        builder.AddAttribute(2, "href", Href);
        builder.OpenElement(3, "i");
        builder.AddAttribute(4, "class", "material-icons mdc-button__icon");
        builder.AddContent(5, Icon);
        builder.CloseElement();
        builder.OpenElement(6, "span");
        builder.AddAttribute(7, "class", "mdc-button__label");
        builder.AddContent(8, ChildContent);
        builder.CloseElement();
        builder.CloseElement();
    }
}

/// <summary>
/// An icon that is a link when Link is given, and a button raising OnClick otherwise.
/// </summary>
public class MatIconButton : ComponentBase
{
    [Parameter] public string Icon { get; set; }
    [Parameter] public string Link { get; set; }
    [Parameter] public EventCallback<MouseEventArgs> OnClick { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        if (Link is null)
        {
            builder.OpenElement(0, "button");
            builder.AddAttribute(1, "onclick", OnClick);
        }
        else
        {
            builder.OpenElement(2, "a");
            builder.AddAttribute(3, "href", Link);
        }
        builder.AddAttribute(4, "class", "mdc-icon-button material-icons");
        builder.AddContent(5, Icon);
        builder.CloseElement();
    }
}
