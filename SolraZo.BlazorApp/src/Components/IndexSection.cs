/*
 * Renders one titled section block: an outer container, a header holding a title link and an alias
 * link that both point at Href, an optional outlined "Learn More" button link to the same Href,
 * and a content area wrapping the caller's ChildContent. Style goes on the outer container,
 * LabelStyle on the header and ContentStyle on the content div, while Class is added to the
 * content div's classes.
 */
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SolraZo.BlazorApp.Components;

public class IndexSection : ComponentBase
{
    [Parameter] public string Label { get; set; }

    [Parameter] public string LabelStyle { get; set; }

    [Parameter] public string Href { get; set; }

    [Parameter] public string Alias { get; set; }

    [Parameter] public RenderFragment ChildContent { get; set; }

    [Parameter] public string Class { get; set; }

    [Parameter] public string Style { get; set; }

    [Parameter] public string ContentStyle { get; set; }

    [Parameter] public int? HeadlineId { get; set; }

    [Parameter] public bool LearnMore { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenElement(0, "div");
        builder.AddAttribute(1, "class", "section-container");
        builder.AddAttribute(2, "style", Style);

        builder.OpenElement(3, "div");
        // A null HeadlineId falls back to 3, so the class is "mdc-typography--headline3
        // section-header"; passing 5 gives "mdc-typography--headline5 section-header".
        builder.AddAttribute(4, "class", $"mdc-typography--headline{HeadlineId ?? 3} section-header");
        builder.AddAttribute(5, "style", LabelStyle);

        builder.OpenElement(6, "div");
        builder.AddAttribute(7, "class", "section-title");

        builder.OpenElement(8, "a");
        builder.AddAttribute(9, "href", Href);
        builder.AddAttribute(10, "class", "section-title1");
        builder.AddContent(11, Label);
        builder.CloseElement();

        builder.OpenElement(12, "a");
        builder.AddAttribute(13, "href", Href);
        builder.AddAttribute(14, "class", "mdc-typography--caption section-alias mdc-typography--button");
        builder.AddContent(15, Alias);
        builder.CloseElement();

        builder.CloseElement();

        // When LearnMore is false the button is left out entirely; its fixed sequence numbers let
        // the renderer add or remove it cleanly between renders.
        if (LearnMore)
        {
            builder.OpenComponent<MatButtonLink>(16);
            builder.AddAttribute(17, "Icon", MatIconNames.More_horiz);
            builder.AddAttribute(18, "Href", Href);
            builder.AddAttribute(19, "Outlined", true);
            builder.AddAttribute(20, "ChildContent", (RenderFragment)(button =>
            {
                button.AddContent(21, "Learn More");
            }));
            builder.CloseComponent();
        }

        builder.CloseElement();

        builder.OpenElement(22, "div");
        // Class is appended after a space; a null Class concatenates as an empty string, leaving
        // just "section-content ".
        builder.AddAttribute(23, "class", "section-content " + Class);
        builder.AddAttribute(24, "style", ContentStyle);
        builder.AddContent(25, ChildContent);
        builder.CloseElement();

        builder.CloseElement();
    }
}
