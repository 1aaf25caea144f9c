/*
 * Reads the Rental_Periods of the filtered location and maps them to RentalPeriod DTOs, deriving
 * each UniqueId from RentalPId through Util.IntToGuid. There is only a full export. A null
 * WELTERENPeriod stays null, while a null Description becomes empty.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Exports the rental periods of the filtered location that were due in the last four months
    /// or later, the same window RentalItemPeriodExport sends item periods for.
    /// </summary>
    public class RentalPeriodExport
    {
        private readonly PosUpdateFilters _filters;

        public RentalPeriodExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<RentalPeriod> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                // The cutoff is taken once from the local clock and sent to the query as a
                // parameter. The test is strict, so a DueDate of exactly midnight on the cutoff
                // day is left out, while one later that same day is kept. AddMonths keeps the day
                // of the month when it can and otherwise uses that month's last day.
                var fourMonthsAgo = DateTime.Today.AddMonths(-4);
                return db.Rental_Periods
                    .Where(p => p.LocationId == _filters.LocationId && p.DueDate > fourMonthsAgo)
                    .OrderBy(p => p.RentalPId)
                    .ToList()
                    .Select(p => new RentalPeriod
                    {
                        LocationId = p.LocationId,
                        Description = (p.Description ?? "").Trim(),
                        StartDate = p.StartDate,
                        EndDate = p.EndDate,
                        DueDate = p.DueDate,
                        RefundExpDate = p.RefundExpDate,
                        WelterenReturnDate = p.WELTERENReturnDate,
                        WelterenPeriod = p.WELTERENPeriod == null ? null : p.WELTERENPeriod.Trim(),
                        WelterenOpenBatch = p.WELTERENOpenBatch,
                        UniqueId = Util.IntToGuid(p.RentalPId)
                    }).ToList();
            }
        }
    }
}
