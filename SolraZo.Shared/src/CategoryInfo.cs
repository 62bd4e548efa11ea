namespace SolraZo.Shared;

/// <summary>
/// Category label that each BookInfo refers to through its Category property.
/// </summary>
public class CategoryInfo
{
    /// <summary>
    /// 分类Id（自动生成）
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// 分类标签
    /// </summary>
    public string Name { get; set; }
}
