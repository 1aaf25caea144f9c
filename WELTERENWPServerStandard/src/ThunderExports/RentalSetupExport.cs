/*
 * Reads every Rental_Setup_Pos row into RentalSetup DTOs, with no location or POS filter.
 */
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Exports the rental settings; there is no incremental form, a change sends them again.
    /// </summary>
    public class RentalSetupExport
    {
        private readonly PosUpdateFilters _filters;

        public RentalSetupExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<RentalSetup> Export()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                // ToList runs the query before the context is disposed. Each flag is true only
                // when it equals 1, so any other value gives false. A missing ItemTaxTypeID
                // becomes the string "0".
                return db.Rental_Setup_Pos.ToList().Select(r => new RentalSetup
                {
                    DynamicRental = r.fDynamicRental == 1,
                    ItemTaxUniqueId = (r.ItemTaxTypeID ?? 0).ToString(),
                    AllowDiscounts = r.fAllowDiscounts == 1,
                    AllowNullXref = r.fAllowNullXref == 1
                }).ToList();
            }
        }
    }
}
