using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;

namespace WELTEREN.WPServer.Common
{
    /// <summary>
    /// Base of the file exports: each activation starts a transfer, runs ImportExport and sets
    /// the transfer to Success, or to Error when it throws.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public abstract class ExportBase : ServicePeriodic
    {
        protected abstract void ImportExport();

        protected override void OnActivate(int nRoutingId)
        {
            base.OnActivate(nRoutingId);
            try
            {
                if (!WebSetTranStatus(StatusTypes.Processing, true))
                    return;
                ImportExport();
                WebSetTranStatus(StatusTypes.Success, false);
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                WebSetTranStatus(StatusTypes.Error, false);
            }
        }

        /// <summary>
        /// Writes the rows of the stored procedure named by the routing parameter Procedure, tab
        /// separated under a line of column names, to the file Prefix + yyyyMMddHHmmss + ".txt" in
        /// the folder given by the routing parameter ExportDirectory.
        /// </summary>
        protected void Export()
        {
            string file = Path.Combine(Data.GetParamString("ExportDirectory"), Prefix + DateTime.Now.ToString("yyyyMMddHHmmss") + ".txt");
            using (var conn = new SqlConnection(Connection))
            {
                conn.Open();
                var cmd = new SqlCommand(Data.GetParamString("Procedure"), conn) { CommandType = CommandType.StoredProcedure };
                using (var rdr = cmd.ExecuteReader())
                using (var writer = new StreamWriter(file))
                {
                    var values = new object[rdr.FieldCount];
                    writer.WriteLine(string.Join("\t", Enumerable.Range(0, rdr.FieldCount).Select(rdr.GetName)));
                    while (rdr.Read())
                    {
                        rdr.GetValues(values);
                        writer.WriteLine(string.Join("\t", values));
                    }
                }
            }
            Log.WriteLog("Exported " + file, EventLogEntryType.Information);
        }
    }
}
