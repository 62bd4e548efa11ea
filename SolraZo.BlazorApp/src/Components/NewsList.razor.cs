/*
 * Renders a list of news entries. Each entry in Items gets its own div, which hosts a NewsItem
 * component filled from the entry's fields and the shared ItemStyle. When Items is null or empty,
 * a "No data" span is shown instead. NotFull adds a not-full class to the outer list and to every
 * item wrapper.
 */
#nullable enable
using SolraZo.Shared.ViewModels;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
namespace SolraZo.BlazorApp.Components
{
    public class NewsList : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "news-list " + (NotFull ? "not-full" : ""));
            builder.AddAttribute(2, "b-k5xocchu72");
            // Null and an empty collection are treated alike, and both go to the placeholder
            // branch.
            if (Items != null && Items.Count > 0)
            {
                // Sequence numbers 3 to 12 repeat on every iteration, so between renders the
                // renderer matches items by their position rather than by their identity.
                foreach (NewsItemData item in Items)
                {
                    builder.OpenElement(3, "div");
                    builder.AddAttribute(4, "class", "news-list-item " + (NotFull ? "not-full" : ""));
                    builder.AddAttribute(5, "b-k5xocchu72");
                    builder.OpenComponent<NewsItem>(6);
                    builder.AddAttribute(7, "Content", item.Content);
                    builder.AddAttribute(8, "Date", item.Date);
                    builder.AddAttribute(9, "Href", item.Href);
                    builder.AddAttribute(10, "Image", item.Image);
                    builder.AddAttribute(11, "Title", item.Title);
                    builder.AddAttribute(12, "Style", ItemStyle);
                    builder.CloseComponent();
                    builder.CloseElement();
                }
            }
            else
            {
                builder.AddMarkupContent(13, "<span b-k5xocchu72>No data</span>");
            }
            builder.CloseElement();
        }

        [Parameter]
        public IReadOnlyCollection<NewsItemData>? Items { get; set; }

        [Parameter]
        public string? ItemStyle { get; set; }

        [Parameter]
        public bool NotFull { get; set; } = false;
    }
}
