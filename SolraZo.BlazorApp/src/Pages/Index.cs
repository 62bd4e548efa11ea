/*
 * Home page at the root route. It sets the browser title, shows a rotating picture wall, then a
 * two-column layout: the left column holds a news section and a new-arrivals section, the right a
 * resources tree. All content comes from the private in-memory lists below. The only state that
 * changes at runtime is the selected tree node and the captured tree view reference.
 */
using SolraZo.BlazorApp.Components;
using SolraZo.Shared.ViewModels;
using MatBlazor;
using Microsoft.AspNetCore.Components;
using Microsoft.AspNetCore.Components.Rendering;
using Microsoft.AspNetCore.Components.Web;

namespace SolraZo.BlazorApp.Pages;

[Route("/")]
public class Index : ComponentBase
{
    protected override void BuildRenderTree(RenderTreeBuilder builder)
    {
        // The title is built from three pieces, giving "Test library - Home" with the current
        // constants.
        builder.OpenComponent<PageTitle>(0);
        builder.AddAttribute(1, "ChildContent", (RenderFragment)(title =>
        {
            title.AddContent(2, Constants.LibraryName);
            title.AddContent(3, " - ");
            title.AddContent(4, Constants.IndexTitle);
        }));
        builder.CloseComponent();

        builder.OpenComponent<PictureAdWall>(5);
        builder.AddAttribute(6, "Items", _pictures);
        builder.AddAttribute(7, "ChangeTime", 3);
        builder.CloseComponent();

        builder.OpenElement(8, "div");
        builder.AddAttribute(9, "class", "main-grid main-body");
        builder.OpenElement(10, "div");
        builder.AddAttribute(11, "class", "two-sections");

        builder.OpenElement(12, "div");
        builder.AddAttribute(13, "class", "section-left");

        // Besides the shared Href "news" for both links and the Learn More button, this section
        // gets a wrapping flex layout on its container and "main-grid" appended to its content
        // classes.
        builder.OpenComponent<IndexSection>(14);
        builder.AddAttribute(15, "Label", "新闻中心");
        builder.AddAttribute(16, "Alias", "News Center");
        builder.AddAttribute(17, "Href", "news");
        builder.AddAttribute(18, "Style", "display: flex; flex-wrap: wrap;justify-content: space-around;");
        builder.AddAttribute(19, "Class", "main-grid");
        builder.AddAttribute(20, "LearnMore", true);
        builder.AddAttribute(21, "ChildContent", (RenderFragment)(section =>
        {
            section.OpenComponent<NewsList>(22);
            section.AddAttribute(23, "Items", _newsItems);
            section.AddAttribute(24, "NotFull", true);
            section.CloseComponent();
        }));
        builder.CloseComponent();

        builder.OpenComponent<IndexSection>(25);
        builder.AddAttribute(26, "Label", "新书推荐");
        builder.AddAttribute(27, "Alias", "New Arrivals");
        // "books/all" serves as the title link, the alias link and the Learn More target alike.
        builder.AddAttribute(28, "Href", "books/all");
        builder.AddAttribute(29, "LearnMore", true);
        builder.AddAttribute(30, "ChildContent", (RenderFragment)(section =>
        {
            section.OpenComponent<NewArrivalsReview>(31);
            section.CloseComponent();
        }));
        builder.CloseComponent();

        builder.CloseElement();

        builder.OpenElement(32, "div");
        builder.AddAttribute(33, "class", "section-right");

        // No LearnMore is set, so this section shows no button. HeadlineId 5 gives the smaller
        // "mdc-typography--headline5" header in place of the default headline3.
        builder.OpenComponent<IndexSection>(34);
        builder.AddAttribute(35, "Label", "资源下载");
        builder.AddAttribute(36, "Alias", "Resources Download");
        builder.AddAttribute(37, "Href", "resources");
        builder.AddAttribute(38, "HeadlineId", 5);
        builder.AddAttribute(39, "LabelStyle", "margin-top:0.79rem;");
        builder.AddAttribute(40, "Style", "max-height:100%");
        builder.AddAttribute(41, "ChildContent", (RenderFragment)(section =>
        {
            section.OpenComponent<MatTreeView<TreeNodeData>>(42);
            // Each node's children are read from its Nodes list, so the tree's depth follows the
            // nesting of _resourceNodes.
            section.AddAttribute(43, "GetChildNodesCallback", new GetChildNodesDelegate<TreeNodeData>(n => n.Nodes));
            section.AddAttribute(44, "RootNodes", _resourceNodes);
            section.AddAttribute(45, "SelectedNode", _resourceSelectedNode);
            // Two-way binding: the tree reports a selection through SelectedNodeChanged, the
            // callback stores it, and because the callback is created with this page as receiver
            // the page re-renders and passes the stored node back as SelectedNode.
            section.AddAttribute(46, "SelectedNodeChanged",
                EventCallback.Factory.Create<TreeNodeData>(this, value => _resourceSelectedNode = value));
            // Each node is drawn as its Name in plain text.
            section.AddAttribute(47, "NodeTemplate", (RenderFragment<TreeNodeData>)(node => nodeBuilder =>
            {
                nodeBuilder.AddContent(48, node.Name);
            }));
            // Filled in by the renderer once the tree view has been rendered; it is not set before
            // the first render.
            section.AddComponentReferenceCapture(49, value => _resourceTreeView = (MatTreeView<TreeNodeData>)value);
            section.CloseComponent();
        }));
        builder.CloseComponent();

        // These three closes end section-right, two-sections and the outer main-grid div, in that
        // order.
        builder.CloseElement();
        builder.CloseElement();
        builder.CloseElement();
    }

