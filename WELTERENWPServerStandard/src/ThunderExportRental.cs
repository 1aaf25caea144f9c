/*
 * Turns the rental rows returned by GetWinPrismData into a tree of ExportRental objects. Each
 * rental holds items; each item holds item periods, each with at most one RentalPeriod, and xrefs;
 * each xref holds histories. Rows are read in order, and a new node opens only when its id differs
 * from the last one seen at that level, so the rows for one rental, item, period or xref must sit
 * next to each other. A deleted rental with RentalId 0 takes its id from RhRentalId and gets a
 * one-row chain with one node at each level. Any conversion failure is logged, counted in
 * ErrorCount and makes GetData return null.
 */
using System;
using System.Collections.Generic;
using WELTEREN.IntegrationService.Contract;

namespace WELTEREN.WPServer.Standard
{
    public class ThunderExportRental : ThunderExportBase
    {
        /// <summary>
        /// Each member's ordinal is used directly as a column index into the row, so the order here
        /// must match the column order of the exported table. For example IsDelete is 4 and
        /// RhRentalId is 47, and inserting a member would shift every later index by one. The blank
        /// lines only group the members visually and change no value.
        /// </summary>
        private enum ColumnRental
            {
                RentalId,
                RentalDescription,
                AgreementUniqueId,
                Template,
                IsDelete,
                RentalHiId,
                Sku,
                IsUsed,
                RentalHipId,
                RipPrice,
                NonReturnCharge,
                RipNonReturnFee,
                IsActive,
                IsWelterenRental,
                WelterenBuybackPrice,
                MaxQty,
                RentalDId,
                XRef,
                XRefComment,

                RentalHId,
                CustomerNumber,
                PosTenderId,
                RentedDate,
                DueDate,
                RefundExpDate,
                ReturnDate,
                RentalStatus,
                HistPrice,
                NonReturnCost,
                HistNonReturnFee,
                HistComment,
                UniqueId,
                RentalPeriodUniqueId,

                RentalPId,
                PeriodLoationId,
                PeriodDescription,
                PeriodStartDate,
                PeriodEndDate,
                PeriodDueDate,
                PeriodRefundExpDate,
                PeriodWelterenReturnDate,
                PeriodWelterenPeriod,
                PeriodWelterenOpenBatch,
                PeriodUniqueId,
                PeriodIsDelete,

                Number,
                DateExpires,
                RhRentalId,
                XrefIsDelete,
                RIIsDelete,
                IsNMRPRental,
            }

        /// <summary>
        /// Holds the result of the latest GetData call and gets a new list on each call that finds
        /// rows. If a row throws partway through, it keeps the rentals built so far while GetData
        /// itself returns null.
        /// </summary>
        public List<ExportRental> Rentals;

        public ThunderExportRental(ThunderConfigPos config) : base(config){}

