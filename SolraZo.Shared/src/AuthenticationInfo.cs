namespace SolraZo.Shared;

/// <summary>
/// Login payload. Per the field comments, either UserId or BorrowCardId identifies the account, so
/// both are nullable and one can stay empty.
/// </summary>
public class AuthenticationInfo
{
    /// <summary>
    /// 用户姓名
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 账户Id<br/>
    /// 向服务器登录时，填`UserId`或`BorrowCardId`中的其中一个即可
    /// </summary>
    public int? UserId { get; set; }

    /// <summary>
    /// 账户Id，即第二代借书证号<br/>
    /// 向服务器登录时，填`UserId`或`BorrowCardId`中的其中一个即可
    /// </summary>
    public int? BorrowCardId { get; set; }

    /// <summary>
    /// 加盐密码，密码的PBKDF2哈希，加盐方式：每个密码一份随机盐，存于哈希之前
    /// </summary>
    public string HashedPassword { get; set; }

    /// <summary>
    /// 密码，仅用于登录
    /// </summary>
    public string Password { get; set; }
}
