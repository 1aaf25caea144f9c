/*
 * Reads the database update value for the point of sale from the first column of the first
 * returned row. It returns null when no row comes back or the value is not a boxed int.
 */
using System;
using System.Data;

namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// Needed to process the ThunderExportTypeDataBaseUpdate request on thunder block
    /// </summary>
    class ThunderExportDatabaseUpdgrade : ThunderExportBase
    {
        public ThunderExportDatabaseUpdgrade(ThunderConfigPos config) : base(config)
        {
        }

        public override object GetData()
        {
            DataTable table = GetWinPrismData(ThunderExportType.SendDBUpdateToPOS);
            if (table == null || table.Rows.Count == 0)
            {
                return null;
            }
            
            try
            {
                return (int)table.Rows[0][0];
            }
            catch (Exception e)
            {
                // Logs the error but leaves ErrorCount unchanged.
                Config.Log.LogError(e);
                return null;
            }
        }
    }
}
