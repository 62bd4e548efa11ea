/*
 * Declares the asynchronous calls the back office makes to the admin hub. These cover sign-in, the
 * caller's own record and group, permission queries and password change. They also cover search,
 * create, update and delete for admins, groups, user profiles, users, departments, books,
 * publishers, authors, categories, book objects, purchases and borrow records. Credentials come
 * from GetAuthentication, are kept in local storage by AuthorizationService and go back as the
 * first argument of the other calls. Searches return a nullable SearchResult of the record type
 * and changes a nullable bool, so callers have null as a third outcome next to true and false.
 */
using SolraZo.Shared.Models;

namespace SolraZo.Shared.HubSchemas;

/// <summary>
/// Calls of the admin hub. Except GetDefaultPermission, every call takes the credentials that
/// GetAuthentication returned; GetPermission is resolved on the client from the caller's group.
/// </summary>
public interface IAdminHub
{
    /// <summary>
    /// The sign-in page treats a null result as a wrong Id or password and stores any other result
    /// as the credentials for later calls.
    /// </summary>
    Task<AuthenticationInfo> GetAuthentication(AuthenticationInfo authenticationInfo);
    /// <summary>
    /// AuthorizationService.GetLoginState counts stored credentials as valid only while this
    /// returns a non-null record.
    /// </summary>
    Task<AdminInfo?> GetUserInfo(AuthenticationInfo authenticationInfo);
    Task<GroupInfo?> GetGroupInfo(AuthenticationInfo authenticationInfo);
    /// <summary>
    /// The selector picks one GroupPermissionState out of a GroupInfo.
    /// AuthorizationService.CheckPermission passes it on together with whatever
    /// GetAuthenticationInfo read from local storage.
    /// </summary>
    Task<bool> GetPermission(AuthenticationInfo authenticationInfo, Func<GroupInfo, GroupPermissionState> selector);
    /// <summary>
    /// Takes no credentials, so it can be asked before anyone has signed in.
    /// </summary>
    Task<GroupPermissionState> GetDefaultPermission();
    /// <summary>
    /// Returns credentials rather than a bool, so the caller can store them in place of the old
    /// ones with AuthorizationService.SetAuthenticationInfo.
    /// </summary>
    Task<AuthenticationInfo?> ChangePassword(AuthenticationInfo authenticationInfo, string password);
    /// <summary>
    /// Ordering is chosen through the SearchRequest, and OrderPattern offers only Id. Each record
    /// type below has this same search, create, update and delete shape.
    /// </summary>
    Task<SearchResult<AdminInfo>?> SearchAdminUsers(AuthenticationInfo authenticationInfo, SearchRequest request);
    Task<bool?> CreateAdminUser(AuthenticationInfo authenticationInfo, CreateAdminUserParam param);
    Task<bool?> UpdateAdminUser(AuthenticationInfo authenticationInfo, UpdateAdminUserParam param);
    /// <summary>
    /// Several Ids go in one call and a single result comes back for the whole list, so the caller
    /// cannot tell from it which Id failed.
    /// </summary>
    Task<bool?> DeleteAdminUser(AuthenticationInfo authenticationInfo, IEnumerable<int> userIds);
    /// <summary>
    /// The account and the profile are both named by Id.
    /// </summary>
    Task<bool?> BindAdminUserProfile(AuthenticationInfo authenticationInfo, int userId, int profileId);
    Task<SearchResult<GroupInfo>?> SearchGroups(AuthenticationInfo authenticationInfo, SearchRequest request);
    Task<bool?> CreateGroup(AuthenticationInfo authenticationInfo, GroupInfo group);
    Task<bool?> UpdateGroup(AuthenticationInfo authenticationInfo, GroupInfo group);
    Task<bool?> DeleteGroup(AuthenticationInfo authenticationInfo, IEnumerable<int> ids);
    /// <summary>
    /// Unlike CreateUser, the profile's fields go as separate arguments. SignalR passes hub
    /// arguments by position, so their order here must match the hub method's parameter order.
    /// </summary>
    Task<bool?> CreateUserProfile(AuthenticationInfo authenticationInfo, string profileName, string profileEmail, SexType sex, UserType userType, string department);
    Task<SearchResult<UserProfileInfo>?> SearchUserProfiles(AuthenticationInfo authenticationInfo, SearchRequest request);
    Task<bool?> UpdateUserProfile(AuthenticationInfo authenticationInfo, UserProfileInfo profile);
    Task<bool?> DeleteUserProfile(AuthenticationInfo authenticationInfo, IEnumerable<int> profileIds);
    Task<SearchResult<UserInfo>?> SearchUsers(AuthenticationInfo authenticationInfo, SearchRequest request);
    Task<bool?> CreateUser(AuthenticationInfo authenticationInfo, CreateUserParam param);
    /// <summary>
    /// UpdateUserParam requires only UserId, and its other members default to null or false, so a
    /// call can name just the members it sets.
    /// </summary>
    Task<bool?> UpdateUser(AuthenticationInfo authenticationInfo, UpdateUserParam param);
    Task<bool?> DeleteUser(AuthenticationInfo authenticationInfo, IEnumerable<int> userIds);
    Task<bool?> BindUserProfile(AuthenticationInfo authenticationInfo, int userId, int profileId);
    Task<SearchResult<DepartmentInfo>?> SearchDepartments(AuthenticationInfo authenticationInfo, SearchRequest request);
    Task<bool?> UpdateDepartment(AuthenticationInfo authenticationInfo, DepartmentInfo department);
    Task<bool?> CreateDepartment(AuthenticationInfo authenticationInfo, DepartmentInfo department);
    Task<bool?> DeleteDepartment(AuthenticationInfo authenticationInfo, IEnumerable<int> ids);
    Task<SearchResult<BookInfo>?> SearchBooks(AuthenticationInfo authenticationInfo, SearchRequest request);
    Task<bool?> UpdateBook(AuthenticationInfo authenticationInfo, BookInfo book);
    Task<bool?> CreateBook(AuthenticationInfo authenticationInfo, BookInfo book);
    Task<bool?> DeleteBook(AuthenticationInfo authenticationInfo, IEnumerable<int> ids);
    Task<SearchResult<PublisherInfo>?> SearchPublishers(AuthenticationInfo authenticationInfo, SearchRequest request);
    Task<bool?> UpdatePublisher(AuthenticationInfo authenticationInfo, PublisherInfo publisher);
    Task<bool?> CreatePublisher(AuthenticationInfo authenticationInfo, PublisherInfo publisher);
    Task<bool?> DeletePublisher(AuthenticationInfo authenticationInfo, IEnumerable<int> ids);
    Task<SearchResult<AuthorInfo>?> SearchAuthors(AuthenticationInfo authenticationInfo, SearchRequest request);
    Task<bool?> UpdateAuthor(AuthenticationInfo authenticationInfo, AuthorInfo author);
    Task<bool?> CreateAuthor(AuthenticationInfo authenticationInfo, AuthorInfo author);
    Task<bool?> DeleteAuthor(AuthenticationInfo authenticationInfo, IEnumerable<int> ids);
    Task<SearchResult<CategoryInfo>?> SearchCategories(AuthenticationInfo authenticationInfo, SearchRequest request);
    Task<bool?> UpdateCategory(AuthenticationInfo authenticationInfo, CategoryInfo category);
    Task<bool?> CreateCategory(AuthenticationInfo authenticationInfo, CategoryInfo category);
    Task<bool?> DeleteCategory(AuthenticationInfo authenticationInfo, IEnumerable<int> ids);
    Task<SearchResult<BookObjectInfo>?> SearchBookObjects(AuthenticationInfo authenticationInfo, SearchRequest request);
    Task<bool?> UpdateBookObject(AuthenticationInfo authenticationInfo, BookObjectInfo bookObject);
    Task<bool?> CreateBookObject(AuthenticationInfo authenticationInfo, BookObjectInfo bookObject);
    Task<bool?> DeleteBookObject(AuthenticationInfo authenticationInfo, IEnumerable<int> ids);
    Task<SearchResult<PurchaseInfo>?> SearchPurchases(AuthenticationInfo authenticationInfo, SearchRequest request);
    Task<bool?> DeletePurchase(AuthenticationInfo authenticationInfo, IEnumerable<int> ids);
    Task<bool?> CreatePurchase(AuthenticationInfo authenticationInfo, PurchaseInfo purchase);
    Task<bool?> UpdatePurchase(AuthenticationInfo authenticationInfo, PurchaseInfo purchase);
    Task<SearchResult<BorrowInfo>?> SearchBorrow(AuthenticationInfo authenticationInfo, SearchRequest request);
    Task<bool?> UpdateBorrow(AuthenticationInfo authenticationInfo, BorrowInfo borrowInfo);
    /// <summary>
    /// Takes a list of Ids, like the Delete calls of the other record types.
    /// </summary>
    Task<bool?> RemoveBorrow(AuthenticationInfo authenticationInfo, IEnumerable<int> ids);
    Task<bool?> CreateBorrow(AuthenticationInfo authenticationInfo, BorrowInfo borrowInfo);
}
