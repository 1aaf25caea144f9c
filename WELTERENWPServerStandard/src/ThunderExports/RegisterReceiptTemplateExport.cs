/*
 * Lists, for the registers of the filtered POS, the template each one uses per receipt type. Both
 * exports build a register query and hand it, with the same context, to Map. Map joins it to
 * ThunderRegisterTemplateVWs, so the whole chain runs as one SQL query, and a register without
 * template rows adds nothing.
 */
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Exports which receipt template each register of the filtered POS prints per receipt type.
    /// </summary>
    public class RegisterReceiptTemplateExport
    {
        private readonly PosUpdateFilters _filters;

        public RegisterReceiptTemplateExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<RegisterReceiptTemplate> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                return Map(db.ThunderRegisterVWs.Where(r => r.POSID == _filters.PosId), db);
            }
        }

        /// <summary>
        /// The templates of the registers changed (type 22, Code the RegisterID).
        /// </summary>
        public List<RegisterReceiptTemplate> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                // Only non-delete register updates count. The POSID check drops registers of other
                // POS that share the location. Distinct stops a register that was updated twice
                // from doubling its templates.
                return Map(db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int)ThunderExportType.Register && u.fDelete == 0)
                    .Join(db.ThunderRegisterVWs, u => u.Code, r => r.RegisterID, (u, r) => r)
                    .Where(r => r.POSID == _filters.PosId)
                    .Distinct(), db);
            }
        }

        /// <summary>
        /// db must be the context that produced registers, because LINQ to SQL cannot join queries
        /// from two contexts. OrigReceiptTypeId starts out equal to ReceiptTypeId. Rows come
        /// ordered by register, then by receipt type.
        /// </summary>
        private static List<RegisterReceiptTemplate> Map(IQueryable<ThunderRegisterVW> registers, PrismDataContext db)
        {
            return registers
                .Join(db.ThunderRegisterTemplateVWs, r => r.RegisterID, t => t.RegisterID, (r, t) => t)
                .OrderBy(t => t.RegisterID)
                .ThenBy(t => t.ReceiptTypeID)
                .ToList()
                .Select(t => new RegisterReceiptTemplate
                {
                    RegisterId = t.RegisterID,
                    ReceiptTypeId = t.ReceiptTypeID,
                    OrigReceiptTypeId = t.ReceiptTypeID,
                    ReceiptTemplateId = t.ReceiptTemplateID,
                    ReceiptUniqueId = (t.ReceiptUniqueID ?? "").Trim()
                }).ToList();
        }
    }
}
