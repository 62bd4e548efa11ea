// Part of the stand-in admin hub server: the hub methods AdminHubClient calls, by the same names
// and with the arguments in the same order.
using Microsoft.AspNetCore.SignalR;
using SolraZo.Shared;
using SolraZo.Shared.HubSchemas;
using SolraZo.Shared.Models;

namespace AdminHubServer;

/// <summary>
/// Every method but GetAuthentication and GetDefaultPermission answers null unless the
/// credentials carry the Id and password hash of a stored admin.
/// </summary>
public class AdminHub(AdminStore store) : Hub
{
    public AuthenticationInfo? GetAuthentication(AuthenticationInfo authenticationInfo)
    {
        lock (store)
        {
            var admin = store.Admins.Find(authenticationInfo.UserId);
            return admin is not null && admin.Secret.Validate(authenticationInfo.Password) ? Credentials(admin) : null;
        }
    }

    public AdminInfo? GetUserInfo(AuthenticationInfo authenticationInfo) => Run(authenticationInfo, caller => caller);

    public GroupInfo? GetGroupInfo(AuthenticationInfo authenticationInfo) => Run(authenticationInfo, caller => caller.Group);

    public GroupPermissionState GetDefaultPermission() => GroupInfo.DefaultState;

    public AuthenticationInfo? ChangePassword(AuthenticationInfo authenticationInfo, string password) =>
        Run(authenticationInfo, caller =>
        {
            caller.Secret.Password = password;
            return Credentials(caller);
        });

    public SearchResult<AdminInfo>? SearchAdminUsers(AuthenticationInfo authenticationInfo, SearchRequest request) =>
        Search(authenticationInfo, store.Admins, request);

    public bool? CreateAdminUser(AuthenticationInfo authenticationInfo, CreateAdminUserParam param) =>
        Change(authenticationInfo, () => store.CreateAdminUser(param));

    public bool? UpdateAdminUser(AuthenticationInfo authenticationInfo, UpdateAdminUserParam param) =>
        Change(authenticationInfo, () => store.UpdateAdminUser(param));

    public bool? DeleteAdminUser(AuthenticationInfo authenticationInfo, IEnumerable<int> userIds) =>
        Change(authenticationInfo, () => store.Admins.Remove(userIds));

    public bool? BindAdminUserProfile(AuthenticationInfo authenticationInfo, int userId, int profileId) =>
        Change(authenticationInfo, () => Bind(store.Admins.Find(userId), profileId, (admin, profile) => admin.Profile = profile));

    public SearchResult<GroupInfo>? SearchGroups(AuthenticationInfo authenticationInfo, SearchRequest request) =>
        Search(authenticationInfo, store.Groups, request);

    public bool? CreateGroup(AuthenticationInfo authenticationInfo, GroupInfo group) =>
        Change(authenticationInfo, () => store.Groups.Add(group) is not null);

    public bool? UpdateGroup(AuthenticationInfo authenticationInfo, GroupInfo group) =>
        Change(authenticationInfo, () => store.Groups.Replace(group));

    public bool? DeleteGroup(AuthenticationInfo authenticationInfo, IEnumerable<int> ids) =>
        Change(authenticationInfo, () => store.Groups.Remove(ids));

    public bool? CreateUserProfile(AuthenticationInfo authenticationInfo, string profileName, string profileEmail,
        SexType sex, UserType userType, string department) =>
        Change(authenticationInfo, () => store.CreateUserProfile(profileName, profileEmail, sex, userType, department) is not null);

    public SearchResult<UserProfileInfo>? SearchUserProfiles(AuthenticationInfo authenticationInfo, SearchRequest request) =>
        Search(authenticationInfo, store.Profiles, request);

    public bool? UpdateUserProfile(AuthenticationInfo authenticationInfo, UserProfileInfo profile) =>
        Change(authenticationInfo, () => store.Profiles.Replace(profile));

    public bool? DeleteUserProfile(AuthenticationInfo authenticationInfo, IEnumerable<int> profileIds) =>
        Change(authenticationInfo, () => store.Profiles.Remove(profileIds));

