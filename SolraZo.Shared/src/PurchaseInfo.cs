/*
 * Purchase batch grouping the copies bought together, with their import time and total price.
 * PurchasePriceSum is stored, not computed on read, so it changes only when CalcPurchasePriceSum
 * runs over the loaded Books.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations.Schema;
using System.Linq;
using System.Text.Json.Serialization;

namespace SolraZo.Shared;

public class PurchaseInfo
{
    /// <summary>
    /// 采购Id
    /// </summary>
    public int Id { get; set; }

    /// <summary>
    /// 采购批次备注<br/>
    /// 例如：2023-10.批
    /// </summary>
    public string PurchaseRemark { get; set; }

    /// <summary>
    /// 书目数量
    /// </summary>
    private int _bookCount;
    /// <summary>
    /// With copies loaded, the count is Books.Count and the setter throws; with none, as after JSON
    /// drops Books, the set value is returned.
    /// </summary>
    [NotMapped]
    public int BookCount
    {
        get
        {
            if (Books != null && Books.Count > 0)
                _bookCount = Books.Count;
            
            return _bookCount;
        }
        set
        {
            if (Books != null && Books.Count > 0)
                throw new InvalidOperationException();
            _bookCount = value;
        }
    }

    /// <summary>
    /// 入库时间
    /// </summary>
    public DateTime ImportTime { get; set; }

    /// <summary>
    /// 采购批次
    /// </summary>
    [JsonIgnore]
    public virtual ICollection<BookObjectInfo> Books { get; set; } = new List<BookObjectInfo>();

    /// <summary>
    /// 采购总价
    /// </summary>
    [Column(TypeName = "decimal(18, 2)")]
    public decimal PurchasePriceSum { get; set; }

    /// <summary>
    /// 计算采购总价
    /// </summary>
    public void CalcPurchasePriceSum()
    {
        // Sums each copy's purchase price; with no copies loaded the total becomes 0.
        PurchasePriceSum = Books.Select(b => b.PurchasePrice).Sum();
    }
}