        /// <summary>
        /// Returns Rentals, or null when there are no rows or any row fails to convert. Each row
        /// takes one of two paths: the delete path when IsDelete is 1 and RentalId is 0, or the
        /// normal path when RentalId is above 0. A row with RentalId 0 that is not deleted, or with
        /// a negative RentalId, is skipped entirely.
        /// </summary>
        public override object GetData()
        {

            // A null table and an empty table both give null, not an empty list, so callers must
            // treat null as "nothing to export" as well as "failed".
            var dt = GetWinPrismData(ThunderExportType.Rental);
            if (dt == null || dt.Rows.Count == 0)
                return null;

            Rentals = new List<ExportRental>();

            // curr starts at 0, so a first delete row whose RhRentalId is also 0 adds no rental.
            // rentalIndex is -1 until the first rental is added and from then on points at the
            // rental that later rows fill.
            int curr = 0;
            int rentalIndex = -1;

            // itemIndex stays -1 until the current rental's first item is added, and then points
            // at the last entry of Rentals[rentalIndex].RentalItems. Item periods and xrefs for
            // the row are written there.
            int lastItemId = 0;
            int itemIndex = -1;

            // itemPeriodIndex points at the current item's period that later RentalPeriod writes
            // target. It goes back to -1 whenever a new item opens, so the item's first period
            // lands at index 0.
            int lastItemPeriodId = 0;
            int itemPeriodIndex = -1;

            // Index of the last xref added under the current item. It is reset to -1 when a new
            // item starts.
            int xrefIndex = -1;

            // lastXrefId is only compared when xrefIndex is not -1, so its starting value of 0
            // never blocks an item's first xref.
            int lastXrefId = 0;
            // historyIndex is -1 while no history has been added under the current xref, which
            // admits the next history even when its id equals lastHistoryId.
            int historyIndex = -1;

            int lastHistoryId = 0;

            // periodCount starts at 0, unlike the indexes above, so the first row with a period id
            // passes the "periodCount == 0" test even when its id matches lastPeriodId.
            int lastPeriodId = 0;
            int periodCount = 0;

            // Every Convert call below throws on text it cannot parse, including the empty text
            // that DBNull prints as. The catch at the end turns any such throw into a logged error
            // and a null result, so one bad row discards the whole export.
            try
            {
                // One pass over the rows. Each row adds at most one node at each level of the
                // tree: rental, item, item period, xref, history and period.
                for (int i = 0; i < dt.Rows.Count; i++)
                {
                    // IsDelete is read as an integer and only 1 counts as deleted. An empty or
                    // DBNull cell makes Convert.ToInt32 throw instead of reading as false.
                    bool isDelete = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.IsDelete].ToString()) == 1;

                    // A RentalId of 0 together with IsDelete selects the delete path below. Any id
                    // above 0 goes to the normal path, whatever IsDelete says.
                    int newCurr = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.RentalId].ToString());

