/*
 * Reads rental titles through a LINQ to SQL data context and flattens each title's items into
 * RentalItem records. ExportAll returns every item sorted by SKU, while ExportChanges returns only
 * the items named by POS_Update rows for this location and register, followed by delete markers.
 * Both paths open their own context from the filters' connection and use the same load options and
 * Map.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Exports the rental items with the rental agreement of their title.
    /// </summary>
    public class RentalItemExport
    {
        private readonly PosUpdateFilters _filters;

        public RentalItemExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<RentalItem> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                // Read-only export, so change tracking is off; the load options must be set before
                // the first query on this context.
                db.ObjectTrackingEnabled = false;
                db.LoadOptions = LoadOptions();
                // ToList brings the headers into memory so that Map runs as plain C# code rather
                // than inside the SQL query.
                return db.Rental_Headers.ToList()
                    .SelectMany(r => r.Rental_Header_Items, Map)
                    .OrderBy(i => i.Sku)
                    .ToList();
            }
        }

        /// <summary>
        /// The items of the rental titles changed (type 60, Code the RentalId). A removed item
        /// comes as a type 64 delete whose DeleteKey starts with "RI", its SKU in Code, as the
        /// item periods' deletes start with "RHIP".
        /// </summary>
        public List<RentalItem> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                db.LoadOptions = LoadOptions();
                // A row counts for this register only when its bit in Pos_Flag matches PosNum.
                var updates = db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0);
                // A title named by several update rows is joined once per row, so its items appear
                // once for each of those rows.
                var items = updates.Where(u => u.Type == (int)ThunderExportType.Rental && u.fDelete == 0)
                    .Join(db.Rental_Headers, u => u.Code, r => r.RentalId, (u, r) => r)
                    .ToList()
                    .SelectMany(r => r.Rental_Header_Items, Map)
                    .ToList();
                // Delete markers carry only the SKU and an empty agreement id, and they come after
                // the changed items without sorting.
                items.AddRange(updates.Where(u => u.Type == (int)ThunderExportType.RentalDetail && u.fDelete == 1 && u.DeleteKey.StartsWith("RI"))
                    .ToList()
                    .Select(u => new RentalItem { IsDelete = true, Sku = u.Code, AgreementUniqueId = "" }));
                return items;
            }
        }

        private static DataLoadOptions LoadOptions()
        {
            var load = new DataLoadOptions();
            load.LoadWith<Rental_Header>(o => o.Rental_Header_Items);
            return load;
        }

        /// <summary>
        /// A WarrantyID of 42 gives the agreement id "R42", and a null WarrantyID gives "".
        /// </summary>
        private static RentalItem Map(Rental_Header r, Rental_Header_Item i)
        {
            return new RentalItem
            {
                Sku = i.SKU,
                IsUsed = i.fUsed == 1,
                AgreementUniqueId = r.WarrantyID == null ? "" : "R" + r.WarrantyID
            };
        }
    }
}
