/*
 * Renders one news entry as a MatCard whose whole body is a link to Href. Inside the link are an
 * image of fixed height, a block with the title and date, and the body text. Each nested
 * RenderFragment supplies the ChildContent of the component that encloses it, so the tree runs
 * card, card content, anchor, then the pieces. Parameters go straight into the markup; only Width
 * and Date are transformed first.
 */
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;

namespace SolraZo.BlazorApp.Components;

public class NewsItem : ComponentBase
{
    [Parameter] public string Title { get; set; }

    [Parameter] public string Content { get; set; }

    [Parameter] public DateTime Date { get; set; }

    [Parameter] public string Image { get; set; }

    [Parameter] public string Width { get; set; }

    [Parameter] public string Href { get; set; }

    [Parameter] public string Class { get; set; }

    [Parameter] public string Style { get; set; }

    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        builder.OpenComponent<MatCard>(0);
        builder.AddAttribute(1, "Class", Class);
        // A null or empty Width makes the card full width; otherwise the given CSS width is used,
        // e.g. "48%". The given Style follows, so it can add to these or override them.
        builder.AddAttribute(2, "Style", $"width: {(string.IsNullOrEmpty(Width) ? "100%" : Width)};margin-bottom: 1rem;{Style}");
        builder.AddAttribute(3, "ChildContent", (RenderFragment)(card =>
        {
            card.OpenComponent<MatCardContent>(4);
            card.AddAttribute(5, "ChildContent", (RenderFragment)(content =>
            {
                // The anchor opened here is closed only at the end of the content fragment, so the
                // image, headline block and body text all sit inside the link.
                content.OpenElement(6, "a");
                content.AddAttribute(7, "href", Href);
                content.AddAttribute(8, "class", "news-link");

                content.OpenComponent<MatCardMedia>(9);
                content.AddAttribute(10, "ImageUrl", Image);
                // Fixed at 11rem whatever the image size.
                content.AddAttribute(11, "Style", "height: 11rem;");
                content.CloseComponent();

                content.OpenElement(12, "div");
                content.AddAttribute(13, "class", "news-content");

                content.OpenComponent<MatHeadline6>(14);
                content.AddAttribute(15, "Style", "margin: 0;");
                content.AddAttribute(16, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(17, Title);
                }));
                content.CloseComponent();

                content.OpenComponent<MatSubtitle2>(18);
                content.AddAttribute(19, "Style", "margin: 0;");
                content.AddAttribute(20, "ChildContent", (RenderFragment)(text =>
                {
                    // Formatted with a fixed pattern, so 25 June 2022 shows as "2022-06-25"; a
                    // Date left at its default shows "0001-01-01".
                    text.AddContent(21, Date.ToString("yyyy-MM-dd"));
                }));
                content.CloseComponent();

                content.CloseElement();

                // The body text sits outside the "news-content" div but still inside the link.
                content.OpenComponent<MatBody2>(22);
                content.AddAttribute(23, "Style", "margin: .5rem 1rem;padding-bottom: .5rem;");
                content.AddAttribute(24, "ChildContent", (RenderFragment)(text =>
                {
                    text.AddContent(25, Content);
                }));
                content.CloseComponent();

                content.CloseElement();
            }));
            card.CloseComponent();
        }));
        builder.CloseComponent();
    }
}
