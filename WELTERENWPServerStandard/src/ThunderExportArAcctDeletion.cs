/*
 * Builds the list of agency accounts to export for insert or delete handling on the point of sale.
 * It reads ThunderAccountVW through a WinPrismEntities context, copies each account into an
 * ExportArAccountDeletion, and returns the list. It returns null when the view set is missing, and
 * also when anything throws, after logging the error and raising ErrorCount.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.IO;


namespace WELTEREN.WPServer.Standard
{
    class ThunderExportArAcctDeletion : ThunderExportBase
    {
        public ThunderExportArAcctDeletion(ThunderConfigPos config) : base(config)
        {
        }

        public override object GetData()
        {
            try
            {
                using (var db = new WinPrismEntities(Config.Db, ThunderConnection.Server.Main))
                {
                    // Checking for an existing row. if it exists we dont need to check for missing rows
                    if (db.ThunderAccountVW == null)
                    {
                        return null;
                    }

                    // If any waiting update already has the AccountInsertDelete type, every
                    // account is exported; otherwise only accounts with no such linked Pos_Update
                    // whose Code is their AgencyId.
                    IQueryable<ThunderAccountVW> thunderAccounts = Config.PosUpdatesWaiting.Any(posUpdateRow => posUpdateRow.Type == (int)ExportType.AccountInsertDelete)
                        ? db.ThunderAccountVW
                        : db.ThunderAccountVW.Where(accountRow => !accountRow.Pos_Update.Any(posUpdateRow => posUpdateRow.Type == (int)ExportType.AccountInsertDelete && posUpdateRow.Code == accountRow.AgencyId));

                    List<ExportArAccountDeletion> l = new List<ExportArAccountDeletion>();
                    foreach(ThunderAccountVW t in thunderAccounts)
                    {
                        // A number of up to 25 characters fills both Number and Name; a
                        // 30-character number gives Number its first 24 characters and Name the
                        // last 5, both trimmed.
                        l.Add(new ExportArAccountDeletion
                        {
                            Number = t.Number.Length <= 25 ? t.Number : t.Number.Substring(0, 24).Trim(),
                            Name = t.Number.Length <= 25 ? t.Number : t.Number.Substring(25, t.Number.Length - 25).Trim(),
                            IsActive = t.IsActive == 1,
                            IsDelete = t.IsDelete == 1,
                            AgencyId = t.AgencyId
                        });
                    }
                    return l;
                }
            }
            catch (Exception e)
            {
                Config.Log.LogError("ThunderExportAccount Exception in GetData()");
                Config.Log.LogError(e);
                ErrorCount++;
                return null;
            }
        }

    }
}
