/*
 * Turns rows of the ThunderRegisterVWs view into Register DTOs for the filtered POS. ExportAll
 * reads every register of PosId. ExportChanges walks this location's register updates and emits
 * either a delete marker or the current row through the shared Map. Each query is run with ToList
 * inside the using block, because the context is disposed when the method returns.
 */
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Exports the registers of the filtered POS.
    /// </summary>
    public class RegisterExport
    {
        private readonly PosUpdateFilters _filters;

        public RegisterExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<Register> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                return db.ThunderRegisterVWs
                    .Where(r => r.POSID == _filters.PosId)
                    .OrderBy(r => r.RegisterID)
                    .ToList()
                    .Select(Map)
                    .ToList();
            }
        }

        /// <summary>
        /// Registers changed (type 22, Code the RegisterID); a deleted one is sent by its unique
        /// id (DeleteKey).
        /// </summary>
        public List<Register> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                // GroupJoin followed by FirstOrDefault acts as a left join: an update whose
                // register row is gone still yields a pair, with r null. A live update is dropped
                // when its register is missing or belongs to another POS. A delete takes its PosId
                // from the filters, because no register row is read for it.
                return db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int)ThunderExportType.Register)
                    .GroupJoin(db.ThunderRegisterVWs, u => u.Code, r => r.RegisterID, (u, r) => new { u, r = r.FirstOrDefault() })
                    .ToList()
                    .Select(a => a.u.fDelete == 1
                        ? new Register { IsDelete = true, UniqueId = (a.u.DeleteKey ?? "").Trim(), Name = "", PosId = _filters.PosId }
                        : a.r == null || a.r.POSID != _filters.PosId ? null : Map(a.r))
                    .Where(x => x != null)
                    .ToList();
            }
        }

        private static Register Map(ThunderRegisterVW r)
        {
            // Every string is trimmed and null is made empty, except TerminalId, which stays null
            // when it is absent. IsDisabled is true only when fActive is 0.
            return new Register
            {
                UniqueId = (r.UniqueId ?? "").Trim(),
                Name = (r.RegisterName ?? "").Trim(),
                FullName = (r.RegisterDescr ?? "").Trim(),
                PosId = r.POSID,
                CreditCardTerminalId = r.TerminalId == null ? null : r.TerminalId.Trim(),
                IsDisabled = r.fActive == 0
            };
        }
    }
}
