/*
 * Renders a horizontal navigation bar: an embedded style block, then one NavLink per entry in
 * Items. Each NavMenuData is deconstructed into a link target, a display name and a flag. The flag
 * chooses whether the link is marked active only on an exact URL match or on any URL that starts
 * with it.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using System.Collections.Generic;
using SolraZo.Shared.ViewModels;

namespace SolraZo.BlazorApp.Management.Shared
{
    public class NavMenu : ComponentBase
    {
        /// <summary>
        /// Inline CSS emitted on every render of the menu. It styles elements with id nav-item,
        /// which is the id given to every link below.
        /// </summary>
        private const string MenuStyle =
            "<style>\r\n" +
            "    .nav-menu-container {\r\n" +
            "        width: 100%;\r\n" +
            "        box-shadow: #000a 0 0 .5rem;\r\n" +
            "        position: absolute;\r\n" +
            "        z-index: 3;\r\n" +
            "    }\r\n\r\n" +
            "    .nav-menu {\r\n" +
            "        display: flex;\r\n" +
            "        flex-wrap: wrap;\r\n" +
            "    }\r\n\r\n" +
            "    #nav-item {\r\n" +
            "        box-shadow: none !important;\r\n" +
            "        color: #fffb;\r\n" +
            "        transition-duration: 1s;\r\n" +
            "    }\r\n\r\n" +
            "        #nav-item:hover {\r\n" +
            "            color: #ffff;\r\n" +
            "        }\r\n\r\n" +
            "        #nav-item:is(.active) {\r\n" +
            "            color: #ffff;\r\n" +
            "        }\r\n" +
            "</style>\r\n\r\n";

        [Parameter]
        public ICollection<NavMenuData> Items { get; set; }

        [Inject]
        private NavigationManager NavigationManager { get; set; }

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, MenuStyle);
            builder.OpenElement(1, "div");
            builder.AddAttribute(2, "class", "nav-menu-container primary-bg");
            builder.OpenElement(3, "nav");
            builder.AddAttribute(4, "class", "nav-menu main-grid");
            // A null Items renders an empty nav element, and an empty list gives the same result.
            if (Items != null)
            {
                foreach (var (href, name, matchAll) in Items)
                {
                    builder.OpenComponent<NavLink>(5);
                    builder.AddAttribute(6, "href", href);
                    builder.AddAttribute(7, "class", "mdc-button mdc-button--raised");
                    builder.AddAttribute(8, "id", "nav-item");
                    // Every entry in Constants passes true. So the "management" home link is
                    // active only on the home page, not on every page under management/.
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
    }
}
