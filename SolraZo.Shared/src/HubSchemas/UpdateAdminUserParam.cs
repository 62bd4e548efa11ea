using SolraZo.Shared.Models;

namespace SolraZo.Shared.HubSchemas
{
    /// <summary>
    /// 更改用户的参数结构
    /// </summary>
    public record UpdateAdminUserParam(
        int UserId,

        string? NewPassword = null,
        string? NewGroupName = null,
        string? NewUserProfileName = null,
        bool ForceUserProfileName = false,
        string? UserProfileEmail = null,
        bool ForceUserProfileEmail = false,
        SexType? NewSex = null,
        string? NewUserDepartment = null
        )
    { }
}
