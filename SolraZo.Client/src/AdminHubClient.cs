/*
 * Exposes the administrative operations of IAdminHub to client code by forwarding each call over
 * the SignalR connection held by HubClientBase. Every method first awaits the base class's
 * EnsureConnected and then calls Connection.InvokeAsync. The remote method name comes from nameof
 * on the interface member, and the arguments are passed unchanged. Because the name comes from the
 * interface, renaming an IAdminHub member changes which server method is called, so the server hub
 * must expose matching names and parameter orders. GetPermission is the one method that decides
 * anything locally: it combines GetGroupInfo and GetDefaultPermission into an allow-or-deny
 * answer.
 */
using SolraZo.Shared;
using SolraZo.Shared.HubSchemas;
using SolraZo.Shared.Models;
using Microsoft.AspNetCore.SignalR.Client;

namespace SolraZo.Client;

/// <summary>
/// All IAdminHub members are implemented explicitly, so they can be called only through an
/// IAdminHub-typed reference and not through an AdminHubClient variable; GetPermission relies on
/// this by casting this to the interface.
/// </summary>
public class AdminHubClient : HubClientBase, IAdminHub
{
    /// <summary>
    /// Passes the hub address to the base class, which owns the connection that every method below
    /// uses.
    /// </summary>
    public AdminHubClient(Uri uri) : base(uri)
    {
    }
    
    /// <summary>
    /// String form of the address, handed unchanged to the base constructor.
    /// </summary>
    public AdminHubClient(string url) : base(url)
    {
    }
    
    /// <summary>
    /// Accepts an already built HubConnection, so the caller can configure the connection before
    /// handing it to the base class.
    /// </summary>
    public AdminHubClient(HubConnection connection) : base(connection)
    {
    }

    /// <summary>
    /// Sends the supplied credentials to the server's GetAuthentication method and returns its
    /// reply; unlike most methods here, the declared result type is not nullable.
    /// </summary>
    async Task<AuthenticationInfo> IAdminHub.GetAuthentication(AuthenticationInfo authenticationInfo)
    {
        // Awaited first in every method, so the invoke below runs only after the base class's
        // connection step has completed.
        await EnsureConnected();
        return await Connection.InvokeAsync<AuthenticationInfo>(nameof(IAdminHub.GetAuthentication),
            authenticationInfo);
    }

