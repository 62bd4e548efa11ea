namespace SolraZo.Shared;

/// <summary>
/// Publisher referenced by BookInfo.Publisher, holding only an Id and name.
/// </summary>
public class PublisherInfo
{
    /// <summary>
    ///     出版社Id（自动生成）
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    ///     出版社名称
    ///     <para>
    ///         例如：机械工业出版社
    ///     </para>
    /// </summary>
    public string Name { get; set; }
}
