using Bunit;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Web;
using Microsoft.Extensions.DependencyInjection;
using SolraZo.BlazorApp.Components;
using SolraZo.BlazorApp.Pages;
using SolraZo.BlazorApp.Shared;
using SolraZo.Shared.ViewModels;
using Xunit;
using Index = SolraZo.BlazorApp.Pages.Index;

namespace SolraZo.Tests;

/// <summary>
/// The public site's pages and components as its pages join them.
/// </summary>
public class PublicSiteTests : BunitContext
{
    /// <summary>
    /// Three pictures means the button at index 2 selects the last one, and advancing from there
    /// wraps back to the first.
    /// </summary>
    private static readonly List<PictureAdWallData> Pictures = new()
    {
        new("a.jpg", "1", "一"), new("b.jpg", "2", "二"), new("c.jpg", "3", "三")
    };

    [Fact]
    public void HomePage_RendersTitlePicturesNewsAndSelectableResourceTree()
    {
        var cut = Render<Index>();

        // PageTitle's content is not part of the page's own markup, so it is rendered separately
        // to read the title text.
        var title = Render(cut.FindComponent<PageTitle>().Instance.ChildContent);
        Assert.Equal("Test library - Home", title.Markup);
        // The six pictures and four news items come from the home page itself, not from the
        // Pictures list above.
        Assert.Equal(6, cut.FindAll(".picture-ad-wall__picture").Count);
        Assert.Single(cut.FindAll(".picture-ad-wall__picture.active"));
        Assert.Equal(4, cut.FindAll(".news-list-item").Count);
        Assert.Contains("_content/SolraZo.BlazorApp/test/news.jpg", cut.Find(".mdc-card__media").GetAttribute("style"));

        cut.FindAll(".mdc-tree__node").First(n => n.TextContent == "教师服务专区").Click();
        Assert.Equal("教师服务专区", cut.Find(".mdc-tree__node.selected").TextContent);
    }

    [Fact]
    public void NewsList_GivesEachCardTheItemStyle()
    {
        var items = new List<NewsItemData> { new("标题", "内容", new DateTime(2022, 6, 25), "news.jpg", "news") };
        var cut = Render<NewsList>(p => p.Add(l => l.Items, items).Add(l => l.ItemStyle, "height: 20rem;"));

        Assert.EndsWith("height: 20rem;", cut.Find(".mdc-card").GetAttribute("style"));
    }

    [Fact]
    public void PictureAdWall_ShowsClickedPictureThenAdvancesByItself()
    {
        // With a ChangeTime of 1 the wall must step on its own within the three-second wait. From
        // c.jpg, the last of three pictures, the next step wraps to a.jpg.
        var cut = Render<PictureAdWall>(p => p.Add(w => w.Items, Pictures).Add(w => w.ChangeTime, 1));

        cut.FindAll(".picture-control-item button")[2].Click();
        Assert.Contains("c.jpg", cut.Find(".picture-ad-wall__picture.active").GetAttribute("style"));
        cut.WaitForAssertion(() => Assert.Contains("a.jpg", cut.Find(".picture-ad-wall__picture.active").GetAttribute("style")),
            TimeSpan.FromSeconds(3));
    }

    [Fact]
    public void EmptyLists_ShowNoData()
    {
        var wall = Render<PictureAdWall>(p => p.Add(w => w.Items, new List<PictureAdWallData>()));
        Assert.Contains("No image data", wall.Markup);
        Assert.Contains("No data", wall.Find(".picture-control").TextContent);
        Assert.Equal("No data", Render<NewsList>().Find(".news-list").TextContent);
    }

    [Fact]
    public void Layout_SearchBoxNavigatesWithEscapedWords()
    {
        var navigation = Services.GetRequiredService<NavigationManager>();
        var cut = Render<MainLayout>(p => p.Add(l => l.Body, (RenderFragment)(b => b.AddContent(0, "body"))));
        Assert.Contains("body", cut.Find("main").TextContent);

        // Words that are only whitespace leave the address unchanged, so a blank search does not
        // navigate.
        cut.Find("input.search-input").Change("  ");
        cut.Find("form").Submit();
        Assert.Equal("http://localhost/", navigation.Uri);

        cut.Find("input.search-input").Change("a b&c");
        cut.Find("form").Submit();
        // The space becomes %20 and the & becomes %26, so the ampersand cannot start a second
        // query parameter.
        Assert.Equal("http://localhost/search?word=a%20b%26c", navigation.Uri);
    }

    [Fact]
    public void NavMenu_FirstEntryMatchesOnlyTheExactAddress()
    {
        // At about, only that entry may be active; the first entry must match only its exact
        // address and not be marked active as well.
        Services.GetRequiredService<NavigationManager>().NavigateTo("about");
        var cut = Render<NavMenu>(p => p.Add(m => m.Items, SolraZo.BlazorApp.Constants.NavigationMenuItems));

        var links = cut.FindAll("nav a");
        Assert.Equal(new[] { "首页", "关于我们", "新闻", "图书", "活动", "资源", "联系我们" }, links.Select(a => a.TextContent.Trim()));
        Assert.Equal(new[] { "关于我们" }, cut.FindAll("nav a.active").Select(a => a.TextContent.Trim()));
    }

    [Fact]
    public void NotFoundPage_LinksBackHome()
    {
        var link = Render<NotFoundPage>().Find("p a");
        Assert.Equal("Test library", link.TextContent);
        Assert.True(link.HasAttribute("href"));
    }
}
