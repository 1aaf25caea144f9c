/*
 * Turns DCC lookup rows from the Prism database into Dcc DTOs. ExportAll returns every row, and
 * ExportChanges returns only the rows named by pending change-log entries for one store and
 * register. Each export opens its own PrismDataContext, turns off object tracking for a read-only
 * pass, and passes every kept lookup row to Map. Map runs two more queries on that same context,
 * one for the tax type and one for the store's discount flag. Change-log deletes skip Map.
 */
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class DccExport
    {
        private readonly PosUpdateFilters _filters;

        public DccExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<Dcc> ExportAll()
        {
            using (var context = new PrismDataContext(_filters.Connection))
            {
                context.ObjectTrackingEnabled = false;
                // The rows are loaded into a list in DCCID order before mapping, so the extra
                // queries in Map run only after this read has finished.
                var sum = context.VW_DCC_LOOKUPs.OrderBy(a => a.DCCID).ToList();
                return sum.Select(d => Map(d, context)).ToList();
            }
        }
        public List<Dcc> ExportChanges()
        {
            using (var context = new PrismDataContext(_filters.Connection))
            {
                context.ObjectTrackingEnabled = false;
                // Keeps only log rows for this store that flag this register in the Pos_Flag bit
                // mask and are not newer than LastRecord, the newest waiting update. For example,
                // PosNum 4 matches a flag of 6 but not a flag of 3.
                var data = context.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId &&
                                (u.Pos_Flag & _filters.PosNum) > 0 &&
                                Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int) ChangeLogConstants.Dcc)
                    .GroupJoin(context.VW_DCC_LOOKUPs,
                                   u => u.Code,
                                   d => d.DCCID,
                                   (u, d) => new
                                                 {
                                                     u,
                                                     d = d.FirstOrDefault()
                                                 })
                    .ToList();
                // The GroupJoin with FirstOrDefault acts as a left join: every log row is kept,
                // and d is null when no lookup row has that DCCID.
                var lst = new List<Dcc>();
                // Entries are neither sorted nor deduplicated, so two log rows for the same code
                // produce two entries.
                foreach (var i in data)
                {
                    // A delete row becomes a stub that carries only DccId and empty names, even
                    // when the lookup row is gone. For example, Code 12 with fDelete 1 yields
                    // {DccId 12, IsDelete true}.
                    if (i.u.fDelete == 1 && i.u.fDelete != null)
                    {
                        lst.Add(new Dcc
                                    {
                                        IsDelete = true,
                                        DccId = i.u.Code,
                                        CategoryName = "",
                                        DepartmentName = "",
                                        ClassName = ""
                                    });
                        continue;
                    }
                    // A non-delete log row whose code has no lookup row is dropped.
                    if (i.d != null)
                        lst.Add(Map(i.d, context));
                }
                return lst;
            }
        }

        public Dcc Map(VW_DCC_LOOKUP d, PrismDataContext context)
        {
            // The tax type with the lowest Priority wins. The int? cast makes an empty result
            // null, and the null then becomes 0.
            var taxItemUniqueId = (from x in context.VW_DCCITEMTAXTYPEs
                                   where x.DCCID == d.DCCID
                                   orderby x.Priority
                                   select (int?)x.ItemTaxTypeID).FirstOrDefault() ?? 0;

            // Only this store's row counts; with no row the value is 0, so AllowDiscounts is
            // false.
            var allowDiscounts = (from x in context.VW_DCCLOCATIONs
                                  where x.DCCID == d.DCCID && x.LocationID == _filters.LocationId
                                  select (byte?)x.fDiscountFlag).FirstOrDefault() ?? 0;
            return new Dcc
                       {
                           DccId = (int) d.DCCID,
                           Department = d.Department,
                           Class = d.Class,
                           Category = d.Category,

                           #region WebPrism 

                           DepartmentName = (d.DeptName ?? "").Trim(),
                           ClassName = (d.ClassName ?? "").Trim(),
                           CategoryName = (d.CatName ?? "").Trim(),

                           TaxItemUniqueId = taxItemUniqueId,

                           AllowDiscounts = allowDiscounts != 0,

                           #endregion
                       };
        }
    }
}
