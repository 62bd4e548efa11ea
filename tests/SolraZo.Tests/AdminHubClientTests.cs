/*
 * Runs the admin hub's calls end to end through the client, used only through the IAdminHub
 * interface, against a hub server started for each test. InitializeAsync starts the server, makes
 * the client and signs in, and later calls pass the credentials it got, which belong to the admin
 * the server seeds with Id 1. Most tests read results back through Search calls rather than
 * trusting the objects they sent, so each assertion checks what the server stored and linked. One
 * test changes the static GroupInfo.DefaultState and sets it back in a finally block, because that
 * value is shared by the whole process.
 */
using SolraZo.Shared;
using SolraZo.Shared.HubSchemas;
using SolraZo.Shared.Models;
using Xunit;

namespace SolraZo.Tests;

/// <summary>
/// AdminHubClient held as IAdminHub, talking to the hub stand-in.
/// </summary>
public class AdminHubClientTests : IAsyncLifetime
{
    private HubTestServer _server;
    private IAdminHub _hub;
    private AuthenticationInfo _auth;

    /// <summary>
    /// xUnit makes a new instance of this class for each test and calls this first, so every test
    /// gets its own server, client and sign-in; the client must exist before SignIn, which goes
    /// through it.
    /// </summary>
    public async Task InitializeAsync()
    {
        _server = await HubTestServer.StartAsync();
        _hub = _server.Client();
        _auth = await HubTestServer.SignIn(_hub);
    }

    public async Task DisposeAsync() => await _server.DisposeAsync();

    /// <summary>
    /// With only a keyword set, Index and Count stay null, which the server's search turns into
    /// skip 0 and take int.MaxValue; every match comes back, ordered by ascending Id, and a null
    /// keyword matches every record.
    /// </summary>
    private static SearchRequest All(string keyword = null) => new() { Keyword = keyword };

    [Fact]
    public async Task SignInCalls()
    {
        // UserId 1 is the admin the server's store seeds, named admin and placed in group root, so
        // the reads below check that seed.
        Assert.Equal(1, _auth.UserId);
        Assert.NotNull(_auth.HashedPassword);
        Assert.Equal("admin", (await _hub.GetUserInfo(_auth)).UserName);
        Assert.Equal("root", (await _hub.GetGroupInfo(_auth)).Name);
        // Id 1 with a made-up hash is refused by a null answer, not by an exception.
        Assert.Null(await _hub.GetUserInfo(new AuthenticationInfo { UserId = 1, HashedPassword = "guess" }));

        // After the change, the same default sign-in that worked in setup fails, and signing in
        // with the new password gives the hash ChangePassword returned, which the hub then
        // accepts.
        var changed = await _hub.ChangePassword(_auth, "secret");
        Assert.Null(await HubTestServer.SignIn(_hub));
        Assert.Equal(changed.HashedPassword, (await HubTestServer.SignIn(_hub, 1, "secret")).HashedPassword);
        Assert.NotNull(await _hub.GetUserInfo(changed));
    }

    [Fact]
    public async Task PermissionResolution()
    {
        // The selector throws, so this passes only if the hub answers true for the root group
        // without calling it.
        Assert.True(await _hub.GetPermission(_auth, _ => throw new InvalidOperationException("root skips the selector")));

        var group = new GroupInfo { Name = "staff", BookInfo_Cud = GroupPermissionState.Allow, BookInfo_Query = GroupPermissionState.Reject };
        Assert.True(await _hub.CreateGroup(_auth, group));
        // The seeded admin holds Id 1 and ids follow order of creation, so clerk gets Id 2, the Id
        // signed in with below.
        Assert.True(await _hub.CreateAdminUser(_auth, new CreateAdminUserParam("clerk", "pw", "staff")));
        var clerk = await HubTestServer.SignIn(_hub, 2, "pw");

        Assert.True(await _hub.GetPermission(clerk, g => g.BookInfo_Cud));
        Assert.False(await _hub.GetPermission(clerk, g => g.BookInfo_Query));
        // UserInfo_Cud was never set on staff, so it keeps the default state, which gives false
        // here and true once DefaultState is Allow.
        Assert.False(await _hub.GetPermission(clerk, g => g.UserInfo_Cud));
        // DefaultState is static and shared across the process, so the finally block restores it
        // even when an assertion fails.
        GroupInfo.DefaultState = GroupPermissionState.Allow;
        try
        {
            Assert.True(await _hub.GetPermission(clerk, g => g.UserInfo_Cud));
            // Credentials without a hash match no admin, so the answer is false although the flag
            // is Allow.
            Assert.False(await _hub.GetPermission(new AuthenticationInfo { UserId = 2 }, g => g.BookInfo_Cud));
        }
        finally
        {
            GroupInfo.DefaultState = GroupPermissionState.Default;
        }
    }

