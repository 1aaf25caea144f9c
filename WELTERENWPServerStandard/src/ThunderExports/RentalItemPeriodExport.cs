/*
 * Builds lists of RentalItemPeriod records for one location from rental headers, their items and
 * item periods, read through a PrismDataContext opened on the filter's connection. ExportAll
 * returns periods due within roughly the last four months. ExportChanges reads Pos_Updates rows
 * matched by location, POS bit flag and timestamp, expands each added or modified rental into all
 * its item periods, and turns matching delete records into delete markers. Both exports convert
 * item and period pairs through Map.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;
using WELTEREN.Utility;
using System.Data.Linq;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class RentalItemPeriodExport
    {
        /// <summary>
        /// Filters are kept for the instance's lifetime and supply the connection, location, POS
        /// number and last record time.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        public RentalItemPeriodExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<RentalItemPeriod> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                // Rows are only read, so tracking is off; LoadOptions must be assigned before the
                // first query runs, which is why it comes right after creating the context.
                db.ObjectTrackingEnabled = false;
                var options = new DataLoadOptions();

                options.LoadWith<Rental_Header>(o => o.Rental_Header_Items);
                options.LoadWith<Rental_Header_Item>(o => o.Rental_Header_Item_Periods);

                db.LoadOptions = options;

                // Only periods whose due date is strictly later than today minus four months are
                // kept.
                var fourMonthsAgo = DateTime.Today.AddMonths(-4);

                // The inner pairs are materialized with ToList so Map, a plain C# method, runs in
                // memory rather than being translated to SQL.
                var query = from i in (from o in db.Rental_Headers
                                       from i in o.Rental_Header_Items
                                       from p in i.Rental_Header_Item_Periods
                                       where p.Rental_Period.DueDate > fourMonthsAgo &&
                                           p.Rental_Period.LocationId == _filters.LocationId
                                       select new
                                       {
                                           i,
                                           p
                                       }).ToList()
                            select Map(i.i, i.p);
                // Sorting by Sku and then by period id makes repeated exports come out in the same
                // order.
                return query.OrderBy(i => i.Sku).ThenBy(i => i.RentalPeriodUniqueId).ToList();
            }
        }

        public List<RentalItemPeriod> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                var options = new DataLoadOptions();

                options.LoadWith<Rental_Header>(o => o.Rental_Header_Items);
                options.LoadWith<Rental_Header_Item>(o => o.Rental_Header_Item_Periods);

                db.LoadOptions = options;

                //Added and Modified
                //Select all the rentals that include a modified RentalP.
                var added = (
                    from u in db.Pos_Updates
                    where u.LocationID == _filters.LocationId
                        && (u.Pos_Flag & _filters.PosNum) > 0
                        && Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                    where u.Type == (int)ThunderExportType.Rental && u.fDelete == 0
                    join r in db.Rental_Headers on u.Code equals r.RentalId
                    select new { u, r }).ToList();

                // Only RentalDetail deletes whose DeleteKey starts with "RHIP" count; the text
                // after those four characters is zero-padded on the left to 32 hex digits, so
                // "RHIP1A" yields a Guid of 30 zeros followed by 1A.
                var changes = (from u in db.Pos_Updates
                               where u.LocationID == _filters.LocationId
                               && (u.Pos_Flag & _filters.PosNum) > 0
                               && Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                               select u)
                               .Where(u => u.Type == (int)ThunderExportType.RentalDetail && u.fDelete == 1 && u.DeleteKey.StartsWith("RHIP")).ToList()
                               .Select(u => new RentalItemPeriod
                            {
                                IsDelete = true,
                                Sku = u.Code,
                                RentalPeriodUniqueId = new Guid(u.DeleteKey.Substring(4).PadLeft(32, '0'))
                            }).ToList();
                // Every period of every item on an added rental is emitted, not only the one that
                // changed.
                var periods = added.SelectMany(u => u.r.Rental_Header_Items).SelectMany(i => i.Rental_Header_Item_Periods, Map)
                    .ToList();

                // Union drops duplicates by RentalItemPeriod equality and keeps the added periods
                // ahead of the delete markers.
                var combined = periods.Union(changes);

                return combined.ToList();
            }
        }

        /// <summary>
        /// Flag columns count as true only when equal to 1, and a null buyback price becomes zero.
        /// </summary>
        public RentalItemPeriod Map(Rental_Header_Item item, Rental_Header_Item_Period ip)
        {
            return new RentalItemPeriod
            {
                Sku = item.SKU,
                RentalPeriodUniqueId = Util.IntToGuid(ip.RentalPId),
                Price = ip.Price,
                NonReturnCharge = ip.NonReturnCharge,
                NonReturnFee = ip.NonReturnFee,
                IsActive = ip.fActive == 1,
                IsWelterenRental = ip.fWELTERENRental == 1,
                WelterenBuybackPrice = ip.WELTERENBuybackPrice ?? 0.00m,
                MaxQty = ip.MaxQty,
                IsNmrpRental = ip.fNMRPRental == 1
            };
        }
    }
}
