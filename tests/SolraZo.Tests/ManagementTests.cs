/*
 * Drives the back-office pages through bUnit, using the services and hub from
 * ManagementTestContext. Each test asserts on what a page leaves behind: alerts raised through JS
 * interop, credentials written to or removed from local storage, and the navigation address. Tests
 * seed state by calling the hub directly with the root credentials, then plant credentials in
 * local storage before rendering. Page work finishes after the click, so results are awaited with
 * Until or WaitForAssertion rather than checked at once.
 */
using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.Extensions.DependencyInjection;
using SolraZo.BlazorApp.Management.Pages;
using SolraZo.BlazorApp.Management.Shared;
using SolraZo.Shared;
using SolraZo.Shared.HubSchemas;
using SolraZo.Shared.Models;
using Xunit;
using Index = SolraZo.BlazorApp.Management.Pages.Index;

namespace SolraZo.Tests;

/// <summary>
/// The back office's pages over AuthorizationService and the hub stand-in.
/// </summary>
public class ManagementTests : ManagementTestContext
{
    /// <summary>
    /// Fills the first input with the user id and the second with the password, then clicks the
    /// page's button. The rendered component is returned so the caller can inspect it.
    /// </summary>
    private IRenderedComponent<Login> SignIn(string userId, string password)
    {
        var cut = Render<Login>();
        cut.FindAll("input")[0].Change(userId);
        cut.FindAll("input")[1].Change(password);
        cut.Find("button").Click();
        return cut;
    }

    [Fact]
    public async Task Login_WithTheRightPasswordStoresCredentialsAndReloads()
    {
        SignIn("1", "admin");

        // Success shows only in the navigation to the management root and in the last
        // localStorage.setItem write, which holds a hashed password.
        await Until(() => Uri == "http://localhost/management");
        Assert.Equal(1, WrittenCredentials().UserId);
        Assert.NotNull(WrittenCredentials().HashedPassword);
    }

    [Theory]
    [InlineData("1", "wrong", "登录失败，账户Id或密码错误！")]
    [InlineData("1", "", "请输入账户Id和密码！")]
    [InlineData("admin", "admin", "账户Id必须是数字！")]
    public async Task Login_RefusedAlertsAndStoresNothing(string userId, string password, string alert)
    {
        var cut = SignIn(userId, password);

        await Until(() => LastAlert() == alert);
        Assert.Null(WrittenCredentials());
        // The address stays at bUnit's default, which shows that no navigation followed the
        // refused sign-in.
        Assert.Equal("http://localhost/", Uri);
    }

    [Fact]
    public async Task Logout_RemovesCredentialsAndReloadsSignIn()
    {
        // The action=logout query makes Login remove the stored credentials, after which it lands
        // on the plain login address.
        Services.GetRequiredService<NavigationManager>().NavigateTo("management/login?action=logout");
        Render<Login>();

        await Until(() => Uri == "http://localhost/management/login");
        JSInterop.VerifyInvoke("localStorage.removeItem");
    }

    [Fact]
    public async Task Layout_ShowsNameAndMenuOnlyWhenSignedIn()
    {
        var signedOut = Render<MainLayout>();
        signedOut.WaitForAssertion(() => Assert.Contains("Login", signedOut.Find(".mdc-top-app-bar__section--align-end").TextContent));
        Assert.Empty(signedOut.FindAll("nav a"));

        StoreCredentials(await HubTestServer.SignIn(Hub));
        var signedIn = Render<MainLayout>();
        signedIn.WaitForAssertion(() => Assert.Contains("系统管理员", signedIn.Find(".mdc-top-app-bar__section--align-end").TextContent),
            TimeSpan.FromSeconds(5));
        Assert.Equal(7, signedIn.FindAll("nav a").Count);
        Assert.Contains("Logout", signedIn.Markup);
    }

