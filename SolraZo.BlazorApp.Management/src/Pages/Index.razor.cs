/*
 * Home page of the management area. It renders an Index heading and, once after the first render,
 * asks the authorization service to check the login state.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MatBlazor;
using SolraZo.Shared.ViewModels;
using System.Threading.Tasks;
using SolraZo.BlazorApp.Management.Services;

namespace SolraZo.BlazorApp.Management.Pages
{
    [Route("/management")]
    public class Index : ComponentBase
    {
        #region Injected

        [Inject] private AuthorizationService AuthorizationService { get; set; }

        #endregion

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h2 class=\"mdc-typography--headline2\">Index</h2>");
        }
        
        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            // Later renders return early, so the login check runs only once for each instance of
            // the page.
            if (!firstRender) return;
            await AuthorizationService.CheckLoginState();
        }
    }
}
