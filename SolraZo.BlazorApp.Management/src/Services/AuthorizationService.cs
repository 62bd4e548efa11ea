using Blazored.LocalStorage;
using Microsoft.AspNetCore.Components;
using SolraZo.Shared;
using SolraZo.Shared.HubSchemas;
using SolraZo.Shared.Models;

namespace SolraZo.BlazorApp.Management.Services
{
    /// <summary>
    /// Keeps the signed-in admin's credentials in the browser's local storage and answers the
    /// pages' login and permission checks through the admin hub.
    /// </summary>
    public class AuthorizationService
    {
        private const string AuthenticationInfoKey = "authenticationInfo";

        #region Injected

        private readonly ILocalStorageService _localStorage;

        private readonly IAdminHub _adminHub;

        private readonly NavigationManager _navigationManager;

        #endregion

        public AuthorizationService(ILocalStorageService localStorage, IAdminHub adminHub, NavigationManager navigationManager)
        {
            _localStorage = localStorage;
            _adminHub = adminHub;
            _navigationManager = navigationManager;
        }

        /// <summary>
        /// The stored credentials, or null when nobody is signed in.
        /// </summary>
        public async Task<AuthenticationInfo?> GetAuthenticationInfo()
        {
            return await _localStorage.GetItemAsync<AuthenticationInfo>(AuthenticationInfoKey);
        }

        /// <summary>
        /// Stores the credentials; null removes them.
        /// </summary>
        public async Task SetAuthenticationInfo(AuthenticationInfo? authenticationInfo)
        {
            if (authenticationInfo is null)
                await _localStorage.RemoveItemAsync(AuthenticationInfoKey);
            else
                await _localStorage.SetItemAsync(AuthenticationInfoKey, authenticationInfo);
        }

        /// <summary>
        /// True when credentials are stored and the hub still knows them.
        /// </summary>
        public async Task<bool> GetLoginState()
        {
            var authenticationInfo = await GetAuthenticationInfo();
            return authenticationInfo is not null && await _adminHub.GetUserInfo(authenticationInfo) is not null;
        }

        /// <summary>
        /// Sends a visitor who is not signed in to the sign-in page.
        /// </summary>
        public async Task CheckLoginState()
        {
            if (!await GetLoginState())
                _navigationManager.NavigateTo("management/login");
        }

        /// <summary>
        /// Resolves one permission of the signed-in admin; with checkLoginState the login is
        /// checked first.
        /// </summary>
        public async Task<bool> CheckPermission(Func<GroupInfo, GroupPermissionState> selector, bool checkLoginState)
        {
            if (checkLoginState)
                await CheckLoginState();
            return await _adminHub.GetPermission(await GetAuthenticationInfo(), selector);
        }
    }
}
