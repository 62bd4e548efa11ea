/*
 * Department with its members; the member list is left out of JSON, so a serialized department
 * carries only Id and Name.
 */
using System.Collections.Generic;
using System.Text.Json.Serialization;
using SolraZo.Shared.Models;

namespace SolraZo.Shared;

public class DepartmentInfo
{
    /// <summary>
    /// 部门Id
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// 部门名称
    /// </summary>
    public string Name { get; set; }

    /// <summary>
    /// 部门成员引用
    /// </summary>
    [JsonIgnore]
#pragma warning disable CS1591
    public virtual ICollection<UserProfileInfo> UserProfiles { get; set; } = new List<UserProfileInfo>();
#pragma warning restore CS1591
}