    [Fact]
    public async Task Books_ListsTwentyNewestForAnAdminAllowedBookInfoCud()
    {
        var root = await HubTestServer.SignIn(Hub);
        // Twenty-one books make the list one longer than the table shows. A count of 20, with the
        // last-created title in the first row, therefore proves both the limit and the order.
        for (var i = 1; i <= 21; i++)
            await Hub.CreateBook(root, new BookInfo { Title = "第" + i + "册" });
        StoreCredentials(root);

        var cut = Render<Books>();
        cut.WaitForAssertion(() => Assert.Equal(20, cut.FindAll("tbody tr").Count), TimeSpan.FromSeconds(5));
        Assert.Contains("第21册", cut.Find("tbody tr").TextContent);
    }

    [Fact]
    public async Task Books_StaysEmptyForAGroupThatDoesNotAllowBookInfoCud()
    {
        var root = await HubTestServer.SignIn(Hub);
        await Hub.CreateBook(root, new BookInfo { Title = "呐喊" });
        await Hub.CreateGroup(root, new GroupInfo { Name = "readers", BookInfo_Query = GroupPermissionState.Allow });
        await Hub.CreateAdminUser(root, new CreateAdminUserParam("reader", "pw", "readers"));
        // User 2 is the account created just above, in a group that sets only BookInfo_Query to
        // Allow.
        StoreCredentials(await HubTestServer.SignIn(Hub, 2, "pw"));

        var cut = Render<Books>();
        // Nothing renders in this case, so the test waits for the third local storage read plus a
        // short delay, then checks that the table is still empty and no redirect happened.
        await Until(() => JSInterop.Invocations["localStorage.getItem"].Count == 3);
        await Task.Delay(300);
        Assert.Empty(cut.FindAll("tbody tr"));
        Assert.Equal("http://localhost/", Uri);
    }

    [Fact]
    public async Task ChangePassword_AlertsForEmptyOrMismatchedAndChangesIt()
    {
        StoreCredentials(await HubTestServer.SignIn(Hub));
        var cut = Render<ChangePassword>();

        cut.Find("button").Click();
        await Until(() => LastAlert() == "请输入欲修改的密码！");
        cut.FindAll("input")[0].Change("new");
        cut.FindAll("input")[1].Change("New");
        cut.Find("button").Click();
        await Until(() => LastAlert() == "两遍输入的密码不一致！");

        cut.FindAll("input")[1].Change("new");
        cut.Find("button").Click();
        await Until(() => LastAlert() == "修改成功！");
        Assert.Equal((await HubTestServer.SignIn(Hub, 1, "new")).HashedPassword, WrittenCredentials().HashedPassword);
        cut.WaitForAssertion(() => Assert.All(cut.FindAll("input"), input => Assert.Null(input.GetAttribute("value"))));
    }

    [Fact]
    public async Task ChangePassword_RefusedOrFailingAlertsKeepsCredentialsAndUnlocks()
    {
        // A hash that matches no password makes the hub refuse, which gives the bare failure
        // alert.
        StoreCredentials(new AuthenticationInfo { UserId = 1, HashedPassword = "stale" });
        var cut = Render<ChangePassword>();
        cut.FindAll("input")[0].Change("new");
        cut.FindAll("input")[1].Change("new");

        cut.Find("button").Click();
        await Until(() => LastAlert() == "修改失败！");
        cut.WaitForAssertion(() => Assert.False(cut.Find("button").HasAttribute("disabled")));
        Assert.Empty(JSInterop.Invocations["localStorage.removeItem"]);

        // Once the server is stopped, the alert must start with the failure text and differ from
        // it. The button must unlock again, and the typed password must stay in place.
        await Server.DisposeAsync();
        cut.Find("button").Click();
        await Until(() => LastAlert()?.StartsWith("修改失败！") == true && LastAlert() != "修改失败！");
        cut.WaitForAssertion(() => Assert.False(cut.Find("button").HasAttribute("disabled")));
        Assert.Equal("new", cut.FindAll("input")[0].GetAttribute("value"));
    }

    [Fact]
    public async Task Index_SendsASignedOutVisitorToSignIn()
    {
        var cut = Render<Index>();

        Assert.Contains("Index", cut.Markup);
        await Until(() => Uri == "http://localhost/management/login");
    }
}
