/*
 * Builds a single unique-id table update named "Discount" from this point of sale's
 * Discount_Codes_Location rows, pairing each row's DiscLocID as the previous id with its DiscID as
 * the new id. The query runs in a WinPrismEntities context that is disposed before return.
 * Failures are logged, counted in ErrorCount and give null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using WELTEREN.IO;

namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// class for processing the winprism Discount_Codes_Location table
    /// </summary>
    class ThunderExportUniqueIdUpdate : ThunderExportBase
    {
        #region Public Constructors
        /// <summary>
        /// constructor, set parent values
        /// </summary>
        /// <param name="config"></param>
        public ThunderExportUniqueIdUpdate(ThunderConfigPos config) : base(config)
        {
        }
        #endregion

        #region Public Methods
        /// <summary>
        /// data build for the unique ID table
        /// </summary>
        /// <returns></returns>
        public override object GetData()
        {
            try
            {
                using (var db = new WinPrismEntities(Config.Db, ThunderConnection.Server.Main))
                {
                    // Rows whose POSID is null never equal Config.PosId, so they are left out; the
                    // query runs when the foreach enumerates it.
                    IQueryable<Discount_Codes_Location> discountCodesLocationRows = from discountRow in db.Discount_Codes_Location
                                                                                    where discountRow.POSID == Config.PosId
                                                                                    select discountRow;
                    ExportUniqueIdTableUpdate idTableDiscounts = new ExportUniqueIdTableUpdate { Table = "Discount" };
                    foreach (Discount_Codes_Location discountCodesLocationRow in discountCodesLocationRows)
                    {
                        // DiscLocID 12 and DiscID 7 give the pair "12" to "7"; a null DiscID
                        // becomes an empty string through Convert.ToString.
                        idTableDiscounts.UniqueIds.Add(new ExportUniqueId
                        {
                            PreviousId = Convert.ToString(discountCodesLocationRow.DiscLocID),
                            NewId = Convert.ToString(discountCodesLocationRow.DiscID)
                        });
                    }
                    // The list comes back even when no row matched, holding the one table with no
                    // ids added.
                    return new List<ExportUniqueIdTableUpdate>
                               {
                                   idTableDiscounts
                               };
                }
            }
            catch (Exception e)
            {
                Config.Log.LogError("ThunderExportUniqueIdUpdate Exception in GetData()");
                Config.Log.LogError(e);
                ErrorCount++;
                return null;
            }
        }
        #endregion
    }
}
