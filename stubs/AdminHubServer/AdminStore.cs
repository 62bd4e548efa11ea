// Part of the stand-in admin hub server: every record it holds, in memory, and the links between
// them that the shared models compute their values from.
using SolraZo.Shared;
using SolraZo.Shared.HubSchemas;
using SolraZo.Shared.Models;

namespace AdminHubServer;

/// <summary>
/// Starts with one admin: Id 1, user name "admin", password "admin", in the group "root".
/// </summary>
public class AdminStore
{
    public Table<AdminInfo> Admins { get; } = new();
    public Table<GroupInfo> Groups { get; } = new();
    public Table<UserProfileInfo> Profiles { get; } = new();
    public Table<UserInfo> Users { get; } = new();
    public Table<DepartmentInfo> Departments { get; } = new();
    public Table<BookInfo> Books { get; } = new();
    public Table<PublisherInfo> Publishers { get; } = new();
    public Table<AuthorInfo> Authors { get; } = new();
    public Table<CategoryInfo> Categories { get; } = new();
    public Table<BookObjectInfo> BookObjects { get; } = new();
    public Table<PurchaseInfo> Purchases { get; } = new();
    public Table<BorrowInfo> Borrows { get; } = new();

    public AdminStore()
    {
        Groups.Add(new GroupInfo { Name = "root" });
        CreateAdminUser(new CreateAdminUserParam("admin", "admin", "root", "系统管理员"));
    }

    /// <summary>
    /// The admin whose Id and stored password hash the credentials carry, or null.
    /// </summary>
    public AdminInfo? Authenticate(AuthenticationInfo? info) =>
        info is null ? null : Admins.Items.FirstOrDefault(a => a.Id == info.UserId && a.Secret.HashedPassword == info.HashedPassword);

    public bool CreateAdminUser(CreateAdminUserParam param)
    {
        var group = GroupNamed(param.GroupName);
        if (group is null) return false;
        Admins.Add(new AdminInfo
        {
            UserName = param.UserName,
            Secret = new SecretInfo { Password = param.Password },
            Group = group,
            Profile = CreateUserProfile(param.UserProfileName, param.UserProfileEmail, param.Sex, param.Type, param.UserDepartment)
        });
        return true;
    }

    public bool UpdateAdminUser(UpdateAdminUserParam param)
    {
        var admin = Admins.Find(param.UserId);
        var group = param.NewGroupName is null ? admin?.Group : GroupNamed(param.NewGroupName);
        if (admin is null || group is null) return false;
        admin.Group = group;
        if (param.NewPassword is not null) admin.Secret.Password = param.NewPassword;
        admin.Profile = UpdateProfile(admin.Profile, param.NewUserProfileName, param.ForceUserProfileName,
            param.UserProfileEmail, param.ForceUserProfileEmail, param.NewSex, param.NewUserDepartment);
        return true;
    }

    public bool CreateUser(CreateUserParam param)
    {
        Users.Add(new UserInfo
        {
            BorrowCard = param.BorrowCard,
            Secret = new SecretInfo { Password = param.Password },
            Profile = CreateUserProfile(param.UserProfileName, param.UserProfileEmail, param.Sex, param.Type, param.UserDepartment)
        });
        return true;
    }

    public bool UpdateUser(UpdateUserParam param)
    {
        var user = Users.Find(param.UserId);
        if (user is null) return false;
        if (param.NewPassword is not null) user.Secret.Password = param.NewPassword;
        if (param.NewBorrowCard is int borrowCard) user.BorrowCard = borrowCard;
        user.Profile = UpdateProfile(user.Profile, param.NewUserProfileName, param.ForceUserProfileName,
            param.UserProfileEmail, param.ForceUserProfileEmail, param.NewSex, param.NewUserDepartment);
        return true;
    }

    public UserProfileInfo CreateUserProfile(string? name, string? email, SexType sex, UserType type, string department) =>
        Profiles.Add(new UserProfileInfo { Name = name, Email = email, Sex = sex, Type = type, Department = DepartmentNamed(department) });

    /// <summary>
    /// A null name or email leaves the stored one unless its Force flag is set.
    /// </summary>
    private UserProfileInfo UpdateProfile(UserProfileInfo? profile, string? name, bool forceName, string? email,
        bool forceEmail, SexType? sex, string? department)
    {
        profile ??= Profiles.Add(new UserProfileInfo());
        if (name is not null || forceName) profile.Name = name;
        if (email is not null || forceEmail) profile.Email = email;
        if (sex is not null) profile.Sex = sex;
        if (department is not null) profile.Department = DepartmentNamed(department);
        return profile;
    }

    private GroupInfo? GroupNamed(string name) => Groups.Items.FirstOrDefault(g => g.Name == name);

    /// <summary>
    /// The department with that name; one named for the first time is created.
    /// </summary>
    private DepartmentInfo DepartmentNamed(string name) =>
        Departments.Items.FirstOrDefault(d => d.Name == name) ?? Departments.Add(new DepartmentInfo { Name = name });

    /// <summary>
    /// Points every reference at the stored record with its Id and fills the collections the
    /// models derive their values from; run after each change.
    /// </summary>
    public void Relink()
    {
        Purchases.Items.ForEach(p => p.Books.Clear());
        Users.Items.ForEach(u => u.BorrowHistory.Clear());
        foreach (var admin in Admins.Items)
        {
            admin.Group = Groups.Find(admin.Group?.Id) ?? admin.Group;
            admin.Profile = Profiles.Find(admin.Profile?.Id) ?? admin.Profile;
        }
        foreach (var user in Users.Items)
            user.Profile = Profiles.Find(user.Profile?.Id) ?? user.Profile;
        foreach (var copy in BookObjects.Items)
        {
            copy.BorrowHistory.Clear();
            copy.Purchase = Purchases.Find(copy.PurchaseId);
            copy.Purchase?.Books.Add(copy);
        }
        foreach (var borrow in Borrows.Items)
        {
            borrow.User = Users.Find(borrow.UserId);
            borrow.User?.BorrowHistory.Add(borrow);
            borrow.Book = BookObjects.Find(borrow.Book?.Id) ?? borrow.Book;
            if (BookObjects.Items.Contains(borrow.Book)) borrow.Book.BorrowHistory.Add(borrow);
        }
    }
}
