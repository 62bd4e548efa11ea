/*
 * Renders the host's Routes and App components on the services that ManagementTestContext
 * registers, checking which layout each address gets and what the app puts in its head. The router
 * test first signs in against the in-process hub and stores those credentials. It then drives one
 * NavigationManager through an unknown address and through every back-office menu entry.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using SolraZo.BlazorHost;
using Xunit;

namespace SolraZo.Tests;

/// <summary>
/// The host's router over both libraries, with the services the host registers.
/// </summary>
public class HostRoutesTests : ManagementTestContext
{
    [Fact]
    public async Task Router_LaysOutEachPageByItsLibraryAndShowsNotFoundPage()
    {
        // Credentials come from a real sign-in and are stored before Routes renders, so each later
        // navigation runs as the signed-in administrator.
        StoreCredentials(await HubTestServer.SignIn(Hub));
        var navigation = Services.GetRequiredService<NavigationManager>();
        var cut = Render<Routes>();

        Assert.NotNull(cut.Find("input.search-input"));
        Assert.Equal(6, cut.FindAll(".picture-ad-wall__picture").Count);

        // The unmatched route must keep the public layout, which is why the search box is checked
        // again after the not-found heading.
        navigation.NavigateTo("nowhere");
        cut.WaitForAssertion(() => Assert.Equal("404 Not Found", cut.Find("h2").TextContent));
        Assert.NotNull(cut.Find("input.search-input"));

        var headings = new[] { "Index", "Books", "Rents", "Users", "Identities", "修改密码", "登录" };
        // Zip pairs each menu entry with the heading at the same position and stops at the shorter
        // sequence, so the headings must follow the menu's order.
        foreach (var (entry, heading) in SolraZo.BlazorApp.Management.Constants.NavigationMenuItems.Zip(headings))
        {
            navigation.NavigateTo(entry.Href);
            cut.WaitForAssertion(() => Assert.Equal(heading, cut.Find("h2").TextContent));
            Assert.Contains("后台管理", cut.Find(".mdc-top-app-bar__title").TextContent);
            Assert.Empty(cut.FindAll("input.search-input"));
        }
    }

    [Fact]
    public void App_ColoursTheSiteWithTheTheme()
    {
        var cut = Render<App>();

        Assert.Contains("--mdc-theme-primary: #0288d1", cut.Find("style").TextContent);
        Assert.Equal("_content/SolraZo.BlazorApp/css/site.css", cut.Find("link").GetAttribute("href"));
    }
}
