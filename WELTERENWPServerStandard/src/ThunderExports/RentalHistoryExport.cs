/*
 * Sends Rental_History rows as RentalHistory DTOs, each carrying its customer's account number.
 * ExportAll picks the rentals whose period belongs to the filtered location. ExportChanges follows
 * this location's rental updates and emits either a delete marker or the current row. Both install
 * LoadOptions before querying, because LINQ to SQL rejects load options that are set after a query
 * has run.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Exports the rentals of the periods of the filtered location, with the renting customer.
    /// </summary>
    public class RentalHistoryExport
    {
        private readonly PosUpdateFilters _filters;

        public RentalHistoryExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<RentalHistory> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                db.LoadOptions = LoadOptions();
                return (from h in db.Rental_Histories
                        join p in db.Rental_Periods on h.RentalPId equals p.RentalPId
                        where p.LocationId == _filters.LocationId
                        orderby h.RentalHistoryId
                        select h).ToList().Select(Map).ToList();
            }
        }

        /// <summary>
        /// Rentals changed (type 62, Code the RentalHistoryId); a deleted one is sent by its id.
        /// </summary>
        public List<RentalHistory> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                db.LoadOptions = LoadOptions();
                // The left join keeps updates whose rental row is missing. A delete's UniqueId is
                // built from Code by the same Util.IntToGuid conversion that Map applies to
                // RentalHistoryId, so it matches the key that rental was sent under. A live update
                // with no row is dropped.
                return db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int)ThunderExportType.RentalHistory)
                    .GroupJoin(db.Rental_Histories, u => u.Code, h => h.RentalHistoryId, (u, h) => new { u, h = h.FirstOrDefault() })
                    .ToList()
                    .Select(a => a.u.fDelete == 1
                        ? new RentalHistory { IsDelete = true, UniqueId = Util.IntToGuid(a.u.Code) }
                        : a.h == null ? null : Map(a.h))
                    .Where(x => x != null)
                    .ToList();
            }
        }

        /// <summary>
        /// With object tracking off, LINQ to SQL does no deferred loading. Without this LoadWith,
        /// Customer_Table would stay null and every CustomerNumber would be null.
        /// </summary>
        private static DataLoadOptions LoadOptions()
        {
            var load = new DataLoadOptions();
            load.LoadWith<Rental_History>(o => o.Customer_Table);
            return load;
        }

        /// <summary>
        /// CustomerNumber is null when no customer is linked, and otherwise it is only
        /// right-trimmed, while the other strings are fully trimmed. The period link uses the same
        /// IntToGuid conversion that RentalPeriodExport applies to RentalPId.
        /// </summary>
        private static RentalHistory Map(Rental_History h)
        {
            return new RentalHistory
            {
                UniqueId = Util.IntToGuid(h.RentalHistoryId),
                Xref = (h.Xref ?? "").Trim(),
                RentalPeriodUniqueId = Util.IntToGuid(h.RentalPId),
                CustomerNumber = h.Customer_Table == null ? null : (h.Customer_Table.AccountNumber ?? "").TrimEnd(),
                RentedDate = h.RentedDate,
                DueDate = h.DueDate,
                RefundExpDate = h.RefundExpDate,
                ReturnDate = h.ReturnDate,
                ReturnStatus = h.ReturnStatus,
                Price = h.Price,
                NonReturnCost = h.NonReturnCost,
                NonReturnFee = h.NonReturnFee,
                Comment = (h.Comment ?? "").Trim()
            };
        }
    }
}