    /// <summary>
    /// Fixed news list handed to NewsList; it holds four entries with identical values.
    /// </summary>
    private readonly List<NewsItemData> _newsItems = new()
    {
        new NewsItemData("科技期刊国际化数字出版平台SciOpen正式发布上线", "2022年6月24日，由中国科学技术协会、湖南省人民政府主办的第五届世界科技期刊论坛在长沙开幕。由清华大学出版社自主研发的科技期刊国际化数字出版平台SciOpen在本...", new DateTime(2022, 06, 25), "_content/SolraZo.BlazorApp/test/news.jpg", "http://www.tup.tsinghua.edu.cn/newsCenter/news_8720.html"),
        new NewsItemData("科技期刊国际化数字出版平台SciOpen正式发布上线", "2022年6月24日，由中国科学技术协会、湖南省人民政府主办的第五届世界科技期刊论坛在长沙开幕。由清华大学出版社自主研发的科技期刊国际化数字出版平台SciOpen在本...", new DateTime(2022, 06, 25), "_content/SolraZo.BlazorApp/test/news.jpg", "http://www.tup.tsinghua.edu.cn/newsCenter/news_8720.html"),
        new NewsItemData("科技期刊国际化数字出版平台SciOpen正式发布上线", "2022年6月24日，由中国科学技术协会、湖南省人民政府主办的第五届世界科技期刊论坛在长沙开幕。由清华大学出版社自主研发的科技期刊国际化数字出版平台SciOpen在本...", new DateTime(2022, 06, 25), "_content/SolraZo.BlazorApp/test/news.jpg", "http://www.tup.tsinghua.edu.cn/newsCenter/news_8720.html"),
        new NewsItemData("科技期刊国际化数字出版平台SciOpen正式发布上线", "2022年6月24日，由中国科学技术协会、湖南省人民政府主办的第五届世界科技期刊论坛在长沙开幕。由清华大学出版社自主研发的科技期刊国际化数字出版平台SciOpen在本...", new DateTime(2022, 06, 25), "_content/SolraZo.BlazorApp/test/news.jpg", "http://www.tup.tsinghua.edu.cn/newsCenter/news_8720.html"),
    };

    /// <summary>
    /// Six wall entries that alternate between the same two images.
    /// </summary>
    private readonly List<PictureAdWallData> _pictures = new()
    {
        new PictureAdWallData("_content/SolraZo.BlazorApp/test/1.jpg", "1", "测试1"),
        new PictureAdWallData("_content/SolraZo.BlazorApp/test/2.jpg", "2", "测试2"),
        new PictureAdWallData("_content/SolraZo.BlazorApp/test/1.jpg", "1", "测试3"),
        new PictureAdWallData("_content/SolraZo.BlazorApp/test/2.jpg", "2", "测试4"),
        new PictureAdWallData("_content/SolraZo.BlazorApp/test/1.jpg", "1", "测试5"),
        new PictureAdWallData("_content/SolraZo.BlazorApp/test/2.jpg", "2", "测试6")
    };

    /// <summary>
    /// Four top-level groups, each given a child list; the leaves are built from a name alone.
    /// </summary>
    private readonly List<TreeNodeData> _resourceNodes = new()
    {
        new TreeNodeData("书目下载", new List<TreeNodeData>()
        {
            new("清华社2021年至今高职馆书目（5月9日更新）"),
            new("清华社2021年至今公共馆书目(5月9日更新)"),
            new("清华社2021年至今本科馆书目（5月9日更新）"),
            new("近3年教材电子目录-含在线试读链接（清华大学出版社）")
        }),
        new TreeNodeData("教师服务专区", new List<TreeNodeData>()
        {
            new("院校代表办事处联系方式"),
            new("McGraw-Hill教辅申请表"),
            new("教学支持申请表"),
            new("课件下载与密码索取指南"),
            new("选题登记表")
        }),
        new TreeNodeData("图书馆服务", new List<TreeNodeData>()
        {
            new("高职馆推荐目录"),
            new("本科馆推荐目录"),
            new("公共馆推荐目录")
        }),
        new TreeNodeData("经销商名录", new List<TreeNodeData>()
        {
            new("2021-2022年度优秀经销商及普通经销商名单"),
            new("2020-2021年度文泉学堂合作商名录"),
            new("2020-2021年度普通经销商及优秀经销商名单"),
            new("2019-2020年度优秀经销商")
        })
    };

    /// <summary>
    /// Stays null until the reference capture runs.
    /// </summary>
    private MatTreeView<TreeNodeData>? _resourceTreeView;
    /// <summary>
    /// Null until a node is chosen in the tree.
    /// </summary>
    private TreeNodeData? _resourceSelectedNode;
}
