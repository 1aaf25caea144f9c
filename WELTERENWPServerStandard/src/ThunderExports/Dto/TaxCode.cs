/*
 * Describes one tax rate within a tax group, with its state, rounding type and an optional start
 * and end date; for bracket taxes it can point to a tax table.
 */
using System;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class TaxCode
    {
        public string TaxGroupUniqueId { get; set; }
        public string Name { get; set; }
        public decimal Rate { get; set; }
        public string StateAbbr { get; set; }
        
        public int RoundType { get; set; }
        public DateTime? StartDate { get; set; }
        public DateTime? EndDate { get; set; }
        /// <summary>
        /// Held both as an object and as TaxTableUniqueId, and nothing here keeps the two in
        /// agreement.
        /// </summary>
        public TaxTable TaxTable { get; set; }

        public string UniqueId { get; set; }
        public bool IsBracketSystemTax { get; set; }
        public string TaxTableUniqueId { get; set; }
    }
}
