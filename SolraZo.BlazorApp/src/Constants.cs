/*
 * Holds the app-wide display strings and the navigation menu list. Each menu entry pairs a route
 * segment with its label, and the home entry, whose route is empty, is the only one passed true.
 */
using SolraZo.Shared.ViewModels;

namespace SolraZo.BlazorApp;

public static class Constants
{
    public const string AppName = "智慧图书馆管理系统";

    public const string LibraryName = "Test library";

    public const string IndexTitle = "Home";

    public static readonly List<NavMenuData>
        NavigationMenuItems = new()
        {
            new NavMenuData("", "首页", true),
            new NavMenuData("about", "关于我们"),
            new NavMenuData("news", "新闻"),
            new NavMenuData("books", "图书"),
            new NavMenuData("activities", "活动"),
            new NavMenuData("resources", "资源"),
            new NavMenuData("contact", "联系我们")
        };
}