    [Fact]
    public async Task AdminAccountsAndGroups()
    {
        Assert.True(await _hub.CreateGroup(_auth, new GroupInfo { Name = "staff" }));
        // No group is named missing, so creation fails and no admin is added.
        Assert.False(await _hub.CreateAdminUser(_auth, new CreateAdminUserParam("nobody", "pw", "missing")));
        Assert.True(await _hub.CreateAdminUser(_auth, new CreateAdminUserParam("clerk", "pw", "staff", "李四", UserDepartment: "流通部")));
        // ForceUserProfileName with no new name clears the stored name, while the department, not
        // given, stays; the asserts below check the new group, the null name and the kept
        // department.
        Assert.True(await _hub.UpdateAdminUser(_auth, new UpdateAdminUserParam(2, NewGroupName: "root", ForceUserProfileName: true)));

        var clerk = Assert.Single((await _hub.SearchAdminUsers(_auth, All("clerk"))).Result);
        Assert.Equal("root", clerk.Group.Name);
        Assert.Null(clerk.Profile.Name);
        Assert.Equal("流通部", clerk.Profile.Department.Name);

        Assert.True(await _hub.CreateUserProfile(_auth, "王五", "w@example.com", SexType.Female, UserType.External, "流通部"));
        var profile = Assert.Single((await _hub.SearchUserProfiles(_auth, All("王五"))).Result);
        // Binding points admin 2 at the new profile, so signing in as that admin reports the
        // profile's name.
        Assert.True(await _hub.BindAdminUserProfile(_auth, 2, profile.Id));
        Assert.Equal("王五", (await HubTestServer.SignIn(_hub, 2, "pw")).Name);

        var staff = Assert.Single((await _hub.SearchGroups(_auth, All("staff"))).Result);
        staff.Alias = "职员";
        Assert.True(await _hub.UpdateGroup(_auth, staff));
        Assert.Equal("职员", (await _hub.SearchGroups(_auth, All("staff"))).Result.Single().DisplayName);
        Assert.True(await _hub.DeleteGroup(_auth, new[] { staff.Id }));
        Assert.True(await _hub.DeleteAdminUser(_auth, new[] { 2 }));
        // A second delete of the same Id fails because no such record remains, leaving only the
        // seeded admin.
        Assert.False(await _hub.DeleteAdminUser(_auth, new[] { 2 }));
        Assert.Single((await _hub.SearchAdminUsers(_auth, All())).Result);
    }

    [Fact]
    public async Task ReadersAndProfiles()
    {
        // Borrow card 1001 is an int property, which the keyword search also looks in, so
        // searching 1001 finds this reader.
        Assert.True(await _hub.CreateUser(_auth, new CreateUserParam(1001, "pw", "张三", "z@example.com")));
        var reader = Assert.Single((await _hub.SearchUsers(_auth, All("1001"))).Result);
        Assert.Equal("张三", reader.Profile.Name);

        // ForceUserProfileEmail with no email clears the email; the name, neither given nor
        // forced, stays.
        Assert.True(await _hub.UpdateUser(_auth, new UpdateUserParam(reader.Id, NewBorrowCard: 1002, ForceUserProfileEmail: true, NewSex: SexType.Female)));
        reader = (await _hub.SearchUsers(_auth, All())).Result.Single();
        Assert.Equal((1002, "张三", null, SexType.Female), (reader.BorrowCard, reader.Profile.Name, reader.Profile.Email, reader.Profile.Sex));

        Assert.True(await _hub.CreateUserProfile(_auth, "赵六", null, SexType.Male, UserType.Internal, "读者"));
        var profile = (await _hub.SearchUserProfiles(_auth, All("赵六"))).Result.Single();
        profile.Email = "zhao@example.com";
        Assert.True(await _hub.UpdateUserProfile(_auth, profile));
        Assert.True(await _hub.BindUserProfile(_auth, reader.Id, profile.Id));
        // No profile has Id 99, so this bind fails and the reader keeps the profile bound just
        // before.
        Assert.False(await _hub.BindUserProfile(_auth, reader.Id, 99));
        Assert.Equal("zhao@example.com", (await _hub.SearchUsers(_auth, All())).Result.Single().Profile.Email);

        Assert.True(await _hub.DeleteUserProfile(_auth, new[] { profile.Id }));
        Assert.True(await _hub.DeleteUser(_auth, new[] { reader.Id }));
        Assert.Empty((await _hub.SearchUsers(_auth, All())).Result);
    }