    public SearchResult<UserInfo>? SearchUsers(AuthenticationInfo authenticationInfo, SearchRequest request) =>
        Search(authenticationInfo, store.Users, request);

    public bool? CreateUser(AuthenticationInfo authenticationInfo, CreateUserParam param) =>
        Change(authenticationInfo, () => store.CreateUser(param));

    public bool? UpdateUser(AuthenticationInfo authenticationInfo, UpdateUserParam param) =>
        Change(authenticationInfo, () => store.UpdateUser(param));

    public bool? DeleteUser(AuthenticationInfo authenticationInfo, IEnumerable<int> userIds) =>
        Change(authenticationInfo, () => store.Users.Remove(userIds));

    public bool? BindUserProfile(AuthenticationInfo authenticationInfo, int userId, int profileId) =>
        Change(authenticationInfo, () => Bind(store.Users.Find(userId), profileId, (user, profile) => user.Profile = profile));

    public SearchResult<DepartmentInfo>? SearchDepartments(AuthenticationInfo authenticationInfo, SearchRequest request) =>
        Search(authenticationInfo, store.Departments, request);

    public bool? UpdateDepartment(AuthenticationInfo authenticationInfo, DepartmentInfo department) =>
        Change(authenticationInfo, () => store.Departments.Replace(department));

    public bool? CreateDepartment(AuthenticationInfo authenticationInfo, DepartmentInfo department) =>
        Change(authenticationInfo, () => store.Departments.Add(department) is not null);

    public bool? DeleteDepartment(AuthenticationInfo authenticationInfo, IEnumerable<int> ids) =>
        Change(authenticationInfo, () => store.Departments.Remove(ids));

    public SearchResult<BookInfo>? SearchBooks(AuthenticationInfo authenticationInfo, SearchRequest request) =>
        Search(authenticationInfo, store.Books, request);

    public bool? UpdateBook(AuthenticationInfo authenticationInfo, BookInfo book) =>
        Change(authenticationInfo, () => store.Books.Replace(book));

    public bool? CreateBook(AuthenticationInfo authenticationInfo, BookInfo book) =>
        Change(authenticationInfo, () => store.Books.Add(book) is not null);

    public bool? DeleteBook(AuthenticationInfo authenticationInfo, IEnumerable<int> ids) =>
        Change(authenticationInfo, () => store.Books.Remove(ids));

    public SearchResult<PublisherInfo>? SearchPublishers(AuthenticationInfo authenticationInfo, SearchRequest request) =>
        Search(authenticationInfo, store.Publishers, request);

    public bool? UpdatePublisher(AuthenticationInfo authenticationInfo, PublisherInfo publisher) =>
        Change(authenticationInfo, () => store.Publishers.Replace(publisher));

    public bool? CreatePublisher(AuthenticationInfo authenticationInfo, PublisherInfo publisher) =>
        Change(authenticationInfo, () => store.Publishers.Add(publisher) is not null);

    public bool? DeletePublisher(AuthenticationInfo authenticationInfo, IEnumerable<int> ids) =>
        Change(authenticationInfo, () => store.Publishers.Remove(ids));

    public SearchResult<AuthorInfo>? SearchAuthors(AuthenticationInfo authenticationInfo, SearchRequest request) =>
        Search(authenticationInfo, store.Authors, request);

    public bool? UpdateAuthor(AuthenticationInfo authenticationInfo, AuthorInfo author) =>
        Change(authenticationInfo, () => store.Authors.Replace(author));

    public bool? CreateAuthor(AuthenticationInfo authenticationInfo, AuthorInfo author) =>
        Change(authenticationInfo, () => store.Authors.Add(author) is not null);

    public bool? DeleteAuthor(AuthenticationInfo authenticationInfo, IEnumerable<int> ids) =>
        Change(authenticationInfo, () => store.Authors.Remove(ids));

    public SearchResult<CategoryInfo>? SearchCategories(AuthenticationInfo authenticationInfo, SearchRequest request) =>
        Search(authenticationInfo, store.Categories, request);

    public bool? UpdateCategory(AuthenticationInfo authenticationInfo, CategoryInfo category) =>
        Change(authenticationInfo, () => store.Categories.Replace(category));

