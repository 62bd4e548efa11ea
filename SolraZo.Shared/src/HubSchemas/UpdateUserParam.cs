using SolraZo.Shared.Models;

namespace SolraZo.Shared.HubSchemas
{
    /// <summary>
    /// 更改读者的参数结构
    /// </summary>
    public record UpdateUserParam(
        int UserId,

        string? NewPassword = null,
        int? NewBorrowCard = null,
        string? NewUserProfileName = null,
        bool ForceUserProfileName = false,
        string? UserProfileEmail = null,
        bool ForceUserProfileEmail = false,
        SexType? NewSex = null,
        string? NewUserDepartment = null
        )
    { }
}
