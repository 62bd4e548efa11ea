/*
 * Builds the sign-in form in code with a RenderTreeBuilder. Two MatBlazor text inputs hold the Id
 * and password in private fields, and the button runs StartLogin. StartLogin checks the fields
 * locally, asks the admin hub for credentials and passes any result to AuthorizationService, which
 * keeps it in local storage for later pages. A logout visit takes the other path, through
 * OnAfterRenderAsync. Both paths end in a forced reload, so the next page starts from what local
 * storage holds.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq.Expressions;
using SolraZo.BlazorApp.Management.Services;
using SolraZo.Shared;
using SolraZo.Shared.HubSchemas;
using MatBlazor;
using System.Threading.Tasks;

namespace SolraZo.BlazorApp.Management.Pages
{
    /// <summary>
    /// Sign-in form: an account Id and a password, checked by the hub. With action=logout it
    /// removes the stored credentials instead.
    /// </summary>
    [Route("/management/login")]
    public class Login : ComponentBase
    {
        #region Injected

        [Inject] private IAdminHub AdminHub { get; set; }

        [Inject] private IMatDialogService MatDialogService { get; set; }

        [Inject] private AuthorizationService AuthorizationService { get; set; }

        [Inject] private NavigationManager NavigationManager { get; set; }

        #endregion

        /// <summary>
        /// "logout" signs the admin out.
        /// </summary>
        [SupplyParameterFromQuery(Name = "action")]
        public string Action { get; set; }

        #region Private fields

        /// <summary>
        /// Kept as text, so a non-numeric entry reaches StartLogin and gets its own alert there.
        /// </summary>
        private string _userId;

        private string _password;

        #endregion

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            // The sequence numbers are fixed per source position, and Blazor's diff matches them
            // across renders, so they must stay constant for each call and unique within this
            // method.
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "login-panel");
            builder.AddMarkupContent(2, "<h2 class=\"mdc-typography--headline2\">登录</h2>\r\n    ");

            builder.OpenComponent<MatInputTextComponent<string>>(3);
            builder.AddAttribute(4, "Style", "margin-bottom: 3rem;");
            builder.AddAttribute(5, "Required", true);
            builder.AddAttribute(6, "Label", "账户Id");
            // Value, ValueChanged and ValueExpression together are what @bind-Value would produce
            // in Razor markup, and the same three bind the password input below.
            builder.AddAttribute(7, "Value", _userId);
            // Created with this as receiver, so the component re-renders after each edit.
            builder.AddAttribute(8, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _userId = value));
            builder.AddAttribute(9, "ValueExpression", (Expression<Func<string>>)(() => _userId));
            builder.CloseComponent();
            builder.AddMarkupContent(10, "\r\n    ");

            builder.OpenComponent<MatInputTextComponent<string>>(11);
            builder.AddAttribute(12, "Style", "margin-bottom: 3rem;");
            // Renders the input as a masked password box.
            builder.AddAttribute(13, "Type", "password");
            builder.AddAttribute(14, "Required", true);
            builder.AddAttribute(15, "Label", "密码");
            builder.AddAttribute(16, "Value", _password);
            builder.AddAttribute(17, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _password = value));
            builder.AddAttribute(18, "ValueExpression", (Expression<Func<string>>)(() => _password));
            builder.CloseComponent();
            builder.AddMarkupContent(19, "\r\n    ");

            builder.OpenComponent<MatButton>(20);
            builder.AddAttribute(21, "Raised", true);
            builder.AddAttribute(22, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, StartLogin));
            builder.AddAttribute(23, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(24, "Login");
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// Empty fields and an Id that is not a number get an alert and no hub call. On success
        /// the credentials are stored and management is loaded anew, so the layout shows the
        /// admin's name and the menu.
        /// </summary>
        private async Task StartLogin()
        {
            // Emptiness is checked before parsing, so a blank Id gets the "enter Id and password"
            // alert rather than the "must be a number" one.
            if (string.IsNullOrEmpty(_userId) || string.IsNullOrEmpty(_password))
            {
                await MatDialogService.AlertAsync("请输入账户Id和密码！");
                return;
            }
            // int.TryParse accepts surrounding spaces and a sign, so " 42" gives 42 and "-5" gives
            // -5. Both "4.2" and "3000000000" (beyond int range) fail here.
            if (!int.TryParse(_userId, out var userId))
            {
                await MatDialogService.AlertAsync("账户Id必须是数字！");
                return;
            }

            // Only the parsed Id and the typed password are sent, and the object the hub returns,
            // not this one, becomes the stored credentials.
            var authenticationInfo = await AdminHub.GetAuthentication(new AuthenticationInfo { UserId = userId, Password = _password });
            if (authenticationInfo is null)
            {
                await MatDialogService.AlertAsync("登录失败，账户Id或密码错误！");
                return;
            }
            // Awaited before navigating because the forced reload below starts the app afresh, so
            // credentials not yet written to local storage would not reach the next page.
            await AuthorizationService.SetAuthenticationInfo(authenticationInfo);
            // The relative "management" resolves against the base href "/" to /management.
            NavigationManager.NavigateTo("management", forceLoad: true);
        }

        /// <summary>
        /// Signs out after the first render, when browser storage can be reached, and loads the
        /// sign-in page anew.
        /// </summary>
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Without the firstRender check, every later render would remove the credentials and
            // navigate again.
            if (!firstRender || Action != "logout") return;
            await AuthorizationService.SetAuthenticationInfo(null);
            // The target carries no query, so the reloaded sign-in page has no Action and does not
            // sign out a second time.
            NavigationManager.NavigateTo("management/login", forceLoad: true);
        }
    }
}