    /// <summary>
    /// A null reply from the server is returned as null; the client does no further checking of the
    /// AdminInfo.
    /// </summary>
    async Task<AdminInfo?> IAdminHub.GetUserInfo(AuthenticationInfo authenticationInfo)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<AdminInfo?>(nameof(IAdminHub.GetUserInfo), authenticationInfo);
    }

    /// <summary>
    /// Fetches the group of the authenticated admin; GetPermission below bases its decision on this
    /// reply.
    /// </summary>
    async Task<GroupInfo?> IAdminHub.GetGroupInfo(AuthenticationInfo authenticationInfo)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<GroupInfo?>(nameof(IAdminHub.GetGroupInfo), authenticationInfo);
    }

    /// <summary>
    /// Decides one permission from the caller's group. A null group gives false. A group named
    /// exactly "root" gives true without consulting selector. Otherwise selector picks a
    /// GroupPermissionState from the group, and Default is replaced by the server-wide default.
    /// Example: if selector returns Default and the server default is Allow, the result is true; if
    /// the server default were Reject, or Default again, the result is false.
    /// </summary>
    async Task<bool> IAdminHub.GetPermission(AuthenticationInfo authenticationInfo,
        Func<GroupInfo, GroupPermissionState> selector)
    {
        await EnsureConnected();
        // The cast is needed because GetGroupInfo is an explicit interface implementation and
        // cannot be called on this directly. It runs its own EnsureConnected and hub call, so this
        // method makes one or two round trips in total.
        var groupInfo = await ((IAdminHub)this).GetGroupInfo(authenticationInfo);
        if (groupInfo == null)
        {
            return false;
        }

        // String equality here is exact and case-sensitive, so a group named "Root" falls through
        // to the selector.
        if (groupInfo.Name == "root")
        {
            return true;
        }

        var state = selector(groupInfo);
        if (state == GroupPermissionState.Default)
        {
            // The second round trip happens only for Default; an explicit Allow or Reject on the
            // group skips it.
            state = await ((IAdminHub)this).GetDefaultPermission();
        }

        // The discard arm turns any unlisted value into false, including a Default that the server
        // returned as its own default.
        return state switch
        {
            GroupPermissionState.Allow => true,
            GroupPermissionState.Reject => false,
            _ => false
        };
    }

    /// <summary>
    /// Takes no credentials, so the server default is requested without the caller's
    /// AuthenticationInfo.
    /// </summary>
    async Task<GroupPermissionState> IAdminHub.GetDefaultPermission()
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<GroupPermissionState>(
            nameof(IAdminHub.GetDefaultPermission));
    }

    /// <summary>
    /// Sends the current credentials and the new password as two positional arguments and returns
    /// the nullable AuthenticationInfo reply as is.
    /// </summary>
    async Task<AuthenticationInfo?> IAdminHub.ChangePassword(AuthenticationInfo authenticationInfo, string password)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<AuthenticationInfo?>(nameof(IAdminHub.ChangePassword),
            authenticationInfo, password);
    }

    /// <summary>
    /// Every search method here has the same shape: credentials plus a SearchRequest, returning a
    /// SearchResult of the matching model or null. No paging or filtering is done on the client.
    /// </summary>
    async Task<SearchResult<AdminInfo>?> IAdminHub.SearchAdminUsers(AuthenticationInfo authenticationInfo,
        SearchRequest request)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<SearchResult<AdminInfo>?>(
            nameof(IAdminHub.SearchAdminUsers),
            authenticationInfo, request);
    }

    /// <summary>
    /// The create, update, delete and bind methods return bool? and relay the server's value,
    /// including null, without translating it.
    /// </summary>
    async Task<bool?> IAdminHub.CreateAdminUser(AuthenticationInfo authenticationInfo, CreateAdminUserParam param)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.CreateAdminUser), authenticationInfo,
            param);
    }

    async Task<bool?> IAdminHub.UpdateAdminUser(AuthenticationInfo authenticationInfo, UpdateAdminUserParam param)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.UpdateAdminUser),
            authenticationInfo,
            param);
    }

    /// <summary>
    /// The id sequence goes to the server as one argument, so a whole batch travels in a single
    /// invocation.
    /// </summary>
    async Task<bool?> IAdminHub.DeleteAdminUser(AuthenticationInfo authenticationInfo, IEnumerable<int> userIds)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.DeleteAdminUser), authenticationInfo,
            userIds);
    }

    /// <summary>
    /// userId and profileId are positional and both int, so swapping them would still compile but
    /// would send the values in the wrong order.
    /// </summary>
    async Task<bool?> IAdminHub.BindAdminUserProfile(AuthenticationInfo authenticationInfo, int userId, int profileId)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.BindAdminUserProfile), authenticationInfo,
            userId, profileId);
    }

    async Task<SearchResult<GroupInfo>?> IAdminHub.SearchGroups(AuthenticationInfo authenticationInfo,
        SearchRequest request)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<SearchResult<GroupInfo>?>(
            nameof(IAdminHub.SearchGroups),
            authenticationInfo, request);
    }

    async Task<bool?> IAdminHub.CreateGroup(AuthenticationInfo authenticationInfo, GroupInfo group)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.CreateGroup), authenticationInfo, group);
    }

    async Task<bool?> IAdminHub.UpdateGroup(AuthenticationInfo authenticationInfo, GroupInfo group)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.UpdateGroup), authenticationInfo, group);
    }

    async Task<bool?> IAdminHub.DeleteGroup(AuthenticationInfo authenticationInfo, IEnumerable<int> ids)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.DeleteGroup), authenticationInfo,
            ids);
    }

    /// <summary>
    /// After the credentials come five positional arguments, which must match the order of the
    /// server method's parameters; sex and userType are sent as enum values.
    /// </summary>
    async Task<bool?> IAdminHub.CreateUserProfile(AuthenticationInfo authenticationInfo, string profileName,
        string profileEmail, SexType sex, UserType userType, string department)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.CreateUserProfile),
            authenticationInfo, profileName, profileEmail, sex, userType, department);
    }

    /// <summary>
    /// Same search shape as the other search methods, returning UserProfileInfo results.
    /// </summary>
    async Task<SearchResult<UserProfileInfo>?> IAdminHub.SearchUserProfiles(AuthenticationInfo authenticationInfo,
        SearchRequest request)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<SearchResult<UserProfileInfo>?>(
            nameof(IAdminHub.SearchUserProfiles),
            authenticationInfo, request);
    }

    async Task<bool?> IAdminHub.UpdateUserProfile(AuthenticationInfo authenticationInfo, UserProfileInfo profile)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.UpdateUserProfile),
            authenticationInfo, profile);
    }

    async Task<bool?> IAdminHub.DeleteUserProfile(AuthenticationInfo authenticationInfo,
        IEnumerable<int> profileIds)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.DeleteUserProfile), authenticationInfo,
            profileIds);
    }

    async Task<SearchResult<UserInfo>?> IAdminHub.SearchUsers(AuthenticationInfo authenticationInfo,
        SearchRequest request)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<SearchResult<UserInfo>?>(
            nameof(IAdminHub.SearchUsers),
            authenticationInfo, request);
    }

    /// <summary>
    /// Takes a single parameter object, unlike CreateUserProfile, which sends each field as its own
    /// argument.
    /// </summary>
    async Task<bool?> IAdminHub.CreateUser(AuthenticationInfo authenticationInfo, CreateUserParam param)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.CreateUser), authenticationInfo,
            param);
    }

    async Task<bool?> IAdminHub.UpdateUser(AuthenticationInfo authenticationInfo, UpdateUserParam param)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool>(nameof(IAdminHub.UpdateUser), authenticationInfo,
            param);
    }

    async Task<bool?> IAdminHub.DeleteUser(AuthenticationInfo authenticationInfo, IEnumerable<int> userIds)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.DeleteUser), authenticationInfo, userIds);
    }

    /// <summary>
    /// Counterpart of BindAdminUserProfile for ordinary users, with the same argument order:
    /// userId, then profileId.
    /// </summary>
    async Task<bool?> IAdminHub.BindUserProfile(AuthenticationInfo authenticationInfo, int userId, int profileId)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.BindUserProfile), authenticationInfo,
            userId, profileId);
    }

    /// <summary>
    /// Departments, books, publishers, authors, categories and book objects each have a search,
    /// update, create and delete method, and update and create send the whole model object.
    /// </summary>
    async Task<SearchResult<DepartmentInfo>?> IAdminHub.SearchDepartments(AuthenticationInfo authenticationInfo,
        SearchRequest request)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<SearchResult<DepartmentInfo>?>(
            nameof(IAdminHub.SearchDepartments), authenticationInfo, request);
    }

    async Task<bool?> IAdminHub.UpdateDepartment(AuthenticationInfo authenticationInfo, DepartmentInfo department)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.UpdateDepartment),
            authenticationInfo, department);
    }

    async Task<bool?> IAdminHub.CreateDepartment(AuthenticationInfo authenticationInfo, DepartmentInfo department)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.CreateDepartment),
            authenticationInfo, department);
    }

    async Task<bool?> IAdminHub.DeleteDepartment(AuthenticationInfo authenticationInfo, IEnumerable<int> ids)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.DeleteDepartment),
            authenticationInfo, ids);
    }

    /// <summary>
    /// Books are searched and changed through their own hub methods, separate from the BookObject
    /// methods further below.
    /// </summary>
    async Task<SearchResult<BookInfo>?> IAdminHub.SearchBooks(AuthenticationInfo authenticationInfo,
        SearchRequest request)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<SearchResult<BookInfo>?>(
            nameof(IAdminHub.SearchBooks),
            authenticationInfo, request);
    }

    async Task<bool?> IAdminHub.UpdateBook(AuthenticationInfo authenticationInfo, BookInfo book)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.UpdateBook), authenticationInfo,
            book);
    }

    async Task<bool?> IAdminHub.CreateBook(AuthenticationInfo authenticationInfo, BookInfo book)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.CreateBook), authenticationInfo,
            book);
    }

    async Task<bool?> IAdminHub.DeleteBook(AuthenticationInfo authenticationInfo, IEnumerable<int> ids)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.DeleteBook),
            authenticationInfo, ids);
    }

    /// <summary>
    /// Publisher methods follow the same four-call pattern; only the model type and hub names
    /// differ.
    /// </summary>
    async Task<SearchResult<PublisherInfo>?> IAdminHub.SearchPublishers(AuthenticationInfo authenticationInfo,
        SearchRequest request)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<SearchResult<PublisherInfo>?>(
            nameof(IAdminHub.SearchPublishers),
            authenticationInfo, request);
    }

    async Task<bool?> IAdminHub.UpdatePublisher(AuthenticationInfo authenticationInfo, PublisherInfo publisher)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.UpdatePublisher), authenticationInfo,
            publisher);
    }

    async Task<bool?> IAdminHub.CreatePublisher(AuthenticationInfo authenticationInfo, PublisherInfo publisher)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.CreatePublisher), authenticationInfo,
            publisher);
    }

    async Task<bool?> IAdminHub.DeletePublisher(AuthenticationInfo authenticationInfo, IEnumerable<int> ids)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.DeletePublisher),
            authenticationInfo, ids);
    }

    /// <summary>
    /// Author methods follow the same pattern with AuthorInfo.
    /// </summary>
    async Task<SearchResult<AuthorInfo>?> IAdminHub.SearchAuthors(AuthenticationInfo authenticationInfo,
        SearchRequest request)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<SearchResult<AuthorInfo>?>(
            nameof(IAdminHub.SearchAuthors),
            authenticationInfo, request);
    }

    async Task<bool?> IAdminHub.UpdateAuthor(AuthenticationInfo authenticationInfo, AuthorInfo author)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.UpdateAuthor), authenticationInfo,
            author);
    }

    async Task<bool?> IAdminHub.CreateAuthor(AuthenticationInfo authenticationInfo, AuthorInfo author)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.CreateAuthor), authenticationInfo,
            author);
    }

    async Task<bool?> IAdminHub.DeleteAuthor(AuthenticationInfo authenticationInfo, IEnumerable<int> ids)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.DeleteAuthor),
            authenticationInfo, ids);
    }

    /// <summary>
    /// Category methods follow the same pattern with CategoryInfo.
    /// </summary>
    async Task<SearchResult<CategoryInfo>?> IAdminHub.SearchCategories(AuthenticationInfo authenticationInfo,
        SearchRequest request)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<SearchResult<CategoryInfo>?>(
            nameof(IAdminHub.SearchCategories),
            authenticationInfo, request);
    }

    async Task<bool?> IAdminHub.UpdateCategory(AuthenticationInfo authenticationInfo, CategoryInfo category)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.UpdateCategory), authenticationInfo,
            category);
    }

    async Task<bool?> IAdminHub.CreateCategory(AuthenticationInfo authenticationInfo, CategoryInfo category)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.CreateCategory), authenticationInfo,
            category);
    }

    async Task<bool?> IAdminHub.DeleteCategory(AuthenticationInfo authenticationInfo, IEnumerable<int> ids)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.DeleteCategory),
            authenticationInfo, ids);
    }

    /// <summary>
    /// BookObjectInfo has its own search, update, create and delete methods, independent of the
    /// BookInfo calls above.
    /// </summary>
    async Task<SearchResult<BookObjectInfo>?> IAdminHub.SearchBookObjects(AuthenticationInfo authenticationInfo,
        SearchRequest request)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<SearchResult<BookObjectInfo>?>(
            nameof(IAdminHub.SearchBookObjects),
            authenticationInfo, request);
    }

    async Task<bool?> IAdminHub.UpdateBookObject(AuthenticationInfo authenticationInfo, BookObjectInfo bookObject)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.UpdateBookObject), authenticationInfo,
            bookObject);
    }

    async Task<bool?> IAdminHub.CreateBookObject(AuthenticationInfo authenticationInfo, BookObjectInfo bookObject)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.CreateBookObject), authenticationInfo,
            bookObject);
    }

    async Task<bool?> IAdminHub.DeleteBookObject(AuthenticationInfo authenticationInfo, IEnumerable<int> ids)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.DeleteBookObject),
            authenticationInfo, ids);
    }

    /// <summary>
    /// Purchase methods are listed with delete before create and update; the order has no effect,
    /// because each call is a separate invocation.
    /// </summary>
    async Task<SearchResult<PurchaseInfo>?> IAdminHub.SearchPurchases(AuthenticationInfo authenticationInfo,
        SearchRequest request)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<SearchResult<PurchaseInfo>?>(
            nameof(IAdminHub.SearchPurchases),
            authenticationInfo, request);
    }

    async Task<bool?> IAdminHub.DeletePurchase(AuthenticationInfo authenticationInfo, IEnumerable<int> ids)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.DeletePurchase),
            authenticationInfo, ids);
    }

    async Task<bool?> IAdminHub.CreatePurchase(AuthenticationInfo authenticationInfo, PurchaseInfo purchase)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.CreatePurchase), authenticationInfo, purchase);
    }

    async Task<bool?> IAdminHub.UpdatePurchase(AuthenticationInfo authenticationInfo, PurchaseInfo purchase)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.UpdatePurchase), authenticationInfo, purchase);
    }

    /// <summary>
    /// The hub name is SearchBorrow, in the singular, taken from the interface by nameof, so the
    /// server must use that exact spelling.
    /// </summary>
    async Task<SearchResult<BorrowInfo>?> IAdminHub.SearchBorrow(AuthenticationInfo authenticationInfo,
        SearchRequest request)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<SearchResult<BorrowInfo>?>(
            nameof(IAdminHub.SearchBorrow), authenticationInfo,
            request);
    }

    async Task<bool?> IAdminHub.UpdateBorrow(AuthenticationInfo authenticationInfo, BorrowInfo borrowInfo)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.UpdateBorrow), authenticationInfo,
            borrowInfo);
    }

    /// <summary>
    /// Borrow records are removed through RemoveBorrow rather than a Delete-named method; the name
    /// sent is whatever nameof yields for that member.
    /// </summary>
    async Task<bool?> IAdminHub.RemoveBorrow(AuthenticationInfo authenticationInfo, IEnumerable<int> ids)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.RemoveBorrow), authenticationInfo,
            ids);
    }

    /// <summary>
    /// Like the other create methods, this sends the whole BorrowInfo and returns the bool? reply
    /// unchanged.
    /// </summary>
    async Task<bool?> IAdminHub.CreateBorrow(AuthenticationInfo authenticationInfo, BorrowInfo borrowInfo)
    {
        await EnsureConnected();
        return await Connection.InvokeAsync<bool?>(nameof(IAdminHub.CreateBorrow), authenticationInfo,
            borrowInfo);
    }
}
