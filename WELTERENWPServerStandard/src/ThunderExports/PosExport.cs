/*
 * Lists the registers set up at the filtered location, ordered by POSID, with the store's mailing
 * state and postal code.
 */
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Exports the POSs of the filtered location, with the state and postal code of the store's
    /// mailing address.
    /// </summary>
    public class PosExport
    {
        private readonly PosUpdateFilters _filters;

        public PosExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<PosImport> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;

                // The store table is left joined, so a register is still listed when its location
                // has no store row. The missing state and postal code then arrive as null and
                // become empty strings, as do null descriptions. Only the needed values are
                // selected, and trimming happens in memory.
                return (from p in db.POS_Setups
                        where p.LocationID == _filters.LocationId
                        join s in db.Store_Information_Tables on p.LocationID equals s.LocationID into stores
                        from s in stores.DefaultIfEmpty()
                        orderby p.POSID
                        select new { p, s.MailState, s.MailPostalCode }).ToList()
                    .Select(a => new PosImport
                    {
                        PosId = a.p.POSID,
                        LocationId = a.p.LocationID,
                        Name = (a.p.Description ?? "").Trim(),
                        StateAbbrev = (a.MailState ?? "").Trim(),
                        PostalCode = (a.MailPostalCode ?? "").Trim(),
                        Number = a.p.POSNum
                    }).ToList();
            }
        }
    }
}
