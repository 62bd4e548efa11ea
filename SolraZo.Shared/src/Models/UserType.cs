namespace SolraZo.Shared.Models;

/// <summary>
/// 用户账户类型：内部或外部
/// </summary>
public enum UserType
{
    Internal,
    External
}
