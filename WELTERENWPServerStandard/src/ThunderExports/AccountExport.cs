/*
 * Turns agency rows from the Prism data context into register Account records, either for every
 * agency or only for those named by matching POS update rows. Both export methods open their own
 * context from the filter's connection, load each agency together with its discount-code and
 * non-merchandise rows, and pass each agency to Map while that context is still open. Map fills
 * the flat account fields, converts each discount-code row through the second Map overload, and
 * looks up fee codes for the non-merchandise rows. The filters object is kept for the instance's
 * lifetime and supplies the connection, location, the value masked against Pos_Flag, and the
 * last-record value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.WPServer.Standard.ThunderExports.Dto;

namespace WELTEREN.WPServer.Standard.ThunderExports
{
    public class AccountExport
    {
        private readonly PosUpdateFilters _filters;

        public AccountExport(PosUpdateFilters filters)
        {
            _filters = filters;
        }

        /// <summary>
        /// Returns one account per agency in AgencyNumber order; an empty agency table gives an
        /// empty list.
        /// </summary>
        public List<Account> ExportAll()
        {
            using (var context = new PrismDataContext(_filters.Connection))
            {
                // Rows are only read and never saved, so tracking is turned off; the load options
                // fetch each agency's discount codes and non-merchandise fees with the agency.
                context.ObjectTrackingEnabled = false;
                var loadOpts = new System.Data.Linq.DataLoadOptions();
                loadOpts.LoadWith<Acct_Agency>(a => a.Acct_Agency_DCCs);
                loadOpts.LoadWith<Acct_Agency>(a => a.Acct_Agency_NonMerches);
                context.LoadOptions = loadOpts;
                var accounts = (from a in context.Acct_Agencies
                                orderby a.AgencyNumber
                                select a).ToList();
                return accounts.Select(a => Map(a, context)).ToList();
            }
        }

        public List<Account> ExportChanges()
        {
            using (var context = new PrismDataContext(_filters.Connection))
            {
                context.ObjectTrackingEnabled = false;
                var loadOpts = new System.Data.Linq.DataLoadOptions();
                loadOpts.LoadWith<Acct_Agency>(a => a.Acct_Agency_DCCs);
                loadOpts.LoadWith<Acct_Agency>(a => a.Acct_Agency_NonMerches);
                context.LoadOptions = loadOpts;

                // Keeps account-type updates for this location whose Pos_Flag shares at least one
                // bit with PosNum (flag 6 with PosNum 4 gives 4, so the row stays) and for which
                // Util.Compare against LastRecord is not negative. The group join with
                // FirstOrDefault acts as a left join, so an update whose Code matches no AgencyID
                // still comes through with a null agency.
                var updates = context.Pos_Updates
                    .Where(u => u.LocationID == _filters.LocationId &&
                                (u.Pos_Flag & _filters.PosNum) > 0 &&
                                Util.Compare(_filters.LastRecord, u.tmDate) >= 0)
                    .Where(u => u.Type == (int)ThunderExportType.Account)
                    .GroupJoin(context.Acct_Agencies,
                    u => u.Code,
                    a => a.AgencyID,
                    (u, a) => new { u, a = a.FirstOrDefault() }
                    ).ToList();

                var accounts = new List<Account>();
                // Each update row yields at most one account in query order, so two updates for
                // the same code produce two entries, and a non-delete update whose agency is
                // missing adds nothing.
                foreach (var item in updates)
                {
                    // A deleted account carries only its trimmed delete key as the number, with
                    // empty strings and zero for the other values the register may expect.
                    if (item.u.fDelete == 1)
                    {
                        accounts.Add(new Account
                                         {
                                             IsDelete = true,
                                             Number = item.u.DeleteKey.Trim(),
                                             Name = string.Empty,
                                             DiscountUniqueId = string.Empty,
                                             TaxExemptId = string.Empty,
                                             TenderUniqueId = 0
                                         });
                    }
                    else if (item.a != null)
                    {
                        accounts.Add(Map(item.a, context));
                    }
                }
                return accounts;
            }
        }

        /// <summary>
        /// Builds one register account from an agency row; the context must still be open, because
        /// the tender lookup and fee-code queries run against it.
        /// </summary>
        public Account Map(Acct_Agency a, PrismDataContext context)
        {
            // Null fields fall back to defaults: no change limit gives 0, a null status counts as
            // active while any non-zero status is inactive, and a null discount code gives an
            // empty id; non-merchandise is allowed only for option 2 or 3.
            var account = new Account
            {
                Number = a.AgencyNumber.Trim(),
                Name = a.Name,
                DefaultLimit = 0.00m,
                IsTaxExempt = a.fTaxExempt == 1,
                TaxExemptId = (a.FedTaxNumber ?? "").Trim(),
                AccountType = a.AgencyTypeID,
                AllowChangeDue = a.fPermitChgDue == 1,
                MaxChangeDue = a.ChangeLimit ?? 0.00m,
                IsActive = (a.fStatus ?? 0) == 0,
                IsDccDiscountAboveCost = a.DiscountType == 1,
                DiscountUniqueId = ((a.DiscountCodeID == null) ? "" : a.DiscountCodeID.ToString()),
                TenderUniqueId = context.Get360ARTender(a.AgencyID),
                IsAllowNonMerch = (a.NonMerchOptID == 2 || a.NonMerchOptID == 3),
                IsDebit = a.fDebit == 1,
                IsRequireReferenceNumber = a.fRefRequired == 1
            };

            // The method group resolves to the one-argument overload below, so each loaded
            // discount-code row becomes an AccountDcc.
            account.AccountDccs = a.Acct_Agency_DCCs.Select(Map).ToList();

            // Fee codes are matched by description, so a description with no fee code adds nothing
            // and one matching several fee codes adds one entry per code.
            account.AccountNonMerches = a.Acct_Agency_NonMerches
                .Select(n =>
                            (from c in context.POS_Fee_Codes
                             where c.Description == n.FeeCodeDescr
                             select c).ToList())
                .SelectMany(f => f)
                .Select(f => new AccountNonMerch
                        {
                            AccountNumber = a.AgencyNumber.Trim(),
                            SpecialItemUniqueId = f.FeeCodeID
                        }).ToList();
            return account;
        }

        /// <summary>
        /// Reads the agency number back through the row's Acct_Agency reference; a missing DCCID
        /// becomes 0, a missing mask takes the fixed default, a missing discount becomes zero, and
        /// every row is marked active.
        /// </summary>
        public AccountDcc Map(Acct_Agency_DCC d)
        {
            var accountDcc = new AccountDcc
                                 {
                                     Number = d.Acct_Agency.AgencyNumber.Trim(),
                                     DccId = d.DCCID ?? 0,
                                     Filter = d.DCCMask ?? 16711680,
                                     PercentDiscount = d.Discount ?? 0.00m,
                                     IsActive = true
                                 };
            return accountDcc;
        }
    }
}
