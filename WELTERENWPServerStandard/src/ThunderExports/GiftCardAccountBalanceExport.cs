/*
 * Builds gift card balance records from account-agency-customer rows, either as a full snapshot or
 * as the changes logged in the POS update table. Both entry points open their own data context
 * from the filters' connection, turn off tracking and eager-load each row's agency and customer.
 * Qualifying rows then pass through the shared Map projection. The change path also emits bare
 * delete records cut from a fixed-width delete key.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard;
using System.ServiceModel;
using WELTEREN.Utility;
using System.Xml.Linq;
using System.Data.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class GiftCardAccountBalanceExport
    {
        /// <summary>
        /// Supplies the connection, location, POS flag mask and last-record marker that both
        /// exports read.
        /// </summary>
        private readonly PosUpdateFilters _filters;

        public GiftCardAccountBalanceExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        public List<AccountBalance> ExportAll()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;

                // Eager loading both relations lets the filters and Map read them from the same
                // query instead of loading each one later.
                var opts = new DataLoadOptions();
                opts.LoadWith<Acct_Agency_Customer>(o => o.Acct_Agency);
                opts.LoadWith<Acct_Agency_Customer>(o => o.Customer_Table);
                db.LoadOptions = opts;

                // Every row is fetched before the in-memory filters run. Kept rows need agency
                // type 5, gift certificate flag 1 and a positive customer id.
                return db.Acct_Agency_Customers
                    .ToList()
                    .Where(a => a.Acct_Agency != null && a.Acct_Agency.AgencyTypeID == 5)
                    .Where(a => a.Customer_Table != null && a.Customer_Table.fARGiftCertificate == 1 && a.Customer_Table.CustomerID > 0)
                    .Select(Map)
                    .OrderBy(x => x.CustomerNumber)
                    .ThenBy(x => x.AccountNumber)
                    .ToList();
            }
        }

        public List<AccountBalance> ExportChanges()
        {
            using (var db = new PrismDataContext(_filters.Connection))
            {
                db.ObjectTrackingEnabled = false;

                var opts = new DataLoadOptions();
                opts.LoadWith<Acct_Agency_Customer>(o => o.Acct_Agency);
                opts.LoadWith<Acct_Agency_Customer>(o => o.Customer_Table);
                db.LoadOptions = opts;

                // Keeps this location's balance updates whose POS flag shares a bit with PosNum
                // (for example, 6 & 2 = 2 passes) and that pass Util.Compare against LastRecord,
                // then left-joins each update's code to an account row.
                var updates = db.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId && (u.Pos_Flag & _filters.PosNum) > 0 && Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int)ThunderExportType.ArAccountBalance) // effects giftcard kind of balance exports
                    // effects any giftcard account updates
                    .GroupJoin(db.Acct_Agency_Customers,
                        u => u.Code,
                        a => a.AgencyCustID,
                        (u, a) => new { u, a = a.FirstOrDefault() })
                    .Where(a => a.u.fDelete == 1 || ((a.a.Acct_Agency != null && a.a.Acct_Agency.AgencyTypeID == 5) && (a.a.Customer_Table != null && a.a.Customer_Table.fARGiftCertificate == 1)))
                    .ToList()
                    .Select(a =>
                    {
                        // Deletes need no live row. The key holds the customer number in its first
                        // 25 characters and the account number after them.
                        if (a.u.fDelete == 1)
                        {
                            return new AccountBalance
                            {
                                IsDelete = true, 
                                CustomerNumber = a.u.DeleteKey.Substring(0, 25).TrimEnd(), 
                                AccountNumber = a.u.DeleteKey.Substring(25).Trim()
                            };
                        }
                        
                        // A non-delete update with no joined account row becomes null and is
                        // dropped by the next Where.
                        if (a.a != null)
                            return Map(a.a);
                        
                        return null;
                    })
                    .Where(x => x != null)
                    .ToList();

                return updates;
            }
        }

        /// <summary>
        /// Defaults a missing balance to 0 and gives a limit only when fSetCredLimit is 1. Treats
        /// fStatus 1 as active and expects both eager-loaded relations to be present.
        /// </summary>
        private AccountBalance Map(Acct_Agency_Customer aac)
        {
            return new AccountBalance
            {
                CustomerNumber = (aac.Customer_Table.AccountNumber ?? "").TrimEnd(),
                AccountNumber = (aac.Acct_Agency.AgencyNumber ?? "").Trim(),
                Balance = aac.TotalBalance ?? 0.00M,
                Limit = aac.fSetCredLimit == 1 ? aac.CreditLimit ?? 0.00M : (decimal?)null,
                IsActive = aac.fStatus == 1,
                Starts = Util.Treat1970AsNull(aac.StartDate),
                Expires = Util.Treat1970AsNull(aac.ExpDate)
            };
        }
    }
}
