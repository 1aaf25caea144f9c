/*
 * Builds account-balance records for a point of sale from agency-customer rows, either for every
 * qualifying account or only for those named by matching update rows. Both export methods open
 * their own data context on the connection held in the shared filter object and turn off change
 * tracking. They eager-load each row's agency and customer, then pass every kept row through Map.
 * Accounts whose agency type is 5, and customers flagged as gift certificates, are left out of
 * both results.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class PosUpdateFilters
    {
        public int PosId { get; set; }
        public int LocationId { get; set; }
        /// <summary>
        /// Used as a bit mask against each update row's Pos_Flag, and a row is kept when any bit
        /// overlaps; for example, PosNum 4 matches Pos_Flag 6 but not 3.
        /// </summary>
        public int PosNum { get; set; }
        /// <summary>
        /// Passed with each update row's tmDate to Util.Compare, and only rows where the result is
        /// zero or more are exported.
        /// </summary>
        public System.Data.Linq.Binary LastRecord { get; set; }
        public System.Data.SqlClient.SqlConnection Connection { get; set; }
        public System.Data.SqlClient.SqlConnection SecurityConnection { get; set; }

        /// <summary>
        /// POS_Update types of the agreement texts; the numbers are those of ThunderExportType
        /// (Agreement, DigitalTextInstruction).
        /// </summary>
        public enum UpdateType
        {
            WarrantyText = 9,
            DigitalInstructionText = 50
        }
    }

    public class CustomerAccountBalanceExport
    {
        private readonly PosUpdateFilters _filters;

        public CustomerAccountBalanceExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        /// <summary>
        /// This is used to export ALL of the accounts instead of only the ones that changed
        /// </summary>
        /// <returns></returns>
        public List<AccountBalance> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false; 
                var load = new System.Data.Linq.DataLoadOptions();
                load.LoadWith<Acct_Agency_Customer>(o => o.Acct_Agency);
                load.LoadWith<Acct_Agency_Customer>(o => o.Customer_Table);
                db.LoadOptions = load;
                // ToList runs the filters in SQL before Map runs in memory, and the result is then
                // sorted by customer number and then by account number.
                return db.Acct_Agency_Customers.Where(a => a.Acct_Agency != null && a.Acct_Agency.AgencyTypeID != 5)
            .Where(a => a.Customer_Table != null && (a.Customer_Table.fARGiftCertificate != 1) && (a.Customer_Table.CustomerID > 0))
            .ToList().Select(Map).OrderBy(x => x.CustomerNumber).ThenBy(x => x.AccountNumber).ToList();
            }
        }

        /// <summary>
        /// This is called to export the accounts that have changed from the fLastRecord update table
        /// </summary>
        /// <returns></returns>
        public List<AccountBalance> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;
                var load = new System.Data.Linq.DataLoadOptions();
                load.LoadWith<Acct_Agency_Customer>(o => o.Acct_Agency);
                load.LoadWith<Acct_Agency_Customer>(o => o.Customer_Table);
                db.LoadOptions = load;
                // The GroupJoin keeps every matching update row even when no account matches its
                // Code, taking at most one account for each row.
                return db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (byte)WELTEREN.WPServer.Standard.Helpers.PosUpdateType.PU_AGENCY)
                    .GroupJoin(db.Acct_Agency_Customers, u => u.Code, a => a.AgencyCustID, (u, a) => new { u, a = a.FirstOrDefault() })
                    .Where(a => a.u.fDelete == 1 || ((a.a.Acct_Agency != null && a.a.Acct_Agency.AgencyTypeID != 5) && (a.a.Customer_Table != null && a.a.Customer_Table.fARGiftCertificate != 1)))
                    .ToList().Select(a => a.u.fDelete == 1 ? new AccountBalance()
                {
                    IsDelete = true,
                    CustomerNumber = a.u.DeleteKey.Substring(0, 25).TrimEnd(),
                    AccountNumber = a.u.DeleteKey.Substring(25).Trim()
                } : a.a == null ? null : Map(a.a)).Where(x => x != null).ToList();
            }
        }

        private AccountBalance Map(Acct_Agency_Customer aac)
        {
            var balance = new AccountBalance();
            balance.CustomerNumber = (aac.Customer_Table.AccountNumber ?? "").TrimEnd();
            balance.AccountNumber = (aac.Acct_Agency.AgencyNumber ?? "").Trim();
            balance.Balance = aac.TotalBalance ?? 0.00M;
            // The limit stays null unless fSetCredLimit is 1, and in that case a missing
            // CreditLimit is sent as 0.
            balance.Limit = (aac.fSetCredLimit == 1) ? (aac.CreditLimit ?? 0.00M) : (decimal?)null;
            balance.IsActive = (aac.fStatus == 1);
            balance.Starts = Util.Treat1970AsNull(aac.StartDate);
            balance.Expires = Util.Treat1970AsNull(aac.ExpDate);
            return balance;
        }
    }
}
