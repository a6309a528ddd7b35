using System.Collections.Generic;

namespace PelteDex.RenraBex.RenraBex.Core.Models
{
    /// <summary>
    /// 篩選統計資訊
    /// </summary>
    public class FilterStatistics
    {
        /// <summary>
        /// 總產品數
        /// </summary>
        public int TotalProducts { get; set; }

        /// <summary>
        /// 篩選後產品數
        /// </summary>
        public int FilteredProducts { get; set; }

        /// <summary>
        /// 應用的篩選器數量
        /// </summary>
        public int FiltersApplied { get; set; }

        /// <summary>
        /// 各類型篩選統計
        /// </summary>
        public Dictionary<string, int> FilterCounts { get; set; } = new();

        /// <summary>
        /// 篩選效率 (篩選後產品數/總產品數) * 100
        /// </summary>
        public double FilterEfficiency => TotalProducts > 0 ? (double)FilteredProducts / TotalProducts * 100 : 0;

        /// <summary>
        /// 是否有活動的篩選器
        /// </summary>
        public bool HasActiveFilters => FiltersApplied > 0;

        /// <summary>
        /// 獲取統計摘要文字
        /// </summary>
        public string GetSummary()
        {
            // Worked example: 25 of 200 products gives "顯示 25 / 200 產品 (效率: 12.5%) - 3 個篩選器". The
            // F1 format rounds efficiency to one decimal, and an empty catalogue shows 0.0%
            // because FilterEfficiency returns 0 when TotalProducts is zero rather than dividing.
            return $"顯示 {FilteredProducts} / {TotalProducts} 產品 (效率: {FilterEfficiency:F1}%) - {FiltersApplied} 個篩選器";
        }
    }
}
