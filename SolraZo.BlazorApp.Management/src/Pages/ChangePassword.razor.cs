/*
 * Lets a logged-in administrator set a new password through two password inputs bound to private
 * fields and a button that starts the change. StartChangePassword checks that the first entry is
 * non-empty and that both entries match. It then locks the form and sends the new password with
 * the stored authentication info to the admin hub. While a request runs, the shared _lock flag
 * disables both inputs and the button. After the first render, the page asks the authorization
 * service to check the login state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;
using System;
using System.Linq.Expressions;
using SolraZo.BlazorApp.Management.Services;
using SolraZo.Shared.HubSchemas;
using MatBlazor;
using System.Threading.Tasks;

namespace SolraZo.BlazorApp.Management.Pages
{
    [Route("/management/changePassword")]
    public class ChangePassword : ComponentBase
    {
        #region Injected
        
        [Inject] private IAdminHub AdminHub { get; set; }

        [Inject] private IMatDialogService MatDialogService { get; set; }

        [Inject] private AuthorizationService AuthorizationService { get; set; }
        #endregion
        
        #region Private fields
        
        /// <summary>
        /// Drives the Disabled attribute of both inputs and the button. It is set just before the
        /// hub call and cleared in the finally block, so the button stays disabled for the whole
        /// request.
        /// </summary>
        private bool _lock = false;
        
        private string _password;

        private string _confirmPassword;

        #endregion

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.OpenElement(0, "div");
            builder.AddAttribute(1, "class", "change-password-panel");
            builder.AddMarkupContent(3, "<h2 class=\"mdc-typography--headline2\">修改密码</h2>\r\n    ");

            builder.OpenComponent<MatInputTextComponent<string>>(4);
            builder.AddAttribute(5, "Style", "margin-bottom: 3rem;");
            builder.AddAttribute(6, "Type", "password");
            builder.AddAttribute(7, "Required", true);
            builder.AddAttribute(8, "Label", "密码");
            builder.AddAttribute(9, "Disabled", _lock);
            // DisabledChanged writes back into the one shared _lock, so a child that changes its
            // own disabled state changes all three controls on the next render.
            builder.AddAttribute(10, "DisabledChanged", EventCallback.Factory.Create<bool>(this, value => _lock = value));
            builder.AddAttribute(11, "Value", _password);
            builder.AddAttribute(12, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _password = value));
            // ValueExpression names _password as the bound field, completing Blazor's
            // Value/ValueChanged/ValueExpression binding pattern.
            builder.AddAttribute(13, "ValueExpression", (Expression<Func<string>>)(() => _password));
            builder.CloseComponent();
            builder.AddMarkupContent(14, "\r\n    ");

            builder.OpenComponent<MatInputTextComponent<string>>(15);
            builder.AddAttribute(16, "Style", "margin-bottom: 3rem;");
            builder.AddAttribute(17, "Type", "password");
            builder.AddAttribute(18, "Required", true);
            builder.AddAttribute(19, "Label", "确认密码");
            builder.AddAttribute(20, "Disabled", _lock);
            builder.AddAttribute(21, "DisabledChanged", EventCallback.Factory.Create<bool>(this, value => _lock = value));
            builder.AddAttribute(22, "Value", _confirmPassword);
            builder.AddAttribute(23, "ValueChanged", EventCallback.Factory.Create<string>(this, value => _confirmPassword = value));
            builder.AddAttribute(24, "ValueExpression", (Expression<Func<string>>)(() => _confirmPassword));
            builder.CloseComponent();
            builder.AddMarkupContent(25, "\r\n    ");

            builder.OpenComponent<MatButton>(26);
            builder.AddAttribute(27, "Raised", true);
            builder.AddAttribute(28, "OnClick", EventCallback.Factory.Create<MouseEventArgs>(this, StartChangePassword));
            builder.AddAttribute(29, "Disabled", _lock);
            builder.AddAttribute(30, "DisabledChanged", EventCallback.Factory.Create<bool>(this, value => _lock = value));
            builder.AddAttribute(31, "ChildContent", (RenderFragment)(content =>
            {
                content.AddContent(32, "Change password");
            }));
            builder.CloseComponent();
            builder.CloseElement();
        }

        /// <summary>
        /// A refused change or a failing hub or storage call gets an alert; the lock is released
        /// whatever the outcome.
        /// </summary>
        private async Task StartChangePassword()
        {
            // The empty check must come before the comparison. If both fields were null, they
            // would compare equal and an empty password would be sent.
            if (string.IsNullOrEmpty(_password))
            {
                await MatDialogService.AlertAsync("请输入欲修改的密码！");
                return;
            }
            // A non-empty password with an untouched confirmation, for example "abc" against null,
            // counts as a mismatch and stops here.
            if (_confirmPassword != _password)
            {
                await MatDialogService.AlertAsync("两遍输入的密码不一致！");
                return;
            }

            _lock = true;
            // Renders the locked state now, so the controls appear disabled before the hub call is
            // awaited.
            StateHasChanged();
            try
            {
                // The hub returns fresh authentication info, which replaces the stored value for
                // later calls; null means it refused the change, and the stored value stays.
                var authenticationInfo = await AdminHub.ChangePassword(await AuthorizationService.GetAuthenticationInfo(), _password);
                if (authenticationInfo is null)
                {
                    await MatDialogService.AlertAsync("修改失败！");
                    return;
                }
                await AuthorizationService.SetAuthenticationInfo(authenticationInfo);
                await MatDialogService.AlertAsync("修改成功！");
                // The fields are cleared only on success; a refused or failed attempt keeps both
                // entries so the user can retry.
                _password = _confirmPassword = null;
            }
            catch (Exception e)
            {
                // Any exception from the hub or storage calls is shown with its message appended
                // to the failure text.
                await MatDialogService.AlertAsync("修改失败！" + e.Message);
            }
            finally
            {
                _lock = false;
                StateHasChanged();
            }
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender) return;
            // Runs only on the first render, so the login check happens once per page instance.
            await AuthorizationService.CheckLoginState();
        }
    }
}
