/*
 * Renders the top navigation bar: a global style block, then one NavLink for each entry in Items.
 * Each link is styled as a raised MDC button with a ripple layer before its name. NavLink adds the
 * active class when the current address matches, and the style block shows active links in full
 * white. When Items is null, the nav is rendered empty with no placeholder.
 */
#nullable enable
using SolraZo.Shared.ViewModels;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using System.Collections.Generic;

namespace SolraZo.BlazorApp.Shared
{
    public class NavMenu : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // This style element carries no scope attribute, so its rules apply to the whole page
            // and not only to this component.
            builder.AddMarkupContent(0, "<style>\r\n    .nav-menu-container {\r\n        width: 100%;\r\n        box-shadow: #000a 0 0 .5rem;\r\n        position: absolute;\r\n        z-index: 3;\r\n    }\r\n\r\n    .nav-menu {\r\n        display: flex;\r\n        flex-wrap: wrap;\r\n    }\r\n\r\n    #nav-item {\r\n        box-shadow: none !important;\r\n        color: #fffb;\r\n        transition-duration: 1s;\r\n    }\r\n\r\n        #nav-item:hover {\r\n            color: #ffff;\r\n        }\r\n\r\n        #nav-item:is(.active) {\r\n            color: #ffff;\r\n        }\r\n</style>\r\n\r\n");
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "nav-menu-container primary-bg");
            builder.OpenElement(3, "nav");
            builder.AddAttribute(4, "class", "nav-menu main-grid");
            if (Items != null)
            {
                foreach (NavMenuData item in Items)
                {
                    // The entry is deconstructed by position into href, display name and the
                    // exact-match flag.
                    var (href, name, matchAll) = item;
                    builder.OpenComponent<NavLink>(5);
                    builder.AddAttribute(6, "href", href);
                    builder.AddAttribute(7, "class", "mdc-button mdc-button--raised");
                    // Every link gets the same id, and the style block targets all of them through
                    // #nav-item.
                    builder.AddAttribute(8, "id", "nav-item");
                    // When matchAll is true, a link is active only on its exact address. Otherwise
                    // it also stays active for addresses under its href, so "docs" stays active on
                    // "docs/intro".
                    builder.AddAttribute(9, "Match", matchAll ? NavLinkMatch.All : NavLinkMatch.Prefix);
                    builder.AddAttribute(10, "ChildContent", (RenderFragment)(content =>
                    {
                        content.AddMarkupContent(11, "<div class=\"mdc-button__ripple\"></div>\r\n                    ");
                        content.AddContent(12, name);
                    }));
                    builder.CloseComponent();
                }
            }
            builder.CloseElement();
            builder.CloseElement();
        }

        [Parameter]
        public ICollection<NavMenuData>? Items { get; set; }

        [Inject]
        NavigationManager NavigationManager { get; set; } = null!;
    }
}
