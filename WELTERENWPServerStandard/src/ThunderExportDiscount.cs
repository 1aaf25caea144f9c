/*
 * Turns the discount result set into a list of ExportPosDiscount objects in one pass over its
 * rows. Adjacent rows sharing a UniqueId become one discount, built from the first such row, and
 * each change of DiscountPlanDtlId adds an ExportDiscountDcc to the latest discount. Three locals
 * carry state between rows: the last discount id, the last detail id and the list index of the
 * last discount. Every cell is read by Column position and converted through its string form. An
 * empty table yields null, and any conversion failure is logged, counted in ErrorCount and also
 * yields null.
 */
using System;
using System.Collections.Generic;

namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// Flattens joined discount rows into discounts, each holding its list of department rules.
    /// </summary>
    internal class ThunderExportDiscount : ThunderExportBase
    {
        /// <summary>
        /// Member order must match the column order of the discount result set, since cells are
        /// read by enum position.
        /// </summary>
        private enum Column
        {
            /// <summary>
            /// The first three columns fill the per-register wrapper, Name through UniqueId fill
            /// the discount itself, IsOverridePrice through UsesFixedEnding fill its price
            /// modification, and the last seven fill one department rule.
            /// </summary>
            PosId,
            CanStack,
            RequiresSignature,

            Name,
            IsItemLevel,
            IsEditable,
            CanUseSalePrice,
            MinSaleTotalRequired,
            BuyQty,
            GetQty,
            IsAboveCost,
            DisplayOrder,
            UniqueId,

            IsOverridePrice,
            ChangeDirection,
            FixedChange,
            PercentChange,
            RoudingDirectionId,
            RoundingTarget,
            UsesFixedEnding,

            DiscountPlanDtlId,
            DccId,
            IsPercent,
            Filter,
            Amount,
            PlanCanStack,
            IsActive
        };

        /// <summary>
        /// Filled by GetData. A null or empty table returns before this field is reassigned, so it
        /// keeps the previous call's list. After a caught exception it holds the discounts built
        /// before the failure.
        /// </summary>
        public List<ExportPosDiscount> PosDiscounts;

        public ThunderExportDiscount(ThunderConfigPos config) : base(config) { }

        public override object GetData()
        {
            var parentTable = GetWinPrismData(ThunderExportType.Discount);
            // Null or an empty table both yield null, before any list is built.
            if (parentTable == null || parentTable.Rows.Count == 0) return null;

            PosDiscounts = new List<ExportPosDiscount>();
            int currentDiscountId = 0;
            int currentDiscountDccId = 0;
            // Stays -1 until the first discount is added; the first row whose UniqueId is not 0
            // raises it to 0.
            int currentDiscountIndex = -1;

            try
            {
                // Rows must arrive grouped by UniqueId; a discount split across non-adjacent rows
                // would be added twice.
                for (int i = 0; i < parentTable.Rows.Count; i++)
                {
                    // Starting currentDiscountId at 0 assumes no real discount has id 0; such a
                    // row would find no discount to attach to.
                    int discountId = Convert.ToInt32(parentTable.Rows[i][(int) Column.UniqueId].ToString());

                    // Example: UniqueIds 5, 5, 7 with detail ids 10, 11, 12 give discount 5 at
                    // index 0 with rules 10 and 11, then discount 7 at index 1 with rule 12.
                    if (discountId != currentDiscountId)
                    {
                        // Discount-level fields come only from the first row of each run, so
                        // differing values on later rows with the same UniqueId are ignored. Most
                        // flags are true only for a cell value of 1, but CanUseSalePrice is true
                        // only for 4 and IsAboveCost only for 2; for example, a CanUseSalePrice
                        // cell of 1 yields false.
                        PosDiscounts.Add(new ExportPosDiscount
                            {
                                PosId = Convert.ToInt32(parentTable.Rows[i][(int) Column.PosId].ToString()),
                                CanStack = Convert.ToInt32(parentTable.Rows[i][(int) Column.CanStack].ToString()) == 1,
                                RequiresSignature = Convert.ToInt32(parentTable.Rows[i][(int) Column.RequiresSignature].ToString()) == 1,
                                Discount = new ExportDiscount
                                    {
                                        Name = parentTable.Rows[i][(int) Column.Name].ToString(),
                                        IsItemLevel = Convert.ToInt32(parentTable.Rows[i][(int) Column.IsItemLevel].ToString()) == 1,
                                        IsEditable = Convert.ToInt32(parentTable.Rows[i][(int) Column.IsEditable].ToString()) == 1,
                                        CanUseSalePrice = Convert.ToInt32(parentTable.Rows[i][(int) Column.CanUseSalePrice].ToString()) == 4,
                                        MinSaleTotalRequired = Convert.ToDecimal(parentTable.Rows[i][(int) Column.MinSaleTotalRequired].ToString()),
                                        IsAboveCost = Convert.ToInt32(parentTable.Rows[i][(int) Column.IsAboveCost].ToString()) == 2,
                                        BuyQty = Convert.ToInt32(parentTable.Rows[i][(int) Column.BuyQty].ToString()),
                                        GetQty = Convert.ToInt32(parentTable.Rows[i][(int) Column.GetQty].ToString()),
                                        UniqueId = parentTable.Rows[i][(int) Column.UniqueId].ToString(),
                                        DisplayOrder = Convert.ToInt32(parentTable.Rows[i][(int) Column.DisplayOrder].ToString()),
                                        PriceModification = new ExportPriceModification
                                            {
                                                ChangeDirection = Convert.ToInt32(parentTable.Rows[i][(int) Column.ChangeDirection].ToString()),
                                                FixedChange = Convert.ToDecimal(parentTable.Rows[i][(int) Column.FixedChange].ToString()),
                                                PercentChange = Convert.ToDecimal(parentTable.Rows[i][(int) Column.PercentChange].ToString()),
                                                RoundingDirectionId = Convert.ToInt32(parentTable.Rows[i][(int) Column.RoudingDirectionId].ToString()),
                                                RoundingTarget = Convert.ToDecimal(parentTable.Rows[i][(int) Column.RoundingTarget].ToString()),
                                                UsesFixedEnding = Convert.ToInt32(parentTable.Rows[i][(int) Column.UsesFixedEnding].ToString()) == 1
                                            },
                                        IsOverridePrice = Convert.ToInt32(parentTable.Rows[i][(int) Column.IsOverridePrice].ToString()) == 1
                                    }
                            });

                        // Updated after the add so that later rows with the same id attach rules
                        // to this discount instead of creating another.
                        currentDiscountId = discountId;
                        ++currentDiscountIndex;
                    }

                    // A rule is added only when its DiscountPlanDtlId differs from the previous
                    // row's, so repeated detail ids in a row collapse into one.
                    int discountDccId = Convert.ToInt32(parentTable.Rows[i][(int) Column.DiscountPlanDtlId].ToString());

                    // currentDiscountDccId is not reset when a new discount starts, so a new
                    // discount whose first detail id equals the previous row's gets no rule from
                    // that row.
                    if (discountDccId != currentDiscountDccId)
                    {
                        ExportDiscountDcc dcc = new ExportDiscountDcc();
                        dcc.DccId = Convert.ToInt32(parentTable.Rows[i][(int)Column.DccId].ToString());
                        dcc.IsPercent = Convert.ToInt32(parentTable.Rows[i][(int) Column.IsPercent].ToString()) == 1;
                        dcc.Filter = parentTable.Rows[i][(int) Column.Filter].ToString();
                        dcc.Amount = Convert.ToDecimal(parentTable.Rows[i][(int) Column.Amount].ToString());
                        dcc.CanStack = Convert.ToInt32(parentTable.Rows[i][(int) Column.PlanCanStack].ToString()) == 1;
                        dcc.IsActive = Convert.ToInt32(parentTable.Rows[i][(int) Column.IsActive].ToString()) == 1;
                        // The new rule goes to the most recently added discount, which is why
                        // grouping order is required.
                        PosDiscounts[currentDiscountIndex].Discount.DiscountDccs.Add(dcc);
                        currentDiscountDccId = discountDccId;
                    }
                }

                return PosDiscounts;
            }
            catch (Exception e)
            {
                Config.Log.LogError("ThunderExportDiscount Exception in GetPosUpdateData()");
                Config.Log.LogError(e);
                // A single failing row aborts the whole export: no partial list is returned, only
                // null, with ErrorCount raised by one.
                ++ErrorCount;

                return null;
            }
        }
    }
}
