/*
 * Two input records for creating accounts. The admin variant identifies the account by user name
 * and group name. Optional profile fields default to null, Sex defaults to Male, Type to Internal,
 * and department to "系统用户".
 */
using SolraZo.Shared.Models;
using System;

namespace SolraZo.Shared.HubSchemas
{
    /// <summary>
    /// 添加用户的参数结构
    /// </summary>
    /// <param name="Type">用户账户类型</param>
    public record CreateAdminUserParam(
        string UserName,
        string Password,
        string GroupName,
        string? UserProfileName = null,
        string? UserProfileEmail = null,
        SexType Sex = SexType.Male,
        UserType Type = UserType.Internal,
        string UserDepartment = "系统用户"
        )
    { }

    /// <summary>
    /// Unlike the admin variant, this record identifies the account by an integer BorrowCard and
    /// carries no user name or group name.
    /// </summary>
    public record CreateUserParam(
        int BorrowCard,
        string Password,
        string? UserProfileName = null,
        string? UserProfileEmail = null,
        SexType Sex = SexType.Male,
        UserType Type = UserType.Internal,
        string UserDepartment = "系统用户"
        )
    { }
}
