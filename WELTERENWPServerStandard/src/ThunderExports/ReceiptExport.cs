/*
 * Reads receipt templates from the ThunderReceiptVWs view and turns each one into one or two
 * Receipt DTOs. ExportAll takes every template of an accepted type. ExportChanges takes only the
 * templates named by this location's update rows for the filtered POS. Both pass through the
 * private Map pair, so a change export and a full export produce identical DTOs, gift copies
 * included.
 */
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Exports the receipt templates the registers print. A template with a gift version is sent
    /// twice, the gift copy with "_G" after its name and "G" after its id, which is how
    /// ReceiptDetailExport tells it apart.
    /// </summary>
    public class ReceiptExport
    {
        /// <summary>
        /// Only templates whose type is in this list are sent. A template with no type is matched
        /// as -1, which is not in the list, so it is always left out.
        /// </summary>
        private static readonly int[] TemplateTypes = {0, 1, 3, 4, 6, 10, 11, 12, 13};
        private readonly PosUpdateFilters _filters;

        public ReceiptExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<Receipt> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                return Map(db.ThunderReceiptVWs
                    .Where(r => TemplateTypes.Contains(r.ReceiptTemplateType ?? -1))
                    .OrderBy(r => r.ReceiptTemplateID)
                    .ToList());
            }
        }

        /// <summary>
        /// Templates changed (type 23, Code the ReceiptTemplateID).
        /// </summary>
        public List<Receipt> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                // Update rows are kept when they belong to this location, when their Pos_Flag
                // shares a bit with PosNum (flag 6 and PosNum 2 give 2, which passes) and when
                // their tmDate passes Util.Compare against LastRecord. Delete rows are skipped.
                // Distinct sends a template once even when several updates name it.
                return Map(db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int)ThunderExportType.Receipt && u.fDelete == 0)
                    .Join(db.ThunderReceiptVWs, u => u.Code, r => r.ReceiptTemplateID, (u, r) => r)
                    .Where(r => TemplateTypes.Contains(r.ReceiptTemplateType ?? -1))
                    .Distinct()
                    .ToList());
            }
        }

        private static List<Receipt> Map(List<ThunderReceiptVW> receipts)
        {
            var result = new List<Receipt>();
            foreach (var r in receipts)
            {
                // The plain copy always comes before its gift copy. Name "Sale " and UniqueId "17"
                // with a gift version give "Sale"/"17" and then "Sale_G"/"17G".
                result.Add(Map(r, false));
                if (r.HasGiftVersion != 0)
                {
                    result.Add(Map(r, true));
                }
            }
            return result;
        }

        private static Receipt Map(ThunderReceiptVW r, bool gift)
        {
            var name = (r.Name ?? "").Trim();
            var uniqueId = (r.UniqueId ?? "").Trim();
            return new Receipt
            {
                Name = gift ? name + "_G" : name,
                Type = r.ReceiptType,
                UniqueId = gift ? uniqueId + "G" : uniqueId,
                ReceiptTemplateType = r.ReceiptTemplateType ?? 0,
                HasGiftVersion = r.HasGiftVersion != 0
            };
        }
    }
}