    public bool? CreateCategory(AuthenticationInfo authenticationInfo, CategoryInfo category) =>
        Change(authenticationInfo, () => store.Categories.Add(category) is not null);

    public bool? DeleteCategory(AuthenticationInfo authenticationInfo, IEnumerable<int> ids) =>
        Change(authenticationInfo, () => store.Categories.Remove(ids));

    public SearchResult<BookObjectInfo>? SearchBookObjects(AuthenticationInfo authenticationInfo, SearchRequest request) =>
        Search(authenticationInfo, store.BookObjects, request);

    public bool? UpdateBookObject(AuthenticationInfo authenticationInfo, BookObjectInfo bookObject) =>
        Change(authenticationInfo, () => store.BookObjects.Replace(bookObject));

    public bool? CreateBookObject(AuthenticationInfo authenticationInfo, BookObjectInfo bookObject) =>
        Change(authenticationInfo, () => store.BookObjects.Add(bookObject) is not null);

    public bool? DeleteBookObject(AuthenticationInfo authenticationInfo, IEnumerable<int> ids) =>
        Change(authenticationInfo, () => store.BookObjects.Remove(ids));

    public SearchResult<PurchaseInfo>? SearchPurchases(AuthenticationInfo authenticationInfo, SearchRequest request) =>
        Search(authenticationInfo, store.Purchases, request);

    public bool? DeletePurchase(AuthenticationInfo authenticationInfo, IEnumerable<int> ids) =>
        Change(authenticationInfo, () => store.Purchases.Remove(ids));

    public bool? CreatePurchase(AuthenticationInfo authenticationInfo, PurchaseInfo purchase) =>
        Change(authenticationInfo, () => store.Purchases.Add(purchase) is not null);

    public bool? UpdatePurchase(AuthenticationInfo authenticationInfo, PurchaseInfo purchase) =>
        Change(authenticationInfo, () => store.Purchases.Replace(purchase));

    public SearchResult<BorrowInfo>? SearchBorrow(AuthenticationInfo authenticationInfo, SearchRequest request) =>
        Search(authenticationInfo, store.Borrows, request);

    public bool? UpdateBorrow(AuthenticationInfo authenticationInfo, BorrowInfo borrowInfo) =>
        Change(authenticationInfo, () => store.Borrows.Replace(borrowInfo));

    public bool? RemoveBorrow(AuthenticationInfo authenticationInfo, IEnumerable<int> ids) =>
        Change(authenticationInfo, () => store.Borrows.Remove(ids));

    public bool? CreateBorrow(AuthenticationInfo authenticationInfo, BorrowInfo borrowInfo) =>
        Change(authenticationInfo, () => store.Borrows.Add(borrowInfo) is not null);

    /// <summary>
    /// What later calls send: the admin's Id, name and stored password hash.
    /// </summary>
    private static AuthenticationInfo Credentials(AdminInfo admin) => new()
    {
        UserId = admin.Id,
        Name = admin.Profile?.Name ?? admin.UserName,
        HashedPassword = admin.Secret.HashedPassword
    };

    private T? Run<T>(AuthenticationInfo authenticationInfo, Func<AdminInfo, T> call)
    {
        lock (store)
        {
            var caller = store.Authenticate(authenticationInfo);
            return caller is null ? default : call(caller);
        }
    }

    private SearchResult<T>? Search<T>(AuthenticationInfo authenticationInfo, Table<T> table, SearchRequest request)
        where T : class => Run(authenticationInfo, _ => table.Search(request));

    /// <summary>
    /// Runs a create, update or delete and then links the records anew.
    /// </summary>
    private bool? Change(AuthenticationInfo authenticationInfo, Func<bool> change) =>
        Run<bool?>(authenticationInfo, _ =>
        {
            var done = change();
            store.Relink();
            return done;
        });

    private bool Bind<T>(T? owner, int profileId, Action<T, UserProfileInfo> bind) where T : class
    {
        var profile = store.Profiles.Find(profileId);
        if (owner is null || profile is null) return false;
        bind(owner, profile);
        return true;
    }
}
