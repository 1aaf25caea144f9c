/*
 * Looks up the membership setup row for the configured register, falling back to the shared row,
 * and returns it as a one-entry list of ExportPosMembership; when neither row exists or the lookup
 * throws, it returns null.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// Exports a single membership setup entry for this register.
    /// </summary>
    internal class ThunderExportMemberSetup : ThunderExportBase
    {
        public ThunderExportMemberSetup(ThunderConfigPos config) : base(config) { }

        public override object GetData()
        {
            try
            {
                // The context is disposed when the using block exits, including on the return
                // inside it.
                using (WinPrismEntities entities = new WinPrismEntities(Config.Db, ThunderConnection.Server.Main))
                {
                    // Uses the row for this register; the shared row with POSID 0 is used only
                    // when no register-specific row exists.
                    var memberSetup = entities.Acct_Memb_Setup.FirstOrDefault(setupRow => setupRow.POSID == Config.PosId)
                                      ?? entities.Acct_Memb_Setup.FirstOrDefault(setupRow => setupRow.POSID == 0);

                    if (memberSetup == null) return null;

                    var posMemberships = new List<ExportPosMembership>();
                    posMemberships.Add(new ExportPosMembership
                        {
                            PosId = Config.PosId,
                            IsTiered = memberSetup.fNonTiered == 0,
                            DiscountUniqueId = Convert.ToString(memberSetup.DiscID ?? 0)
                        });

                    return posMemberships;
                }
            }
            catch (Exception e)
            {
                Config.Log.LogError("ThunderExportMemberSetup Exception in GetData()");
                Config.Log.LogError(e);
                // Failures return null just as a missing row does, so only ErrorCount tells the
                // two apart.
                ++ErrorCount;
            }

            return null;
        }
    }
}
