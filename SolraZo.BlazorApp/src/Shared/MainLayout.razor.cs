/*
 * Lays out every page that uses it. It sets the browser title and draws a fixed app bar with a
 * home button, the library name and a collapsible search box. Below that is a content area holding
 * the navigation menu, the routed page Body and the footer. The search box keeps its text in
 * _searchKeywords through a change binder. Submitting its form calls Search, which navigates to
 * the search page with the text escaped into the query string. The search icon button focuses the
 * input through the captured element reference, and the inline style widens the input on focus.
 */
#nullable enable
using SolraZo.Shared;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;

namespace SolraZo.BlazorApp.Shared
{
    public class MainLayout : LayoutComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // PageTitle sets the document title to Constants.AppName whenever this layout renders.
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title => title.AddContent(2, Constants.AppName)));
            builder.CloseComponent();
            builder.AddMarkupContent(3, "\r\n\r\n");
            builder.OpenElement(4, "div");
            builder.AddAttribute(5, "class", "page");
            builder.AddAttribute(6, "b-2nlhcv3nha");
            builder.OpenComponent<MatAppBarContainer>(7);
            builder.AddAttribute(8, "ChildContent", (RenderFragment)(container =>
            {
                container.OpenComponent<MatAppBar>(9);
                container.AddAttribute(10, "Fixed", true);
                container.AddAttribute(11, "ChildContent", (RenderFragment)(appBar =>
                {
                    appBar.OpenComponent<MatAppBarRow>(12);
                    appBar.AddAttribute(13, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MatAppBarSection>(14);
                        row.AddAttribute(15, "ChildContent", (RenderFragment)(section =>
                        {
                            section.OpenComponent<MatIconButton>(16);
                            section.AddAttribute(17, "Icon", MatIconNames.Home);
                            section.AddAttribute(18, "Link", "");
                            section.CloseComponent();
                            section.AddMarkupContent(19, "\r\n                    ");
                            section.OpenComponent<MatAppBarTitle>(20);
                            section.AddAttribute(21, "ChildContent", (RenderFragment)(appTitle => appTitle.AddContent(22, Constants.LibraryName)));
                            section.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(23, "\r\n                ");
                        row.OpenComponent<MatAppBarSection>(24);
                        row.AddAttribute(25, "Align", MatAppBarSectionAlign.End);
                        row.AddAttribute(26, "ChildContent", (RenderFragment)(section =>
                        {
                            // The input starts at zero width with a transparent background and
                            // grows to 70vw with a white background only while focused. The search
                            // field therefore stays hidden until it is clicked or focused from the
                            // icon button.
                            section.AddMarkupContent(27, "<style b-2nlhcv3nha>\r\n                        .search-input {\r\n                            border: none;\r\n                            border-radius: 2px;\r\n                            transition-duration: .3s;\r\n                            width: 0;\r\n                            background: #fff0;\r\n                        }\r\n                        .search-input:focus {\r\n                            background: #ffff;\r\n                            width: 70vw;\r\n                        }\r\n                    </style>\r\n                    ");
                            section.OpenElement(28, "form");
                            // Submitting the form, for example by pressing Enter in the input,
                            // runs Search with whatever _searchKeywords holds at that moment.
                            section.AddAttribute(29, "onsubmit", (Action)Search);
                            section.AddAttribute(30, "b-2nlhcv3nha");
                            section.OpenElement(31, "input");
                            section.AddAttribute(32, "class", "search-input");
                            // The value and onchange attributes together form a two-way binding.
                            // Each render writes the value from _searchKeywords, and the change
                            // event writes the typed text back.
                            section.AddAttribute(33, "value", BindConverter.FormatValue(_searchKeywords));
                            section.AddAttribute(34, "onchange", EventCallback.Factory.CreateBinder(this, value => _searchKeywords = value, _searchKeywords));
                            // Tells the renderer that the onchange handler updates the value
                            // attribute. The renderer's stored copy of value then follows what the
                            // user typed instead of reapplying an old value.
                            section.SetUpdatesAttributeName("value");
                            section.AddAttribute(35, "b-2nlhcv3nha");
                            // The reference becomes usable once this element has rendered, which
                            // is already the case by the time the search button can be clicked.
                            section.AddElementReferenceCapture(36, reference => _searchInput = reference);
                            section.CloseElement();
                            section.CloseElement();
                            section.AddMarkupContent(37, "\r\n                    ");
                            section.OpenComponent<MatIconButton>(38);
                            section.AddAttribute(39, "Icon", MatIconNames.Search);
                            // Clicking the search icon only focuses the input, which triggers the
                            // widening rule above. It does not run the search.
                            section.AddAttribute(40, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, async () => await _searchInput.FocusAsync()));
                            section.CloseComponent();
                        }));
                        row.CloseComponent();
                    }));
                    appBar.CloseComponent();
                }));
                container.CloseComponent();
                container.AddMarkupContent(41, "\r\n        ");
                container.OpenComponent<MatAppBarContent>(42);
                // A minimum height of the viewport combined with a space-between column pushes the
                // footer to the bottom on short pages.
                container.AddAttribute(43, "Style", "min-height: 100vh;display:flex;flex-direction:column;justify-content:space-between;");
                container.AddAttribute(44, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenElement(45, "div");
                    content.AddAttribute(46, "class", "main-container");
                    content.AddAttribute(47, "b-2nlhcv3nha");
                    content.OpenComponent<NavMenu>(48);
                    // The menu entries come from a shared constant, so every page using this
                    // layout shows the same links.
                    content.AddAttribute(49, "Items", Constants.NavigationMenuItems);
                    content.CloseComponent();
                    content.AddMarkupContent(50, "\r\n                ");
                    content.OpenElement(51, "main");
                    content.AddAttribute(52, "class", "main-content");
                    content.AddAttribute(53, "b-2nlhcv3nha");
                    // Body is the content of the routed page that uses this layout.
                    content.AddContent(54, Body);
                    content.CloseElement();
                    content.CloseElement();
                    content.AddMarkupContent(55, "\r\n            ");
                    content.OpenComponent<MainFooter>(56);
                    content.CloseComponent();
                }));
                container.CloseComponent();
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        [Inject]
        NavigationManager NavigationManager { get; set; } = null!;

        string? _searchKeywords;
        ElementReference _searchInput;
        void Search()
        {
            // Null, empty or whitespace-only text is ignored, so an empty submit does not
            // navigate.
            if (string.IsNullOrWhiteSpace(_searchKeywords)) return;
            // The text is escaped for the query string, so "a b&c" becomes word=a%20b%26c. Setting
            // replace to false adds a history entry, and setting forceLoad to false keeps
            // navigation inside the client-side router.
            NavigationManager.NavigateTo("/search?word=" + Uri.EscapeDataString(_searchKeywords), replace: false, forceLoad: false);
        }
    }
}