    [Fact]
    public async Task Catalogue()
    {
        Assert.True(await _hub.CreateAuthor(_auth, new AuthorInfo { Name = "鲁迅" }));
        Assert.True(await _hub.CreatePublisher(_auth, new PublisherInfo { Name = "机械工业出版社" }));
        Assert.True(await _hub.CreateCategory(_auth, new CategoryInfo { Name = "文学" }));
        var author = (await _hub.SearchAuthors(_auth, All())).Result.Single();
        var publisher = (await _hub.SearchPublishers(_auth, All())).Result.Single();
        var category = (await _hub.SearchCategories(_auth, All())).Result.Single();
        // The books get ids 1, 2 and 3 in this loop order.
        foreach (var title in new[] { "呐喊", "彷徨", "朝花夕拾" })
            Assert.True(await _hub.CreateBook(_auth, new BookInfo { Title = title, Author = author, Publisher = publisher, Category = category }));

        // Ordered by descending Id the books run 3, 2, 1; Index 1 skips one and Count 1 takes one,
        // giving book 2, 彷徨, while TotalResultCount counts all three before paging.
        var page = await _hub.SearchBooks(_auth, new SearchRequest { Index = 1, Count = 1, OrderDesc = true });
        Assert.Equal(3, page.TotalResultCount);
        var book = Assert.Single(page.Result);
        Assert.Equal(("彷徨", "鲁迅", "机械工业出版社", "文学"), (book.Title, book.Author.Name, book.Publisher.Name, book.Category.Name));
        book.Price = 20m;
        Assert.True(await _hub.UpdateBook(_auth, book));
        Assert.True(await _hub.CreateBookObject(_auth, new BookObjectInfo { Book = book }));
        var copy = (await _hub.SearchBookObjects(_auth, All())).Result.Single();
        // The copy reports the price set on its book after the copy's book was updated, 20.
        Assert.Equal(("彷徨", 20m), (copy.Book.Title, copy.Book.Price));

        Assert.True(await _hub.CreateDepartment(_auth, new DepartmentInfo { Name = "采编部" }));
        var department = (await _hub.SearchDepartments(_auth, All("采编部"))).Result.Single();
        department.Name = "编目部";
        Assert.True(await _hub.UpdateDepartment(_auth, department));
        // No department has Id 42, so the update is refused rather than stored as a new record.
        Assert.False(await _hub.UpdateDepartment(_auth, new DepartmentInfo { Id = 42 }));
        // The keyword matches any part of a name, so 编目 finds the renamed 编目部.
        Assert.Single((await _hub.SearchDepartments(_auth, All("编目"))).Result);

        Assert.True(await _hub.DeleteBookObject(_auth, new[] { copy.Id }));
        Assert.True(await _hub.DeleteBook(_auth, new[] { book.Id }));
        Assert.True(await _hub.DeleteAuthor(_auth, new[] { author.Id }));
        Assert.True(await _hub.DeletePublisher(_auth, new[] { publisher.Id }));
        Assert.True(await _hub.DeleteCategory(_auth, new[] { category.Id }));
        Assert.True(await _hub.DeleteDepartment(_auth, new[] { department.Id }));
        // Only book 2 was deleted, so two of the three remain.
        Assert.Equal(2, (await _hub.SearchBooks(_auth, All())).TotalResultCount);
        // Credentials without a hash fail to authenticate, and the search then gives null instead
        // of a result.
        Assert.Null(await _hub.SearchBooks(new AuthenticationInfo { UserId = 1 }, All()));
    }

    [Fact]
    public async Task PurchasesAndLoans()
    {
        var imported = new DateTime(2023, 10, 1);
        Assert.True(await _hub.CreatePurchase(_auth, new PurchaseInfo { PurchaseRemark = "2023-10.批", ImportTime = imported }));
        var purchase = (await _hub.SearchPurchases(_auth, All())).Result.Single();
        Assert.True(await _hub.CreateBookObject(_auth, new BookObjectInfo { PurchaseId = purchase.Id, PurchasePrice = 12.5m }));
        Assert.True(await _hub.CreateUser(_auth, new CreateUserParam(1001, "pw", "张三")));
        purchase = (await _hub.SearchPurchases(_auth, All())).Result.Single();
        // Read again, the purchase counts the copy that names it through PurchaseId.
        Assert.Equal(1, purchase.BookCount);
        purchase.PurchaseRemark = "2023-11.批";
        Assert.True(await _hub.UpdatePurchase(_auth, purchase));

        var copy = (await _hub.SearchBookObjects(_auth, All())).Result.Single();
        // The copy reports the import time of its purchase.
        Assert.Equal(imported, copy.ImportTime);
        Assert.False(copy.IsBorrowed);
        var reader = (await _hub.SearchUsers(_auth, All())).Result.Single();
        // A loan with no ActualReturnTime marks its copy as borrowed, as the next search checks.
        Assert.True(await _hub.CreateBorrow(_auth, new BorrowInfo { UserId = reader.Id, Book = copy, StartTime = imported }));

        Assert.True((await _hub.SearchBookObjects(_auth, All())).Result.Single().IsBorrowed);
        var loan = (await _hub.SearchBorrow(_auth, All())).Result.Single();
        // The loan carries the reader's borrow card and name, reached through its UserId.
        Assert.Equal((1001, "张三", true), (loan.BorrowCard, loan.UserName, loan.Book.IsBorrowed));

        // A return time, seven days after the start, ends the loan, so the copy then reads as not
        // borrowed.
        loan.ActualReturnTime = imported.AddDays(7);
        Assert.True(await _hub.UpdateBorrow(_auth, loan));
        Assert.False((await _hub.SearchBookObjects(_auth, All())).Result.Single().IsBorrowed);
        Assert.True(await _hub.RemoveBorrow(_auth, new[] { loan.Id }));
        Assert.True(await _hub.DeletePurchase(_auth, new[] { purchase.Id }));
        Assert.Empty((await _hub.SearchBorrow(_auth, All())).Result);
        Assert.Empty((await _hub.SearchPurchases(_auth, All())).Result);
    }
}
