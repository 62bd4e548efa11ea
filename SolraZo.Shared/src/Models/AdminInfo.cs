using System.Text.Json.Serialization;

namespace SolraZo.Shared.Models;

/// <summary>
/// An administrator account. Secret is kept out of JSON, while Group and Profile are serialized
/// with it.
/// </summary>
public class AdminInfo
{
    /// <summary>
    /// 管理员Id<br/>
    /// 在服务器生成Secret后，自动指定作为AdminId
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// 用户名
    /// </summary>
    public string UserName { get; set; }

    /// <summary>
    /// 敏感信息
    /// </summary>
    [JsonIgnore]
    public virtual SecretInfo Secret { get; set; }

    /// <summary>
    /// 管理员分组
    /// </summary>
    public virtual GroupInfo Group { get; set; }

    /// <summary>
    /// 用户Profile
    /// </summary>
    public virtual UserProfileInfo Profile { get; set; }
}
