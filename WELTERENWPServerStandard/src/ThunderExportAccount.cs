/*
 * Reads account rows from the WinPrism entity view and turns them into ExportAccount objects, each
 * carrying its DCC discount entries. If any waiting POS update has type 100, 203 or 10000, every
 * row of the view is exported. Otherwise only accounts with a linked type-6 update whose Code
 * equals the account's AgencyId are exported. Integer flag columns become booleans by comparing
 * with 1. Failures are logged and counted in ErrorCount, and the caller gets null instead of an
 * exception.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace WELTEREN.WPServer.Standard
{
    internal class ThunderExportAccount : ThunderExportBase
    {
        public ThunderExportAccount(ThunderConfigPos config) : base(config) { }

        /// <summary>
        /// Returns a List&lt;ExportAccount&gt; as object. It returns null when the view set is
        /// missing or any step throws. An empty list means the query matched no account.
        /// </summary>
        public override object GetData()
        {
            try
            {
                // The context lives only inside this using block, so the query and each row's DCC
                // collection must be read before it ends, as the loop below does.
                using (WinPrismEntities entities = new WinPrismEntities(Config.Db, ThunderConnection.Server.Main))
                {
                    if (entities.ThunderAccountVW == null) return null;

                    IQueryable<ThunderAccountVW> query;

                    // One waiting update of these types is enough to switch to a full export:
                    // waiting types {6, 203} export every account, while {6} alone uses the
                    // filtered query.
                    if (Config.PosUpdatesWaiting.Any(posUpdateRow => posUpdateRow.Type == 100 || posUpdateRow.Type == 203 || posUpdateRow.Type == 10000))
                    {
                        query = entities.ThunderAccountVW;
                    }
                    else
                    {
                        // An account whose only type-6 updates carry a Code other than its
                        // AgencyId is left out of the filtered export.
                        query =
                            entities.ThunderAccountVW.Where(
                                accountRow =>
                                accountRow.Pos_Update.Any(
                                    posUpdateRow =>
                                    posUpdateRow.Type == 6 &&
                                    posUpdateRow.Code == accountRow.AgencyId));
                    }

                    List<ExportAccount> accounts = new List<ExportAccount>();

                    // Enumerating the query runs it against the database; each row's DCC
                    // navigation is then read through the same open context.
                    foreach (ThunderAccountVW thunderAccountVw in query)
                    {
                        // A flag is true only when its column is exactly 1, so a value of 2 gives
                        // false. A null DCC collection stays null rather than becoming an empty
                        // list. A null DCC Filter is cast from 0.
                        accounts.Add(
                            new ExportAccount
                                {
                                    Number = thunderAccountVw.Number,
                                    Name = thunderAccountVw.Name,
                                    DefaultLimit = thunderAccountVw.DefaultLimit,
                                    IsTaxExempt = thunderAccountVw.IsTaxExempt == 1,
                                    TaxExemptId = thunderAccountVw.TaxExemptId,
                                    AccountTypeId = thunderAccountVw.AccountTypeID,
                                    AllowChangeDue = thunderAccountVw.AllowChangeDue == 1,
                                    MaxChangeDue = thunderAccountVw.MaxChangeDue,
                                    IsActive = thunderAccountVw.IsActive == 1,
                                    DiscountUniqueId = thunderAccountVw.DiscountUniqueId,
                                    IsDccDiscountAboveCost = thunderAccountVw.IsDccDiscountAboveCost == 1,
                                    IsDelete = thunderAccountVw.IsDelete == 1,
                                    TenderUniqueId = thunderAccountVw.TenderUniqueId,
                                    IsAllowNonMerch = thunderAccountVw.IsAllowNonMerch == 1,
                                    IsDebit = thunderAccountVw.IsDebit == 1,
                                    AccountDccs = thunderAccountVw.ThunderAccountDCCVW == null ? null : thunderAccountVw.ThunderAccountDCCVW.Select(accountDcc => new ExportAccountDcc
                                    {
                                        DccId = accountDcc.DccId,
                                        Filter = (ExportAccountDcc.DccFilter)(accountDcc.Filter == null ? 0 : accountDcc.Filter.Value),
                                        PercentDiscount = accountDcc.PercentDiscount,
                                        IsActive = accountDcc.IsActive == 1
                                    }).ToList()
                                });
                    }

                    return accounts;
                }
            }
            catch (Exception e)
            {
                // The fixed message comes first so the exception entry that follows can be matched
                // to this exporter. Raising ErrorCount is the only sign left for the caller
                // besides the null result.
                Config.Log.LogError("ThunderExportAccount Exception in GetData()");
                Config.Log.LogError(e);
                ++ErrorCount;

                return null;
            }
        }
    }
}
