/*
 * Checks the shared models' derived properties directly, with no hub and no rendering. Borrow
 * state follows the latest loan, import time follows a purchase, and count and sum come from a
 * purchase's copies. A loan's fields follow a loaded user, passwords are hashed and validated, and
 * group permissions are set and copied. Several properties accept a set value until a related
 * object supplies it, then throw InvalidOperationException on set.
 */
using SolraZo.Shared;
using SolraZo.Shared.Models;
using Xunit;

namespace SolraZo.Tests;

/// <summary>
/// The rules of the shared models that the hub and the pages rest on.
/// </summary>
public class SharedModelTests
{
    [Fact]
    public void BookObjectInfo_LatestLoanDecidesBorrowState()
    {
        var copy = new BookObjectInfo { IsBorrowed = true };
        Assert.True(copy.IsBorrowed);

        var older = new BorrowInfo { StartTime = new DateTime(2022, 1, 1) };
        var latest = new BorrowInfo { StartTime = new DateTime(2022, 2, 1) };
        // Adding the later loan first shows that CurrentBorrowInfo picks by StartTime, not by list
        // order.
        copy.BorrowHistory.Add(latest);
        copy.BorrowHistory.Add(older);
        Assert.Same(latest, copy.CurrentBorrowInfo);
        Assert.True(copy.IsBorrowed);
        Assert.Throws<InvalidOperationException>(() => copy.IsBorrowed = false);

        // Returning the latest loan clears the current loan even though the older loan has no
        // return time, so only the newest loan counts.
        latest.ActualReturnTime = new DateTime(2022, 2, 10);
        Assert.Null(copy.CurrentBorrowInfo);
        Assert.False(copy.IsBorrowed);
    }

    [Fact]
    public void BookObjectInfo_ImportTimeComesFromPurchase()
    {
        var copy = new BookObjectInfo { ImportTime = new DateTime(2021, 5, 1) };
        Assert.Equal(new DateTime(2021, 5, 1), copy.ImportTime);

        copy.Purchase = new PurchaseInfo { ImportTime = new DateTime(2022, 3, 4) };
        Assert.Equal(new DateTime(2022, 3, 4), copy.ImportTime);
        Assert.Throws<InvalidOperationException>(() => copy.ImportTime = DateTime.Now);
    }

    [Fact]
    public void PurchaseInfo_CountsAndSumsItsCopies()
    {
        var purchase = new PurchaseInfo { BookCount = 7 };
        Assert.Equal(7, purchase.BookCount);
        purchase.CalcPurchasePriceSum();
        Assert.Equal(0m, purchase.PurchasePriceSum);

        // With no copies, the sum is 0 and BookCount still reports the set 7. Once copies exist,
        // the count comes from Books, here 2, and the sum is 12.50 + 30.00 = 42.50.
        purchase.Books.Add(new BookObjectInfo { PurchasePrice = 12.50m });
        purchase.Books.Add(new BookObjectInfo { PurchasePrice = 30.00m });
        purchase.CalcPurchasePriceSum();
        Assert.Equal(2, purchase.BookCount);
        Assert.Equal(42.50m, purchase.PurchasePriceSum);
        Assert.Throws<InvalidOperationException>(() => purchase.BookCount = 3);
    }

    [Fact]
    public void BorrowInfo_TakesNameAndCardFromLoadedUser()
    {
        var loan = new BorrowInfo { UserName = "set", BorrowCard = 5 };
        Assert.Equal("set", loan.UserName);
        Assert.Equal(5, loan.BorrowCard);

        loan.User = new UserInfo { BorrowCard = 1001, Profile = new UserProfileInfo { Name = "张三" } };
        Assert.Equal("张三", loan.UserName);
        Assert.Equal(1001, loan.BorrowCard);

        // A user with no profile gives a null name rather than the earlier set value.
        loan.User = new UserInfo { BorrowCard = 1002 };
        Assert.Null(loan.UserName);
    }

    [Fact]
    public void SecretInfo_ValidatesOnlyThePasswordSet()
    {
        var secret = new SecretInfo { Password = "admin" };
        Assert.True(secret.Validate("admin"));
        Assert.False(secret.Validate("Admin"));

        var other = new SecretInfo { Password = "admin" };
        // Two hashes of the same password differ, yet each one validates, so comparing
        // HashedPassword strings cannot check a password; Validate must be used.
        Assert.NotEqual(secret.HashedPassword, other.HashedPassword);
        Assert.True(other.Validate("admin"));
    }

    [Fact]
    public void GroupInfo_SetAllAndCopyToCarryEveryPermission()
    {
        // Reflection gathers every writable instance property of type GroupPermissionState, so the
        // test covers each permission without naming any of them.
        var permissions = typeof(GroupInfo).GetProperties()
            .Where(p => p.PropertyType == typeof(GroupPermissionState) && p.CanWrite && !p.GetMethod!.IsStatic)
            .ToList();
        var source = new GroupInfo().SetAll(GroupPermissionState.Reject);
        Assert.All(permissions, p => Assert.Equal(GroupPermissionState.Reject, p.GetValue(source)));

        var target = new GroupInfo().SetAll(GroupPermissionState.Allow);
        source.CopyTo(target);
        Assert.All(permissions, p => Assert.Equal(GroupPermissionState.Reject, p.GetValue(target)));
    }

    [Fact]
    public void SearchResult_QueryableToEnumerableRunsTheQueryOnce()
    {
        var source = new List<int> { 1, 2, 3 };
        var result = new SearchResult<int> { QueryableResult = source.AsQueryable().Where(i => i > 1) };
        // The first call runs the query and sets QueryableResult to null. The second call
        // therefore leaves Result as 2, 3 even after 4 joins the source.
        result.QueryableToEnumerable();
        source.Add(4);
        result.QueryableToEnumerable();
        Assert.Null(result.QueryableResult);
        Assert.Equal(new[] { 2, 3 }, result.Result);
    }
}
