/*
 * Lists books for management. After the first render it reads the stored authentication info and
 * checks the book-editing permission. When the check passes, it asks the admin hub for a page of
 * books and redraws the table with the result.
 */
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using MatBlazor;
using SolraZo.Shared.ViewModels;
using System.Threading.Tasks;
using SolraZo.Shared.HubSchemas;
using SolraZo.Shared;
using SolraZo.BlazorApp.Management.Services;

namespace SolraZo.BlazorApp.Management.Pages
{
    [Route("/management/books")]
    public class Books : ComponentBase
    {
        #region injected

        [Inject]
        private AuthorizationService AuthorizationService { get; set; }

        [Inject]
        private IAdminHub AdminHub { get; set; }
        #endregion

        #region private fields

        private BookIndexModel _model;

        #endregion

        protected override void BuildRenderTree(RenderTreeBuilder builder)
        {
            builder.AddMarkupContent(0, "<h2 class=\"mdc-typography--headline2\">Books</h2>\r\n\r\n");
            builder.OpenComponent<MatDataTable>(1);
            builder.AddAttribute(2, "ChildContent", (RenderFragment)(table =>
            {
                table.OpenComponent<MatDataTableContent<BookInfo>>(3);
                // _model is null until the first-render search completes, so the table first
                // receives null items and stays that way if the permission check fails.
                table.AddAttribute(4, "Items", _model?.BookInfos);
                table.CloseComponent();
            }));
            builder.CloseComponent();
        }

        protected override async Task OnAfterRenderAsync(bool firstRender)
        {
            if (!firstRender) return;
            var authInfo = await AuthorizationService.GetAuthenticationInfo();
            if (await AuthorizationService.CheckPermission(g => g.BookInfo_Cud,true))
            {
                // Count 20 with OrderDesc asks the hub for at most twenty results in descending
                // order.
                var searchResult = await AdminHub.SearchBooks(authInfo, new SearchRequest{Count = 20, OrderDesc = true});
                _model = new(searchResult.Result);
                // OnAfterRenderAsync does not trigger another render by itself, so without this
                // call the fetched books would not appear.
                StateHasChanged();
            }
        }
    }
}
