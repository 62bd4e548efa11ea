using System;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Text.Json.Serialization;
using SolraZo.Shared.Models;

namespace SolraZo.Shared;

/// <summary>
/// One loan of a physical copy; it counts as returned once ActualReturnTime is set.
/// </summary>
public class BorrowInfo
{
    public int Id { get; set; }

    /// <summary>
    /// 用户外键
    /// </summary>
    [JsonIgnore]
    public virtual UserInfo User { get; set; }

    private string _userName;
    /// <summary>
    /// 用户名
    /// </summary>
    /// <remarks>
    ///     实际被省略了该属性，但为了方便操作，便增添了一个补偿属性，满足条件的才是真正起作用的属性
    /// </remarks>
    [NotMapped]
    public string UserName
    {
        // When User is loaded, the name comes from its profile and is cached, or is null if
        // Profile is null. Otherwise the directly set value is returned, e.g. from JSON where User
        // is skipped.
        get => User is null ? _userName : _userName = User.Profile?.Name;
        set => _userName = value;
    }

    /// <summary>
    /// 用户外键
    /// </summary>
    [ForeignKey("User")]
    public int UserId { get; set; }

    private int _borrowCard;
    /// <summary>
    /// 借书证号
    /// </summary>
    /// <remarks>
    ///     实际被省略了该属性，但为了方便操作，便增添了一个补偿属性，满足条件的才是真正起作用的属性
    /// </remarks>
    [NotMapped]
    public int BorrowCard
    {
        // Same rule as UserName: taken from User when loaded, else the stored value.
        get => User is null ? _borrowCard : _borrowCard = User.BorrowCard;
        set => _borrowCard = value;
    }

    /// <summary>
    /// 图书外键
    /// </summary>
    public virtual BookObjectInfo Book { get; set; }

    /// <summary>
    /// 借阅时间
    /// </summary>
    public DateTime StartTime { get; set; }

    /// <summary>
    /// 约定归还时间
    /// </summary>
    [DataType(DataType.Date)]
    public DateTime EndTime { get; set; }

    /// <summary>
    /// 实际归还时间
    /// </summary>
    public DateTime? ActualReturnTime { get; set; }

    /// <summary>
    /// 是否已经归还<br/>
    /// 由`ActualReturnTime`属性决定
    /// </summary>
    public bool Returned => ActualReturnTime != null;

    /// <summary>
    /// 罚款金额
    /// </summary>
    [Column(TypeName = "decimal(18, 2)")]
    public decimal Fine { get; set; }
}
