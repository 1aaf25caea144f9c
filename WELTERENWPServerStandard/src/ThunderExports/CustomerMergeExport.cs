/*
 * Exports customer merges for one location and POS by reading update rows and joining each to its
 * customer, pairing the update's trimmed DeleteKey with that customer's trimmed account number.
 */
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class CustomerMergeExport
    {
        private readonly PosUpdateFilters _filters;

        public CustomerMergeExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<CustomerMerge> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                // Tracking is switched off because rows are only read and projected here.
                db.ObjectTrackingEnabled = false;
                // Pos_Flag acts as a bit mask: flag 6 against PosNum 2 gives 2, so the row
                // matches. The inner join drops updates whose Code matches no customer.
                return (from u in db.Pos_Updates
                        where u.LocationID == _filters.LocationId
                            && (u.Pos_Flag & _filters.PosNum) > 0
                            && Util.Compare(_filters.LastRecord, u.tmDate) >= 0
                            && u.Type == 65
                        join c in db.Customer_Tables on u.Code equals c.CustomerID
                        select new CustomerMerge()
                        {
                            FromAccountNumber = u.DeleteKey.Trim(),
                            ToAccountNumber = c.AccountNumber.Trim()
                        }).ToList();
            }
        }
    }
}
