/*
 * Sends Rental_Xrefs rows as RentalXref DTOs keyed by SKU and cross reference. ExportAll orders
 * them by SKU, then by Xref. ExportChanges builds one query of this location's rental-detail
 * updates and runs it twice: once for live rows and once for removals. The removals are appended
 * after the live ones.
 */
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Exports the cross references (copy numbers) of the rental items.
    /// </summary>
    public class RentalXrefExport
    {
        private readonly PosUpdateFilters _filters;

        public RentalXrefExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<RentalXref> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                return db.Rental_Xrefs.OrderBy(x => x.SKU).ThenBy(x => x.Xref).ToList().Select(Map).ToList();
            }
        }

        /// <summary>
        /// The cross references of the rental items changed (type 64, Code the SKU); a removed one
        /// is a type 64 delete whose DeleteKey is "RX" and the cross reference.
        /// </summary>
        public List<RentalXref> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                var updates = db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int)ThunderExportType.RentalDetail);
                // Code names a SKU, so every cross reference of that SKU is sent, not only the
                // changed one. Distinct merges SKUs that several updates name.
                var xrefs = updates.Where(u => u.fDelete == 0)
                    .Join(db.Rental_Xrefs, u => u.Code, x => x.SKU, (u, x) => x)
                    .Distinct()
                    .ToList()
                    .Select(Map)
                    .ToList();
                // Only deletes whose DeleteKey starts with RX are taken, and a null DeleteKey
                // never matches this filter. Substring(2) drops the prefix, so DeleteKey "RX 0042
                // " gives Xref "0042" under Sku Code.
                xrefs.AddRange(updates.Where(u => u.fDelete == 1 && u.DeleteKey.StartsWith("RX"))
                    .ToList()
                    .Select(u => new RentalXref { IsDelete = true, Sku = u.Code, Xref = u.DeleteKey.Substring(2).Trim(), Comment = "" }));
                return xrefs;
            }
        }

        private static RentalXref Map(Rental_Xref x)
        {
            return new RentalXref
            {
                Sku = x.SKU,
                Xref = (x.Xref ?? "").Trim(),
                Comment = (x.Comment ?? "").Trim()
            };
        }
    }
}
