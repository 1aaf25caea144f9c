/*
 * Describes a discount plan and the department/class/category rules it applies to. Discount holds
 * the plan-wide terms, such as the minimum sale total, buy and get quantities, fixed and percent
 * changes and stacking, plus its POS id; each DiscountPlanDcc row carries its own amount, percent
 * flag and stacking rule for one grouping id. The rows name their plan through UniqueId rather
 * than through a reference back to the plan.
 */
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard.ThunderExports.Dto
{
    public class Discount
    {
        /// <summary>
        /// Dccs starts as an empty list, so a plan with no grouping rules has a list with no items
        /// rather than null.
        /// </summary>
        public Discount()
        {
            Dccs = new List<DiscountPlanDcc>();
        }

        public string Name { get; set; }
        public bool IsItemLevel { get; set; }
        public bool IsEditable { get; set; }
        public bool CanUseSalePrice { get; set; }
        public decimal MinSaleTotalRequired { get; set; }
        public int BuyQty { get; set; }
        public int GetQty { get; set; }
        public string UniqueId { get; set; }
        public bool IsAboveCost { get; set; }
        /// <summary>
        /// A plain int, so nothing here limits which direction values are accepted.
        /// </summary>
        public int ChangeDirection { get; set; }
        public decimal FixedChange { get; set; }
        public decimal PercentChange { get; set; }
        public int PosId { get; set; }
        public bool CanStack { get; set; }
        public bool RequiresSignature { get; set; }
        public bool IsDisabled { get; set; }
        public bool IsDelete { get; set; }
        public List<DiscountPlanDcc> Dccs { get; set; }

    }

    public class DiscountPlanDcc
    {
        public string UniqueId { get; set; }
        public int DccId { get; set; }

        /// <summary>
        /// The members have distinct, non-sequential values, so any stored number must match them
        /// exactly.
        /// </summary>
        public enum DccFilter
        {
            Department = 0xFF0000,
            Class = 0xFFFF00,
            Category = 0xFFFFFF
        }
        /// <summary>
        /// Typed as int rather than DccFilter, so reading it as the enum takes a cast, and the
        /// value may match none of the members.
        /// </summary>
        public int Filter { get; set; }
        public bool IsPercent { get; set; }
        public decimal Amount { get; set; }
        public bool CanStack { get; set; }
        public bool IsActive { get; set; }
    }
}
