/*
 * Shows a rotating picture banner. Each item becomes a link with its image as the background and
 * its title on top, and a row of numbered buttons lets the user pick which picture carries the
 * active class. ShowingItem holds the zero-based index of that picture and is changed both by the
 * buttons and by a timer. After each render that has items, WaitAndChange starts unless a wait is
 * already pending. It waits ChangeTime seconds, advances the index with wraparound and requests a
 * render, and that render starts the next wait, so the rotation keeps itself going.
 */
#nullable enable
using SolraZo.Shared.ViewModels;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SolraZo.BlazorApp.Components
{
    public class PictureAdWall : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "picture-ad-wall-container");
            builder.AddAttribute(2, "b-fp1yi7u1oj");
            builder.OpenElement(3, "div");
            builder.AddAttribute(4, "class", "picture-ad-wall");
            builder.AddAttribute(5, "b-fp1yi7u1oj");
            builder.OpenElement(6, "div");
            builder.AddAttribute(7, "class", "picture-ad-wall__pictures");
            builder.AddAttribute(8, "b-fp1yi7u1oj");
            // A null or empty Items shows a placeholder here and another in the control strip
            // below, and no timer is started.
            if (Items == null || Items.Count == 0)
            {
                builder.AddMarkupContent(9, "<span b-fp1yi7u1oj>No image data</span>");
            }
            else
            {
                int index = 0;
                foreach (PictureAdWallData item in Items)
                {
                    // The item is deconstructed by position into image, href and title.
                    var (image, href, title) = item;
                    builder.OpenElement(10, "a");
                    builder.AddAttribute(11, "href", href);
                    // Only the picture whose position equals ShowingItem gets the active class.
                    // With ShowingItem 1 and three items, the second link is marked.
                    builder.AddAttribute(12, "class", "picture-ad-wall__picture " + (index == ShowingItem ? "active" : ""));
                    builder.AddAttribute(13, "style", "background-image: url('" + image + "')");
                    builder.AddAttribute(14, "b-fp1yi7u1oj");
                    builder.OpenElement(15, "span");
                    builder.AddAttribute(16, "class", "mdc-theme--text-primary-on-dark mdc-typography--headline3 picture-ad-wall__title");
                    builder.AddAttribute(17, "b-fp1yi7u1oj");
                    builder.AddContent(18, title);
                    builder.CloseElement();
                    builder.CloseElement();
                    index++;
                }
            }
            builder.CloseElement();
            builder.AddMarkupContent(19, "\r\n        ");
            builder.OpenElement(20, "div");
            builder.AddAttribute(21, "class", "picture-control");
            builder.AddAttribute(22, "b-fp1yi7u1oj");
            if (Items == null || Items.Count == 0)
            {
                builder.AddMarkupContent(23, "<span b-fp1yi7u1oj>No data</span>");
            }
            else
            {
                int counter = 0;
                foreach (PictureAdWallData _ in Items)
                {
                    // The counter is copied on each iteration so that each click handler captures
                    // its own index. Capturing counter directly would give every button the final
                    // count.
                    int j = counter;
                    builder.OpenElement(24, "div");
                    builder.AddAttribute(25, "class", "picture-control-item");
                    builder.AddAttribute(26, "b-fp1yi7u1oj");
                    builder.OpenComponent<MatButton>(27);
                    builder.AddAttribute(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, () => { ShowingItem = j; }));
                    builder.AddAttribute(29, "Raised", ShowingItem == j);
                    builder.AddAttribute(30, "Style", "background-color: " + (ShowingItem == j ? "var(--mdc-theme-primary)" : "#0005") + ";color:" + (ShowingItem == j ? "#ffff" : "#fffa"));
                    // Labels are one-based, so the button for index 0 reads 1.
                    builder.AddAttribute(31, "ChildContent", (RenderFragment)(content => content.AddContent(32, j + 1)));
                    builder.CloseComponent();
                    builder.CloseElement();
                    counter++;
                }
                // The flag stops renders caused by clicks or parent updates from stacking extra
                // timers while a wait is pending.
                if (!_updating)
                {
                    WaitAndChange();
                }
            }
            builder.CloseElement();
            builder.CloseElement();
            builder.CloseElement();
        }

        [Parameter]
        public IReadOnlyCollection<PictureAdWallData>? Items { get; set; }

        [Parameter]
        public int ShowingItem { get; set; } = 0;

        [Parameter]
        public int ChangeTime { get; set; }

        bool _updating = false;
        async void WaitAndChange()
        {
            // A ChangeTime of zero or less turns automatic rotation off.
            if (Items is null || ChangeTime <= 0) return;
            _updating = true;
            await Task.Delay(ChangeTime * 1000);
            ShowingItem++;
            // Wraps back to the first picture. With three items, index 2 advances to 3 and is
            // reset to 0.
            if (ShowingItem >= Items?.Count) ShowingItem = 0;
            // The flag is cleared before StateHasChanged so that the render it triggers starts the
            // next wait.
            _updating = false;
            StateHasChanged();
        }
        void ChangeImage()
        {
            ShowingItem++;
        }
    }
}
