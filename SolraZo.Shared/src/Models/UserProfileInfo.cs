/*
 * Personal details of a user. Name, sex and email may be null; Type is a non-nullable enum.
 */
using System;

namespace SolraZo.Shared.Models
{
    public class UserProfileInfo
    {
        public int Id { get; set; }
        public string? Name { get; set; }
        public SexType? Sex { get; set; }
        public string? Email { get; set; }
        public UserType Type { get; set; }
        public virtual DepartmentInfo Department { get; set; }
    }
}
