namespace SolraZo.Shared.ViewModels;

/// <param name="Href">超链接</param>
/// <param name="Name">显示名</param>
/// <param name="MatchAll">是否进行全匹配</param>
public record NavMenuData(string Href, string Name, bool MatchAll = false);
