/*
 * A permission group with an id, a name, an optional alias, and seventeen GroupPermissionState
 * values: Administrator_Loginable plus a Cud/Query pair for each of eight resources. SetAll and
 * CopyTo each touch exactly these seventeen properties. A new permission property must be added to
 * both, or it will be skipped when a group is filled or copied. DefaultState is static and shared
 * by every instance; neither method reads or writes it.
 */
namespace SolraZo.Shared.Models
{
    public class GroupInfo
    {
        public int Id { get; set; }
        public string Name { get; set; }
        public string? Alias { get; set; }
        /// <summary>
        /// Falls back to Name only when Alias is null. With Alias null and Name "Staff", the result
        /// is "Staff". An empty Alias is not null and is returned as is.
        /// </summary>
        public string DisplayName => Alias ?? Name;

        /// <summary>
        /// Returns the same instance so it can be chained, as in new GroupInfo().SetAll(state). Id,
        /// Name and Alias are left unchanged.
        /// </summary>
        public GroupInfo SetAll(GroupPermissionState state)
        {
            Administrator_Loginable = state;
            BookInfo_Cud = state;
            BookInfo_Query = state;
            AdminInfo_Cud = state;
            AdminInfo_Query = state;
            UserInfo_Cud = state;
            UserInfo_Query = state;
            UserProfileInfo_Cud = state;
            UserProfileInfo_Query = state;
            GroupInfo_Cud = state;
            GroupInfo_Query = state;
            PurchaseInfo_Cud = state;
            PurchaseInfo_Query = state;
            BorrowInfo_Cud = state;
            BorrowInfo_Query = state;
            BookObject_Cud = state;
            BookObject_Query = state;
            return this;
        }

        /// <summary>
        /// The only permission that is not part of a Cud/Query pair.
        /// </summary>
        public GroupPermissionState Administrator_Loginable { get; set; }

        public GroupPermissionState BookInfo_Cud { get; set; }
        public GroupPermissionState BookInfo_Query { get; set; }

        public GroupPermissionState AdminInfo_Cud { get; set; }
        public GroupPermissionState AdminInfo_Query { get; set; }

        public GroupPermissionState UserInfo_Cud { get; set; }
        public GroupPermissionState UserInfo_Query { get; set; }

        public GroupPermissionState UserProfileInfo_Cud { get; set; }
        public GroupPermissionState UserProfileInfo_Query { get; set; }

        public GroupPermissionState GroupInfo_Cud { get; set; }
        public GroupPermissionState GroupInfo_Query { get; set; }

        public GroupPermissionState PurchaseInfo_Cud { get; set; }
        public GroupPermissionState PurchaseInfo_Query { get; set; }

        public GroupPermissionState BorrowInfo_Cud { get; set; }
        public GroupPermissionState BorrowInfo_Query { get; set; }

        public GroupPermissionState BookObject_Cud { get; set; }
        public GroupPermissionState BookObject_Query { get; set; }

        /// <summary>
        /// Static, so a change here is seen through every GroupInfo. SetAll and CopyTo ignore it.
        /// </summary>
        public static GroupPermissionState DefaultState { get; set; }


        /// <summary>
        /// Overwrites only the target's seventeen permissions; its Id, Name and Alias are kept. A
        /// null target throws a NullReferenceException at the first assignment.
        /// </summary>
        public void CopyTo(GroupInfo target)
        {
            target.Administrator_Loginable = Administrator_Loginable;
            target.BookInfo_Cud = BookInfo_Cud;
            target.BookInfo_Query = BookInfo_Query;
            target.AdminInfo_Cud = AdminInfo_Cud;
            target.AdminInfo_Query = AdminInfo_Query;
            target.UserInfo_Cud = UserInfo_Cud;
            target.UserInfo_Query = UserInfo_Query;
            target.UserProfileInfo_Cud = UserProfileInfo_Cud;
            target.UserProfileInfo_Query = UserProfileInfo_Query;
            target.GroupInfo_Cud = GroupInfo_Cud;
            target.GroupInfo_Query = GroupInfo_Query;
            target.PurchaseInfo_Cud = PurchaseInfo_Cud;
            target.PurchaseInfo_Query = PurchaseInfo_Query;
            target.BorrowInfo_Cud = BorrowInfo_Cud;
            target.BorrowInfo_Query = BorrowInfo_Query;
            target.BookObject_Cud = BookObject_Cud;
            target.BookObject_Query = BookObject_Query;
        }

    }
}
