using System.Net.Http;
using System.Net.Http.Json;
using Microsoft.AspNetCore.Components.Forms;
using Microsoft.AspNetCore.Components.Routing;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.AspNetCore.Components.Web.Virtualization;
using Microsoft.JSInterop;
using SolraZo.BlazorApp;
using SolraZo.BlazorApp.Management;
using SolraZo.Shared.ViewModels;
using System.Collections.Generic;
using Microsoft.AspNetCore.Components;
using MatBlazor;

namespace SolraZo.BlazorApp.Management
{
    /// <summary>
    /// Defines constant values.
    /// </summary>
    public static class Constants
    {
        /// <summary>
        /// The application name.
        /// </summary>
        public const string AppName = "智慧图书馆管理系统";

        /// <summary>
        /// The library name.
        /// </summary>
        public const string LibraryName = "Test library";

        /// <summary>
        /// The index title.
        /// </summary>
        public const string IndexTitle = "Home";

        /// <summary>
        /// The navigation menu items.
        /// </summary>
        public static readonly List<NavMenuData> NavigationMenuItems = new List<NavMenuData>
        {
            new NavMenuData("management", "管理主页", true),
            new("management/books", "图书信息", true),
            new("management/rents", "借阅信息", true),
            new("management/users", "读者信息", true),
            new("management/identities", "后台用户", true),
            new("management/changePassword", "修改密码", true),
            new("management/login?action=logout", "安全退出", true)
        };
    }
}
