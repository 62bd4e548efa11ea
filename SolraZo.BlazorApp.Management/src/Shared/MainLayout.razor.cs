/*
 * Frames every management page with a page title, a fixed app bar, a navigation menu, the routed
 * page body and the footer. The layout starts in a "Loading" state with an empty menu. After the
 * first render, UpdateLoginState asks the authorization service whether anyone is logged in and,
 * if so, fetches the admin's record from the hub. The result is stored in
 * _authorizationStateString and _logged. Together these choose the app-bar label, whether the
 * logout link shows, and which item list NavMenu receives.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.JSInterop;
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using MatBlazor;
using SolraZo.Shared;
using SolraZo.Shared.HubSchemas;
using SolraZo.Shared.ViewModels;
using SolraZo.BlazorApp.Management.Services;

namespace SolraZo.BlazorApp.Management.Shared
{
    public class MainLayout : LayoutComponentBase
    {
        [Inject]
        private IAdminHub AdminHub { get; set; }

        [Inject]
        private AuthorizationService AuthorizationService { get; set; }

        /// <summary>
        /// Label shown in the app bar. It reads "Loading" until the first-render check, then
        /// becomes "Login" or the admin's display name.
        /// </summary>
        private string _authorizationStateString = "Loading";

        /// <summary>
        /// Gates both the logout link and the full navigation list, and stays false until
        /// UpdateLoginState confirms a login.
        /// </summary>
        private bool _logged = false;

        /// <summary>
        /// Static and empty, so NavMenu renders no links for a visitor who is not logged in; every
        /// layout instance shares this one list.
        /// </summary>
        private static readonly List<NavMenuData> NotLoggedNavItems = new();

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenComponent<PageTitle>(0);
            builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
            {
                title.AddContent(2, Constants.LibraryName);
                title.AddMarkupContent(3, " - 后台管理");
            }));
            builder.CloseComponent();
            builder.AddMarkupContent(4, "\r\n\r\n");
            builder.OpenElement(5, "div");
            builder.AddAttribute(6, "class", "page");
            builder.OpenComponent<MatAppBarContainer>(8);
            builder.AddAttribute(9, "ChildContent", (RenderFragment)(container =>
            {
                container.OpenComponent<MatAppBar>(10);
                container.AddAttribute(11, "Fixed", true);
                container.AddAttribute(12, "ChildContent", (RenderFragment)(appBar =>
                {
                    appBar.OpenComponent<MatAppBarRow>(13);
                    appBar.AddAttribute(14, "ChildContent", (RenderFragment)(row =>
                    {
                        row.OpenComponent<MatAppBarSection>(15);
                        row.AddAttribute(16, "ChildContent", (RenderFragment)(section =>
                        {
                            section.OpenComponent<MatIconButton>(17);
                            section.AddAttribute(18, "Icon", MatIconNames.Home);
                            section.AddAttribute(19, "Link", "management");
                            section.CloseComponent();
                            section.AddMarkupContent(20, "\r\n                    ");
                            section.OpenComponent<MatAppBarTitle>(21);
                            section.AddAttribute(22, "ChildContent", (RenderFragment)(title =>
                            {
                                title.AddContent(23, Constants.LibraryName);
                                title.AddMarkupContent(24, " - 后台管理");
                            }));
                            section.CloseComponent();
                        }));
                        row.CloseComponent();
                        row.AddMarkupContent(25, "\r\n                ");
                        row.OpenComponent<MatAppBarSection>(26);
                        row.AddAttribute(27, "Align", MatAppBarSectionAlign.End);
                        row.AddAttribute(28, "ChildContent", (RenderFragment)(section =>
                        {
                            section.OpenElement(29, "a");
                            section.AddAttribute(30, "href", "management");
                            section.AddContent(32, _authorizationStateString);
                            section.CloseElement();
                            // The comma separator and logout link appear only when logged in,
                            // while the identity icon button follows in both states.
                            if (_logged)
                            {
                                section.AddMarkupContent(33, "<span style=\"margin-left:.1rem;margin-right:.1rem;\">,</span>\r\n                        ");
                                section.AddMarkupContent(34, "<a href=\"management/login?action=logout\">Logout</a>");
                            }
                            section.OpenComponent<MatIconButton>(35);
                            section.AddAttribute(36, "Link", "management");
                            section.AddAttribute(37, "Icon", MatIconNames.Perm_identity);
                            section.CloseComponent();
                        }));
                        row.CloseComponent();
                    }));
                    appBar.CloseComponent();
                }));
                container.CloseComponent();
                container.AddMarkupContent(38, "\r\n        ");
                container.OpenComponent<MatAppBarContent>(39);
                container.AddAttribute(40, "Style", "min-height: 100vh;display:flex;flex-direction:column;justify-content:space-between;");
                container.AddAttribute(41, "ChildContent", (RenderFragment)(content =>
                {
                    content.OpenElement(42, "div");
                    content.AddAttribute(43, "class", "main-container");
                    content.OpenComponent<NavMenu>(45);
                    // Swapping the list is how login state shows or hides the seven menu entries
                    // defined in Constants.
                    content.AddAttribute(46, "Items", _logged ? Constants.NavigationMenuItems : NotLoggedNavItems);
                    content.CloseComponent();
                    content.AddMarkupContent(47, "\r\n                ");
                    content.OpenElement(48, "main");
                    content.AddAttribute(49, "class", "main-content");
                    content.OpenElement(51, "div");
                    content.AddAttribute(52, "class", "main-grid main-body");
                    // Body is the routed page's content, placed inside the main grid between the
                    // menu and the footer.
                    content.AddContent(54, Body);
                    content.CloseElement();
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

        /// <summary>
        /// Updates the label and the menu from the current login state. Both paths end in
        /// StateHasChanged because this runs from OnAfterRenderAsync, which does not re-render by
        /// itself.
        /// </summary>
        private async Task UpdateLoginState()
        {
            if (!await AuthorizationService.GetLoginState())
            {
                _authorizationStateString = "Login";
                _logged = false;
                StateHasChanged();
                return;
            }
            // Logged
            var authInfo = await AuthorizationService.GetAuthenticationInfo();
            var adminInfo = await AdminHub.GetUserInfo(authInfo);
            // Prefers the profile name and falls back to the user name when it is null. For
            // example, a null Profile.Name with UserName "admin" shows "admin".
            _authorizationStateString = adminInfo.Profile.Name ?? adminInfo.UserName;
            _logged = true;
            StateHasChanged();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {               
            // The state is read only on the first render, so the label and menu reflect that
            // moment until the layout is created again.
            if (!firstRender) return;
            await UpdateLoginState();
        }
    }
}
