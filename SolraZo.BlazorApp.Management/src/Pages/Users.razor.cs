/*
 * Route target at /management/users that only renders a Users heading, with no data loading or
 * login check.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MatBlazor;
using SolraZo.Shared.ViewModels;

namespace SolraZo.BlazorApp.Management.Pages
{
    [Route("/management/users")]
    public class Users : ComponentBase
    {
        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h2 class=\"mdc-typography--headline2\">Users</h2>");
        }
    }
}
