namespace SolraZo.Shared.ViewModels;

/// <summary>
/// 表示新闻条目
/// </summary>
/// <param name="Title">新闻标题</param>
public record NewsItemData(string Title, string Content, DateTime Date, string Image, string Href);
