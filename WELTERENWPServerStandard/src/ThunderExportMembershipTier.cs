/*
 * Builds the membership tier export from the database tier view, turning each row and its detail
 * rows into export objects. GetData opens its own database context and picks either every tier or
 * only the flagged ones, based on the waiting updates in Config. It then returns the list, or null
 * if there is nothing to read or a failure occurs.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace WELTEREN.WPServer.Standard
{

    internal class ThunderExportMembershipTier : ThunderExportBase
    {

        public ThunderExportMembershipTier(ThunderConfigPos config) : base(config)
        {

        }
        
        /// <summary>
        /// Gets the Data to export
        /// any and all Exceptions need to be handled here
        /// </summary>
        public override Object GetData()
        {
            
            try
            {

                using (var db = new WinPrismEntities(Config.Db, ThunderConnection.Server.Main))
                {
                    // A missing view is treated as nothing to export and yields null rather than
                    // an empty list.
                    if (db.ThunderMembershipTierVW == null)
                        return null;

                    // If any waiting update has type 100, 221 or 10000, every tier is exported.
                    // Otherwise only tiers are kept whose own Pos_Update rows include a type 11
                    // entry whose Code equals the tier's MemTierId.
                    var membershipTierVw = Config.PosUpdatesWaiting.Any(posUpdateRow => posUpdateRow.Type == 100 || posUpdateRow.Type == 221 || posUpdateRow.Type == 10000) ?
                        db.ThunderMembershipTierVW :
                        db.ThunderMembershipTierVW.Where(tierRow => tierRow.Pos_Update.Any(posUpdateRow => posUpdateRow.Type == 11 && posUpdateRow.Code == tierRow.MemTierId));

                    var tierList = new List<ExportMembershipTier>();

                    foreach (var row in membershipTierVw)
                    {
                        // IsActive is true only for a stored 1, so 0 or 2 both give false. A tier
                        // whose detail collection is null gets null TierDetails, not an empty
                        // list.
                        tierList.Add(new ExportMembershipTier()
                                         {
                                             Code = row.Code,
                                             Name = row.Name,
                                             IsActive = row.IsActive == 1,
                                             TierDetails = row.ThunderMembershipTierDetailVW != null ? 
                                                row.ThunderMembershipTierDetailVW.Select(tierDetail => new ExportTierDetail
                                                        {
                                                            AccountNumber = tierDetail.AccountNumber,
                                                            StartDate = tierDetail.StartDate,
                                                            EndDate = tierDetail.EndDate
                                                        }).ToList() : null
                                         });
                        
                    }

                    return tierList;
                }

            }
            catch (Exception ex)
            {
                Config.Log.LogError("ThunderExportMembershipTier Exception in GetData()");
                Config.Log.LogError(ex);
                // Each failure adds one to ErrorCount before null is returned.
                ErrorCount++;
                return null;
            }
            
        }

       
    }
}