                    if (isDelete && newCurr == 0)
                    {
                        // On these rows RentalId is 0, so the rental's identity comes from the
                        // RhRentalId column instead.
                        newCurr = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.RhRentalId].ToString());
                        // curr and rentalIndex are updated in this branch, so a repeated id adds no
                        // further rental.
                        if (newCurr != curr)
                        {
                            // The placeholder children below are attached to the rental just added
                            // (Rentals[rentalIndex]).
                            Rentals.Add(new ExportRental()
                            {
                                Description = dt.Rows[i][(int)ColumnRental.RentalDescription].ToString(),
                                AgreementUniqueId = dt.Rows[i][(int)ColumnRental.AgreementUniqueId].ToString(),
                                Template = dt.Rows[i][(int)ColumnRental.Template].ToString(),
                                IsDelete = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.IsDelete].ToString()) == 1
                            });
                            // Unlike the normal path, the last*Id trackers are left untouched
                            // here. Only curr, rentalIndex and itemIndex move.
                            curr = newCurr;
                            // Rentals.Count - 1 is the rental just added, for example 2 when it is
                            // the third rental in the list.
                            rentalIndex = Rentals.Count - 1;
                            // itemIndex is set to 0 to match the single placeholder item added
                            // just below. itemPeriodIndex and xrefIndex are not changed.
                            itemIndex = 0;

                            //create placeholder RentalItembecause rentals is not being deleted properly
                            Rentals[rentalIndex].RentalItems.Add(
                                new ExportRentalItem
                                {
                                    Sku = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.Sku].ToString()),
                                    IsUsed = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.IsUsed].ToString()) == 1,
                                    IsDelete = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.RIIsDelete].ToString()) == 1
                                });

                            //create placeholder RentalItemPeriod because rentals is not being deleted properly
                            Rentals[rentalIndex].RentalItems[0].RentalItemPeriods.Add(
                                new ExportRentalItemPeriod()
                                {
                                    Price = Convert.ToDecimal(dt.Rows[i][(int) ColumnRental.RipPrice].ToString()),
                                    NonReturnCharge = Convert.ToDecimal(dt.Rows[i][(int) ColumnRental.NonReturnCharge].ToString()),
                                    NonReturnFee = Convert.ToDecimal(dt.Rows[i][(int) ColumnRental.RipNonReturnFee].ToString()),
                                    IsActive = Convert.ToInt32(dt.Rows[i][(int) ColumnRental.IsActive].ToString()) == 1,
                                    IsWelterenRental = Convert.ToInt32(dt.Rows[i][(int) ColumnRental.IsWelterenRental].ToString()) == 1,
                                    WelterenBuybackPrice = Convert.ToDecimal(dt.Rows[i][(int) ColumnRental.WelterenBuybackPrice].ToString()),
                                    MaxQty = Convert.ToInt32(dt.Rows[i][(int) ColumnRental.MaxQty].ToString()),
                                    IsNMRPRental = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.IsNMRPRental].ToString()) == 1
                                });

                            //create placeholder xref because it is not being deleted properly
                            Rentals[rentalIndex].RentalItems[0].RentalXrefs.Add(
                                new ExportRentalXref()
                                {
                                    Xref = dt.Rows[i][(int)ColumnRental.XRef].ToString(),
                                    Comment = dt.Rows[i][(int)ColumnRental.XRefComment].ToString(),
                                    IsDelete = Convert.ToInt32(dt.Rows[i][(int) ColumnRental.XrefIsDelete].ToString()) == 1
                                });

                            //create placeholder rental history
                            var hih = Rentals[rentalIndex].RentalItems[0].RentalXrefs[0].RentalHistories;
                            // Unlike the normal path, this history is added without checking
                            // RentalHId or RentalPeriodUniqueId. A DBNull or non-GUID
                            // RentalPeriodUniqueId therefore makes the Guid constructor throw.
                            // UniqueId must hold a boxed Guid for the direct cast to succeed.
                            hih.Add(
                                new ExportRentalHistory
                                {
                                    CustomerNumber = dt.Rows[i][(int) ColumnRental.CustomerNumber].ToString(),
                                    PosTenderId = Convert.ToInt32(dt.Rows[i][(int) ColumnRental.PosTenderId].ToString()),
                                    RentedDate = Convert.ToDateTime(dt.Rows[i][(int) ColumnRental.RentedDate].ToString()),
                                    DueDate = Convert.ToDateTime(dt.Rows[i][(int) ColumnRental.DueDate].ToString()),
                                    RefundExpDate = Convert.ToDateTime(dt.Rows[i][(int) ColumnRental.RefundExpDate].ToString()),
                                    ReturnDate = (dt.Rows[i][(int)ColumnRental.ReturnDate] != DBNull.Value) ? (DateTime?)Convert.ToDateTime(dt.Rows[i][(int)ColumnRental.ReturnDate].ToString()) : null,
                                    RentalStatus = (dt.Rows[i][(int)ColumnRental.RentalStatus] != DBNull.Value) ? (int?)Convert.ToInt32(dt.Rows[i][(int)ColumnRental.RentalStatus].ToString()) : null,
                                    Price = Convert.ToDecimal(dt.Rows[i][(int) ColumnRental.HistPrice].ToString()),
                                    NonReturnCost = Convert.ToDecimal(dt.Rows[i][(int) ColumnRental.NonReturnCost].ToString()),
                                    NonReturnFee = Convert.ToDecimal(dt.Rows[i][(int) ColumnRental.HistNonReturnFee].ToString()),
                                    Comment = dt.Rows[i][(int) ColumnRental.HistComment].ToString(),
                                    UniqueId = (Guid) dt.Rows[i][(int) ColumnRental.UniqueId],
                                    RentalPeriodUniqueId = new Guid(dt.Rows[i][(int) ColumnRental.RentalPeriodUniqueId].ToString()),
                                });

                            //create placeholder RentalItemPeriodRentalPeriod because it is not being deleted properly
                            var ripp = Rentals[rentalIndex].RentalItems[0].RentalItemPeriods[0];
                            // The period goes on the single placeholder item period.
                            // WelterenOpenBatch becomes 0, not null, when its cell is empty or
                            // DBNull, because DBNull prints as an empty string. WelterenReturnDate
                            // is null only for DBNull.
                            ripp.RentalPeriod = new ExportRentalPeriod
                                                    {
                                                        LocationId = Convert.ToInt32(dt.Rows[i][(int) ColumnRental.PeriodLoationId].ToString()),
                                                        Description = dt.Rows[i][(int) ColumnRental.PeriodDescription].ToString(),
                                                        StartDate = Convert.ToDateTime(dt.Rows[i][(int) ColumnRental.PeriodStartDate].ToString()),
                                                        EndDate = Convert.ToDateTime(dt.Rows[i][(int) ColumnRental.PeriodEndDate].ToString()),
                                                        DueDate = Convert.ToDateTime(dt.Rows[i][(int) ColumnRental.PeriodDueDate].ToString()),
                                                        RefundExpDate = Convert.ToDateTime(dt.Rows[i][(int) ColumnRental.PeriodRefundExpDate].ToString()),
                                                        WelterenReturnDate = (dt.Rows[i][(int)ColumnRental.PeriodWelterenReturnDate] != DBNull.Value) ? (DateTime?)Convert.ToDateTime(dt.Rows[i][(int)ColumnRental.PeriodWelterenReturnDate].ToString()) : null,
                                                        WelterenPeriod = dt.Rows[i][(int) ColumnRental.PeriodWelterenPeriod].ToString(),
                                                        WelterenOpenBatch = dt.Rows[i][(int)ColumnRental.PeriodWelterenOpenBatch].ToString() == string.Empty ? 0 : (int?)Convert.ToInt32(dt.Rows[i][(int)ColumnRental.PeriodWelterenOpenBatch].ToString()),
                                                        UniqueId = new Guid(dt.Rows[i][(int) ColumnRental.PeriodUniqueId].ToString()),
                                                        IsDelete = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.PeriodIsDelete].ToString()) == 1,
                                                    };
                        }
                    }
                    else if (newCurr > 0)
                    {

                        // A rental starts on any change of RentalId between consecutive rows. An
                        // id that comes back after another rental's rows opens a second rental
                        // with the same id.
                        if (newCurr != curr)
                        {
                            // A change of rental id starts a new rental. rentalIndex moves to it,
                            // and itemIndex is reset so the item index restarts inside that rental.
                            Rentals.Add(new ExportRental()
                                            {
                                                Description = dt.Rows[i][(int)ColumnRental.RentalDescription].ToString(),
                                                AgreementUniqueId = dt.Rows[i][(int)ColumnRental.AgreementUniqueId].ToString(),
                                                Template = dt.Rows[i][(int)ColumnRental.Template].ToString(),
                                                IsDelete = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.IsDelete].ToString()) == 1
                                            });
                            curr = newCurr;
                            // rentalIndex++ keeps rentalIndex equal to Rentals.Count - 1, because
                            // each rental, here or in the delete path, is appended just before its
                            // index is set.
                            rentalIndex++;
                            itemIndex = -1;
                        }

                        // Items are split by RentalHiId, compared against the last one seen across
                        // all rentals. If two consecutive rentals happen to share the same
                        // RentalHiId, the second rental gets no item, and
                        // Rentals[rentalIndex].RentalItems[itemIndex] then indexes past its end.
                        int newRanCur = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.RentalHiId].ToString());
                        if (newRanCur != lastItemId)
                        {
                            // Sku and IsUsed come from the row that opens the item. Later rows
                            // with the same RentalHiId do not update them.
                            Rentals[rentalIndex].RentalItems.Add(
                                new ExportRentalItem
                                {
                                    Sku = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.Sku].ToString()),
                                    IsUsed = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.IsUsed].ToString()) == 1
                                });
                            lastItemId = newRanCur;
                            itemIndex++;
                            // Opening an item resets the period and xref indexes, so this item's
                            // first period and first xref land at index 0 of its own lists.
                            itemPeriodIndex = -1;
                            xrefIndex = -1;
                        }

                        // Item periods are split by RentalHipId in the same way. The new one
                        // becomes the target of later RentalPeriod writes through itemPeriodIndex.
                        int newRipCur = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.RentalHipId].ToString());
                        if (newRipCur != lastItemPeriodId)
                        {
                            Rentals[rentalIndex].RentalItems[itemIndex].RentalItemPeriods.Add(
                                new ExportRentalItemPeriod()
                                {
                                    Price = Convert.ToDecimal(dt.Rows[i][(int)ColumnRental.RipPrice].ToString()),
                                    NonReturnCharge = Convert.ToDecimal(dt.Rows[i][(int)ColumnRental.NonReturnCharge].ToString()),
                                    NonReturnFee = Convert.ToDecimal(dt.Rows[i][(int)ColumnRental.RipNonReturnFee].ToString()),
                                    IsActive = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.IsActive].ToString()) == 1,
                                    IsWelterenRental = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.IsWelterenRental].ToString()) == 1,
                                    WelterenBuybackPrice = Convert.ToDecimal(dt.Rows[i][(int)ColumnRental.WelterenBuybackPrice].ToString()),
                                    MaxQty = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.MaxQty].ToString()),
                                    IsNMRPRental = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.IsNMRPRental].ToString()) == 1,
                                });
                            lastItemPeriodId = newRipCur;
                            itemPeriodIndex++;
                        }

                        int newRDCur = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.RentalDId].ToString());
                        // A zero RentalDId means the row has no xref. "xrefIndex == -1" lets
                        // the first xref under an item through even when its id equals the previous
                        // one.
                        if (newRDCur != 0 && (xrefIndex == -1 || newRDCur != lastXrefId))
                        {
                            // The xref is added to the current item, and xrefIndex then points at
                            // it for the histories that follow on this and later rows.
                            Rentals[rentalIndex].RentalItems[itemIndex].RentalXrefs.Add(
                                new ExportRentalXref()
                                {
                                    Xref = dt.Rows[i][(int)ColumnRental.XRef].ToString(),
                                    Comment = dt.Rows[i][(int)ColumnRental.XRefComment].ToString()
                                });
                            lastXrefId = newRDCur;
                            xrefIndex++;
                            historyIndex = -1;
                        }

                        // An empty RentalHId cell, which includes DBNull, counts as 0 and means
                        // the row has no history. Any other non-numeric text throws.
                        var newRentHisCur = (dt.Rows[i][(int)ColumnRental.RentalHId].ToString() == string.Empty) ? 0 : Convert.ToInt32(dt.Rows[i][(int)ColumnRental.RentalHId].ToString());
                        // A history is added only when the row carries a history id and a non-zero
                        // RentalPeriodUniqueId. That value is read as a Guid here and below.
                        if (newRentHisCur != 0 && (historyIndex == -1 || newRentHisCur != lastHistoryId) && IsNonEmptyGuid(dt.Rows[i][(int)ColumnRental.RentalPeriodUniqueId]))
                        {
                            // The history goes under the current xref (xrefIndex). That index must
                            // already point at an xref added for this item.
                            var hih = Rentals[rentalIndex].RentalItems[itemIndex].RentalXrefs[xrefIndex].RentalHistories;
                            hih.Add(
                                new ExportRentalHistory
                                {
                                    CustomerNumber = dt.Rows[i][(int)ColumnRental.CustomerNumber].ToString(),
                                    PosTenderId = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.PosTenderId].ToString()),
                                    RentedDate = Convert.ToDateTime(dt.Rows[i][(int)ColumnRental.RentedDate].ToString()),
                                    DueDate = Convert.ToDateTime(dt.Rows[i][(int)ColumnRental.DueDate].ToString()),
                                    RefundExpDate = Convert.ToDateTime(dt.Rows[i][(int)ColumnRental.RefundExpDate].ToString()),
                                    ReturnDate = (dt.Rows[i][(int)ColumnRental.ReturnDate] != DBNull.Value) ? (DateTime?)Convert.ToDateTime(dt.Rows[i][(int)ColumnRental.ReturnDate].ToString()) : null,
                                    RentalStatus = (dt.Rows[i][(int)ColumnRental.RentalStatus] != DBNull.Value) ? (int?)Convert.ToInt32(dt.Rows[i][(int)ColumnRental.RentalStatus].ToString()) : null,
                                    Price = Convert.ToDecimal(dt.Rows[i][(int)ColumnRental.HistPrice].ToString()),
                                    NonReturnCost = Convert.ToDecimal(dt.Rows[i][(int)ColumnRental.NonReturnCost].ToString()),
                                    NonReturnFee = Convert.ToDecimal(dt.Rows[i][(int)ColumnRental.HistNonReturnFee].ToString()),
                                    Comment = dt.Rows[i][(int)ColumnRental.HistComment].ToString(),
                                    UniqueId = (Guid)dt.Rows[i][(int)ColumnRental.UniqueId],
                                    RentalPeriodUniqueId = new Guid(dt.Rows[i][(int)ColumnRental.RentalPeriodUniqueId].ToString()),
                                });
                            // historyIndex counts the histories under the current xref. It is reset
                            // whenever a new xref starts.
                            lastHistoryId = newRentHisCur;
                            historyIndex++;
                        }

                        // RentalPId is read the same way: empty or DBNull gives 0, and 0 means the
                        // row carries no period.
                        var newRPCur = (dt.Rows[i][(int)ColumnRental.RentalPId].ToString() == string.Empty) ? 0 : Convert.ToInt32(dt.Rows[i][(int)ColumnRental.RentalPId].ToString());
                        // A period is also written whenever the current item period has none yet,
                        // provided RentalPId is not 0.
                        if (newRPCur != 0 && (periodCount == 0 || newRPCur != lastPeriodId || Rentals[rentalIndex].RentalItems[itemIndex].RentalItemPeriods[itemPeriodIndex].RentalPeriod == null))
                        {
                            // The period is assigned to the item period at itemPeriodIndex and
                            // replaces any earlier one. The item period therefore ends up with the
                            // last qualifying period written for it.
                            var ripp = Rentals[rentalIndex].RentalItems[itemIndex].RentalItemPeriods[itemPeriodIndex];
                            ripp.RentalPeriod = new ExportRentalPeriod
                                                    {
                                                        LocationId = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.PeriodLoationId].ToString()),
                                                        Description = dt.Rows[i][(int)ColumnRental.PeriodDescription].ToString(),
                                                        StartDate = Convert.ToDateTime(dt.Rows[i][(int)ColumnRental.PeriodStartDate].ToString()),
                                                        EndDate = Convert.ToDateTime(dt.Rows[i][(int)ColumnRental.PeriodEndDate].ToString()),
                                                        DueDate = Convert.ToDateTime(dt.Rows[i][(int)ColumnRental.PeriodDueDate].ToString()),
                                                        RefundExpDate = Convert.ToDateTime(dt.Rows[i][(int)ColumnRental.PeriodRefundExpDate].ToString()),
                                                        WelterenReturnDate = (dt.Rows[i][(int)ColumnRental.PeriodWelterenReturnDate] != DBNull.Value) ? (DateTime?)Convert.ToDateTime(dt.Rows[i][(int)ColumnRental.PeriodWelterenReturnDate].ToString()) : null,
                                                        WelterenPeriod = dt.Rows[i][(int)ColumnRental.PeriodWelterenPeriod].ToString(),
                                                        WelterenOpenBatch = dt.Rows[i][(int)ColumnRental.PeriodWelterenOpenBatch].ToString() == string.Empty ? 0 : (int?)Convert.ToInt32(dt.Rows[i][(int)ColumnRental.PeriodWelterenOpenBatch].ToString()),
                                                        UniqueId = new Guid(dt.Rows[i][(int)ColumnRental.PeriodUniqueId].ToString()),
                                                        IsDelete = Convert.ToInt32(dt.Rows[i][(int)ColumnRental.PeriodIsDelete].ToString()) == 1,
                                                    };
                            // periodCount only ever grows. After the first write, only a change of
                            // RentalPId or an item period with no RentalPeriod yet lets a row
                            // write again.
                            lastPeriodId = newRPCur;
                            periodCount++;
                        }
                    }
                }
                // The returned list is the same object stored in the Rentals field.
                return Rentals;
            }
            catch (Exception e)
            {
                Config.Log.LogError("ThunderExportRental Exception in GetPosUpdateData()");  
                Config.Log.LogError(e);
                // ErrorCount rises once per failed call, not once per bad row, since the first
                // exception ends the loop.
                ErrorCount++;
                return null;
            }
        }

        /// <summary>
        /// True only when the cell's text parses as a GUID other than Guid.Empty. DBNull prints as
        /// an empty string, so it fails to parse and returns false.
        /// </summary>
        private static bool IsNonEmptyGuid(object value)
        {
            Guid parsed;
            return Guid.TryParse(value.ToString(), out parsed) && parsed != Guid.Empty;
        }
    }
}
