/*
 * Exports membership tiers with the accounts in each tier and their start and end dates. ExportAll
 * reads every tier ordered by code. ExportChanges reads the tiers named by pending updates for
 * this register, keeps removal rows and builds them from DeleteKey. LoadOptions and Map work as in
 * the account exports, one level deeper.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Exports the membership tiers with the accounts in each and their dates.
    /// </summary>
    public class MembershipTierExport
    {
        private readonly PosUpdateFilters _filters;

        public MembershipTierExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<MembershipTier> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                db.LoadOptions = LoadOptions();
                return db.Acct_Memb_Tiers.OrderBy(t => t.TierCode).ToList().Select(Map).ToList();
            }
        }

        /// <summary>
        /// Tiers changed (type 11, Code the MemTierID); a deleted one is sent by its code
        /// (DeleteKey).
        /// </summary>
        public List<MembershipTier> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                db.LoadOptions = LoadOptions();
                // GroupJoin with FirstOrDefault keeps an update even when its tier row is gone.
                // Such a row maps to null unless it is a removal, and the nulls are filtered out.
                return db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int)ThunderExportType.MembershipTier)
                    .GroupJoin(db.Acct_Memb_Tiers, u => u.Code, t => t.MemTierID, (u, t) => new { u, t = t.FirstOrDefault() })
                    .ToList()
                    .Select(a => a.u.fDelete == 1
                        ? new MembershipTier { IsDelete = true, Code = (a.u.DeleteKey ?? "").Trim(), Name = "" }
                        : a.t == null ? null : Map(a.t))
                    .Where(x => x != null)
                    .ToList();
            }
        }

        /// <summary>
        /// Loads two levels: each tier brings its details, and each detail brings its account, so
        /// Map reaches the account code without further queries.
        /// </summary>
        private static DataLoadOptions LoadOptions()
        {
            var load = new DataLoadOptions();
            load.LoadWith<Acct_Memb_Tier>(o => o.Acct_Memb_Tier_Details);
            load.LoadWith<Acct_Memb_Tier_Detail>(o => o.Acct_Memb_Account);
            return load;
        }

        private static MembershipTier Map(Acct_Memb_Tier t)
        {
            // IsActive requires fStatus 0. Each detail row yields one entry keyed by its account's
            // trimmed code, so an account listed twice in a tier appears twice.
            return new MembershipTier
            {
                Code = (t.TierCode ?? "").Trim(),
                Name = (t.Description ?? "").Trim(),
                IsActive = t.fStatus == 0,
                TierDetails = t.Acct_Memb_Tier_Details.Select(d => new MembershipTierDetail
                {
                    AccountNumber = (d.Acct_Memb_Account.AccountCode ?? "").Trim(),
                    StartDate = Util.Treat1970AsNull(d.StartDate),
                    EndDate = Util.Treat1970AsNull(d.EndDate)
                }).ToList()
            };
        }
    }
}
