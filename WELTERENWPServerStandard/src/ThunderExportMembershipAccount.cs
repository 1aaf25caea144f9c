/*
 * Reads membership account rows from the WinPrism entity view and builds ExportMembershipAccount
 * objects, each with its DCC discount entries. A waiting POS update of type 100, 222 or 10000
 * causes every row to be exported. Otherwise only accounts linked to a type-12 update whose Code
 * equals MemAcctId are exported. Errors are logged and counted, and the caller gets null.
 */
using System;
using System.Collections.Generic;
using System.Data.Entity;
using System.Linq;

namespace WELTEREN.WPServer.Standard
{
    internal class ThunderExportMembershipAccount : ThunderExportBase
    {
        public ThunderExportMembershipAccount(ThunderConfigPos config) : base(config) { }

        /// <summary>
        /// Returns a List&lt;ExportMembershipAccount&gt; as object; null means the view set was
        /// missing or an exception occurred, and an empty list means nothing matched.
        /// </summary>
        public override object GetData()
        {
            try
            {
                using (WinPrismEntities entities = new WinPrismEntities(Config.Db, ThunderConnection.Server.Main))
                {
                    if (entities.ThunderMembershipAccountVW == null) return null;

                    IQueryable<ThunderMembershipAccountVW> query;

                    // One waiting update of type 100, 222 or 10000 is enough; waiting types {12,
                    // 222} export all accounts.
                    if (Config.PosUpdatesWaiting.Any(posUpdateRow => posUpdateRow.Type == 100 || posUpdateRow.Type == 222 || posUpdateRow.Type == 10000))
                    {
                        query = entities.ThunderMembershipAccountVW;
                    }
                    else
                    {
                        // An account whose type-12 updates carry another Code is left out of the
                        // filtered export.
                        query =
                            entities.ThunderMembershipAccountVW.Where(
                                accountRow =>
                                accountRow.Pos_Update.Any(
                                    posUpdateRow =>
                                    posUpdateRow.Type == 12 &&
                                    posUpdateRow.Code == accountRow.MemAcctId));
                    }

                    List<ExportMembershipAccount> accounts = new List<ExportMembershipAccount>();

                    // The query and each row's DCC navigation are read here, while the context
                    // from the using block is still open.
                    foreach (ThunderMembershipAccountVW thunderMembershipAccountVw in query)
                    {
                        // Flags are true only when their column equals 1. A null DCC collection is
                        // passed on as null, and a null DCC Filter is cast from 0.
                        accounts.Add(
                            new ExportMembershipAccount
                                {
                                    Number = thunderMembershipAccountVw.Number,
                                    Name = thunderMembershipAccountVw.Name,
                                    IsActive = thunderMembershipAccountVw.IsActive == 1,
                                    DefaultLimit = thunderMembershipAccountVw.DefaultLimit,
                                    IsDelete = thunderMembershipAccountVw.IsDelete == 1,
                                    DiscountUniqueId = thunderMembershipAccountVw.DiscountUniqueId,
                                    IsDccDiscountAboveCost = thunderMembershipAccountVw.IsDccDiscountAboveCost == 1,
                                    AccountDccs = thunderMembershipAccountVw.ThunderMembershipAccountDCCVW == null ? null : thunderMembershipAccountVw.ThunderMembershipAccountDCCVW.Select(accountDcc => new ExportAccountDcc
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
                // The fixed message names this exporter ahead of the exception entry; ErrorCount
                // records the failure for the caller.
                Config.Log.LogError("ThunderExportMembershipAccount Exception in GetData()");
                Config.Log.LogError(e);
                ++ErrorCount;

                return null;
            }
        }
    }
}
