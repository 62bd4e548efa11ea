using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using SolraZo.Shared.Models;
using System.Text.Json.Serialization;

namespace SolraZo.Shared;

/// <summary>
/// A catalogue title whose physical copies are BookObjectInfo entries. Count has no setter and is
/// read from BookObjects, which JSON skips, so a deserialized instance reports 0 copies unless
/// BookObjects is filled afterwards.
/// </summary>
public class BookInfo
{
    /// <summary>
    /// 索取号（自动生成）
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// 标题
    /// </summary>
    public string Title { get; set; }

    /// <summary>
    /// 作者
    /// </summary>
    public virtual AuthorInfo Author { get; set; }

    /// <summary>
    /// 出版社
    /// </summary>
    public virtual PublisherInfo Publisher { get; set; }

    /// <summary>
    /// 出版日期
    /// </summary>
    [DataType(DataType.Date)]
    public DateTime PublishDate { get; set; }

    /// <summary>
    /// 价格
    /// </summary>
    [Column(TypeName = "decimal(18, 2)")]
    public decimal Price { get; set; }

    /// <summary>
    /// 总数量
    /// </summary>
    public int Count => BookObjects.Count;

    /// <summary>
    /// 种类
    /// </summary>
    public virtual CategoryInfo Category { get; set; }

    /// <summary>
    /// 条形码号
    /// </summary>
    public long IsbnCode { get; set; }

    /// <summary>
    /// 封面图像
    /// </summary>
    public string Cover { get; set; }

    /// <summary>
    /// 图书主体引用
    /// </summary>
    [JsonIgnore]
    public virtual ICollection<BookObjectInfo> BookObjects { get; set; } = new List<BookObjectInfo>();
}
