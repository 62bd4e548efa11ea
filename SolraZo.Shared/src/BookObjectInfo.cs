/*
 * Represents one physical copy of a catalogued title, tied to its purchase batch and its borrow
 * records. IsBorrowed and ImportTime are not stored. When the history or Purchase is loaded, they
 * are derived from it and their setters throw; otherwise they return the last set value. Because
 * the history and Purchase are left out of JSON, the serialized values are what a deserialized
 * copy reads back.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text.Json.Serialization;

namespace SolraZo.Shared;

public class BookObjectInfo
{
    /// <summary>
    /// 编号（自动生成）
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// 书目
    /// </summary>
    public virtual BookInfo Book { get; set; }

    /// <summary>
    /// 采购价格
    /// </summary>
    [Column(TypeName = "decimal(18, 2)")]
    public decimal PurchasePrice { get; set; }

    /// <summary>
    /// 采购批次
    /// </summary>
    [JsonIgnore]
    public virtual PurchaseInfo Purchase { get; set; }

    /// <summary>
    /// 采购批次外键
    /// </summary>
    [ForeignKey("Purchase")]
    public int PurchaseId { get; set; }

    /// <summary>
    /// Returns the newest borrow by StartTime, or null when there is none or it was returned; an
    /// older open loan behind a newer returned one still gives null.
    /// </summary>
    [JsonIgnore]
    public BorrowInfo CurrentBorrowInfo
    {
        get
        {
            var last = BorrowHistory
                .OrderByDescending(b => b.StartTime)
                .FirstOrDefault();

            if (last is null)
                return null;

            return last.Returned ? null : last;
        }
    }

    private bool _isBorrowed;
    /// <summary>
    /// 是否已经借出
    /// </summary>
    [NotMapped]
    public bool IsBorrowed
    {
        get
        {
            // Refreshes the field only when records exist; an empty history keeps the last
            // assigned value.
            if (BorrowHistory != null && BorrowHistory.Count > 0)
                _isBorrowed = CurrentBorrowInfo != null && !CurrentBorrowInfo.Returned;

            return _isBorrowed;
        }
        set
        {
            // Assigning is allowed only while no history is loaded, so a set value cannot
            // contradict the records.
            if (BorrowHistory != null && BorrowHistory.Count > 0)
                throw new InvalidOperationException("不可修改的属性：IsBorrowed");
            _isBorrowed = value;
        }
    }

    private DateTime _importTime;
    /// <summary>
    /// 入库时间
    /// </summary>
    /// <remarks>
    /// 实际省略了该属性，但为了方便操作，便增添了一个补偿属性，满足条件的才是真正起作用的属性
    /// </remarks>
    [NotMapped]
    public DateTime ImportTime
    {
        get
        {
            if (Purchase != null)
                _importTime = Purchase.ImportTime;
            return _importTime;
        }
        set
        {
            // Setting is allowed only without a purchase batch, whose import time otherwise wins.
            if (Purchase != null)
                throw new InvalidOperationException("不可修改的属性：ImportTime");
            _importTime = value;
        }
    }

    /// <summary>
    /// 死书时间
    /// </summary>
    /// <remarks>
    ///     死书，即不再流通的书
    /// </remarks>
    public DateTime? DeadTime { get; set; }

    /// <summary>
    /// 是否是死书<br/>
    /// 死书，即不再流通的书
    /// </summary>
    public bool IsDead => DeadTime != null;

    /// <summary>
    /// 是否存在<br/>
    /// 不存在则在前端书目中不显示
    /// </summary>
    public bool IsExists { get; set; } = true;

    /// <summary>
    /// 备注
    /// </summary>
    public string Remark { get; set; }

    /// <summary>
    /// 借阅历史
    /// </summary>
    [JsonIgnore]
    public virtual ICollection<BorrowInfo> BorrowHistory { get; set; } = new List<BorrowInfo>();
}
