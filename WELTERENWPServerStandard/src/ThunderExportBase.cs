/*
 * Gives each Thunder export its shared configuration, an error counter and a stored-procedure
 * reader. Subclasses implement GetData, usually by calling GetWinPrismData with their export type,
 * which returns the first result table or null. They log failures through Config.Log and decide
 * themselves whether to raise ErrorCount.
 */
#region

using System;
using System.Data;
using System.Data.SqlClient;

#endregion

namespace WELTEREN.WPServer.Standard
{
    public abstract class ThunderExportBase : IDisposable
    {
        protected readonly ThunderConfigPos Config;
        public int ErrorCount;

        protected ThunderExportBase(ThunderConfigPos config)
        {
            Config = config;
        }

        /// <summary>
        ///     Gets data from the WinPrism Store Data Base
        /// </summary>
        /// <returns>The posupdate data we need to send to the POS</returns>
        public abstract object GetData();

        /// <summary>
        ///     Gets the raw export data from the WinPrism database
        /// </summary>
        /// <returns></returns>
        protected virtual DataTable GetWinPrismData(ThunderExportType exportType)
        {
            try
            {
                // get records from the database
                string spname = (Config.IsDistributedDb ? "wpics.Prism.dbo." : "") + "ThunderExport";
                // The procedure name gains the wpics.Prism.dbo. prefix when the database is
                // distributed; a timeout of 0 lets the call run without a time limit.
                using (var cmd = new SqlCommand(spname, Config.GetSqlConnection())
                {
                    CommandType = CommandType.StoredProcedure,
                    CommandTimeout = 0
                })
                {
                    cmd.Parameters.Add(new SqlParameter("@POSID", Config.PosId));
                    cmd.Parameters.Add(new SqlParameter("@Type", (int)exportType));
                    cmd.Parameters.Add(new SqlParameter("@strLastRecord", Config.LastPosUpdateTimeStamp));
                    var adapter = new SqlDataAdapter(cmd);
                    var ds = new DataSet();
                    int rows = adapter.Fill(ds);
                    // Zero filled rows give null rather than an empty table, and any further
                    // result tables are ignored.
                    return rows <= 0 ? null : ds.Tables[0];
                }
            }
            catch (Exception e)
            {
                // Logs and returns null without raising ErrorCount, leaving that to the calling
                // export.
                Config.Log.LogError("ThunderExportBase Exception in PosUpdateGetTable()");
                Config.Log.LogError(e);
                return null;
            }
        }

        public void Dispose()
        {
        }

        /// <summary>
        /// Blank or null input gives null, "NF" after trimming gives "NL", and any other value
        /// comes back trimmed, so " ON " becomes "ON".
        /// </summary>
        public string ThunderExportStateAbbreviationMapping(string stateAbbreviation)
        {
            if (stateAbbreviation == null || stateAbbreviation.Trim() == "")
            {
                return null;
            }
            if (stateAbbreviation.Trim() == "NF")
            {
                return "NL";
            }
            return stateAbbreviation.Trim();
        }
    }
}
