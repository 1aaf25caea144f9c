/*
 * Exports membership accounts, each with its DCC discount rows. ExportAll reads every account
 * ordered by code. ExportChanges reads only the accounts named by pending updates for this
 * register and sends removals by their number. LoadOptions fetches the DCC rows with each account,
 * and Map builds the exported account and its discount list.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Exports the membership accounts with their DCC discounts.
    /// </summary>
    public class MembershipAccountExport
    {
        private readonly PosUpdateFilters _filters;

        public MembershipAccountExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<MembershipAccount> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                db.LoadOptions = LoadOptions();
                // Sorted by the untrimmed AccountCode on the server, then mapped in memory.
                return db.Acct_Memb_Accounts.OrderBy(a => a.AccountCode).ToList().Select(Map).ToList();
            }
        }

        /// <summary>
        /// Accounts changed (type 12, Code the MemAcctID); a deleted one is sent by its number
        /// (DeleteKey).
        /// </summary>
        public List<MembershipAccount> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                db.LoadOptions = LoadOptions();
                // Removal rows are kept and built from DeleteKey alone; a null key gives an empty
                // number. A live update whose account row is gone maps to null and is filtered
                // out.
                return db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int)ThunderExportType.MembershipAccount)
                    .GroupJoin(db.Acct_Memb_Accounts, u => u.Code, a => a.MemAcctID, (u, a) => new { u, a = a.FirstOrDefault() })
                    .ToList()
                    .Select(a => a.u.fDelete == 1
                        ? new MembershipAccount { IsDelete = true, AccountNumber = (a.u.DeleteKey ?? "").Trim(), AccountName = "" }
                        : a.a == null ? null : Map(a.a))
                    .Where(x => x != null)
                    .ToList();
            }
        }

        private static DataLoadOptions LoadOptions()
        {
            var load = new DataLoadOptions();
            load.LoadWith<Acct_Memb_Account>(o => o.Acct_Memb_Acct_DCCs);
            return load;
        }

        /// <summary>
        /// The trimmed code is computed once, so every discount row carries the same AccountNumber
        /// as its account. IsActive is true when fStatus is null or 0. A null DCCID becomes 0, a
        /// null DCCMask takes the fixed default, and every discount row is exported as active.
        /// </summary>
        private static MembershipAccount Map(Acct_Memb_Account a)
        {
            var number = (a.AccountCode ?? "").Trim();
            return new MembershipAccount
            {
                AccountNumber = number,
                AccountName = (a.Name ?? "").Trim(),
                IsActive = (a.fStatus ?? 0) == 0,
                DefaultLimit = a.fAccountLimit == 1 ? a.AccountLimit : null,
                DiscountUniqueId = a.DiscountCodeID ?? 0,
                Comment = (a.txComment ?? "").Trim(),
                IsDccDiscountAboveCost = a.DiscountType == 1,
                Priority = a.Priority ?? 0,
                MembershipAccountDccs = a.Acct_Memb_Acct_DCCs.Select(d => new MembershipAccountDcc
                {
                    AccountNumber = number,
                    DccId = d.DCCID ?? 0,
                    Filter = d.DCCMask ?? 16711680,
                    PercentDiscount = d.Discount,
                    IsActive = true
                }).ToList()
            };
        }
    }
}
