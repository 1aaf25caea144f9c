/*
 * Produces each customer's balance on a membership account. ExportAll reads every
 * customer-to-account link, and ExportChanges reads only those named by pending updates for this
 * register. Both switch off tracking and install LoadOptions before querying, so each link arrives
 * with its account and customer, and both turn links into AccountBalance through Map.
 */
using System.Collections.Generic;
using System.Data.Linq;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    /// <summary>
    /// Exports the balances of the customers on membership accounts.
    /// </summary>
    public class MembershipAccountBalanceExport
    {
        private readonly PosUpdateFilters _filters;

        public MembershipAccountBalanceExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<AccountBalance> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                db.LoadOptions = LoadOptions();
                // Links whose customer has CustomerID 0 or below are left out. Sorting happens
                // after Map, so it uses the trimmed numbers.
                return db.Acct_Memb_Acct_Custs
                    .Where(a => a.Customer_Table.CustomerID > 0)
                    .ToList()
                    .Select(Map)
                    .OrderBy(x => x.CustomerNumber)
                    .ThenBy(x => x.AccountNumber)
                    .ToList();
            }
        }

        /// <summary>
        /// Balances changed (type 13, Code the Acct_Memb_Acct_Cust row); a removed one is sent
        /// by its DeleteKey, the customer number in its first 25 characters and the account
        /// number after them.
        /// </summary>
        public List<AccountBalance> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                db.LoadOptions = LoadOptions();
                // Unlike the item queries, this keeps removal rows (fDelete 1). GroupJoin with
                // FirstOrDefault acts as a left join, so a removal still comes through after its
                // link row is gone, while a live update with no link row maps to null and is
                // dropped. DeleteKey must hold at least 25 characters. For example, "C100" padded
                // to 25 and followed by "GOLD" gives CustomerNumber C100 and AccountNumber GOLD.
                return db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int)ThunderExportType.MembershipAcctBalance)
                    .GroupJoin(db.Acct_Memb_Acct_Custs, u => u.Code, a => a.MemAcctCustID, (u, a) => new { u, a = a.FirstOrDefault() })
                    .ToList()
                    .Select(a => a.u.fDelete == 1
                        ? new AccountBalance
                        {
                            IsDelete = true,
                            CustomerNumber = a.u.DeleteKey.Substring(0, 25).TrimEnd(),
                            AccountNumber = a.u.DeleteKey.Substring(25).Trim()
                        }
                        : a.a == null ? null : Map(a.a))
                    .Where(x => x != null)
                    .ToList();
            }
        }

        /// <summary>
        /// Loads the account and customer with each link in the same query, so Map can read them
        /// without issuing a query per row.
        /// </summary>
        private static DataLoadOptions LoadOptions()
        {
            var load = new DataLoadOptions();
            load.LoadWith<Acct_Memb_Acct_Cust>(o => o.Acct_Memb_Account);
            load.LoadWith<Acct_Memb_Acct_Cust>(o => o.Customer_Table);
            return load;
        }

        private static AccountBalance Map(Acct_Memb_Acct_Cust mac)
        {
            // Limit is null unless fAccountLimit is 1, and it is 0 when the flag is set but the
            // amount is null. IsActive requires fStatus 1, whereas the account export treats
            // fStatus 0 as active.
            return new AccountBalance
            {
                CustomerNumber = (mac.Customer_Table.AccountNumber ?? "").TrimEnd(),
                AccountNumber = (mac.Acct_Memb_Account.AccountCode ?? "").Trim(),
                Balance = mac.TotalBalance ?? 0.00M,
                Limit = mac.fAccountLimit == 1 ? mac.AccountLimit ?? 0.00M : (decimal?)null,
                IsActive = mac.fStatus == 1,
                Starts = Util.Treat1970AsNull(mac.StartDate),
                Expires = Util.Treat1970AsNull(mac.ExpDate)
            };
        }
    }
}
