namespace SolraZo.Shared.Models;

/// <summary>
/// Author referenced by BookInfo.Author, identified by Id and name.
/// </summary>
public class AuthorInfo
{
    /// <summary>
    /// 作者Id
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// 作者名称
    /// </summary>
    public string Name { get; set; }
}
