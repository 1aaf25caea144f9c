/*
 * Loads the settings the export needs from SQL Server. It first reads the POS id and the import
 * and export directories from system parameters. It then gets that POS's location and Pos_Flag bit
 * from POS_Setup, and finally the newest matching POS_Update timestamp. One lazily created
 * SqlConnection is shared by every query and reopened when it is found closed. Initialize must run
 * before the public fields are read. It returns false when the connection fails or a required
 * value is missing or not positive, and rethrows database errors after logging them.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using WELTEREN.WPServer.Common;
using SelvaNix;

namespace WELTEREN.WPServer.Standard
{
    internal class ThunderExportConfig : IDisposable
    {
        private readonly string _sqlConnectionString;
        /// <summary>
        /// Created on first use by GetSqlConnection and reused for every later query of this
        /// instance.
        /// </summary>
        private SqlConnection _sqlConnection;
        private readonly ServerLog _log;

        public int PosId;
        public string ExportDirectory;
        public string ImportDirectory;

        public int LocationId;
        /// <summary>
        /// Holds a bit mask, not the POS number: POS_Setup returns 2^(POSNum-1), so POSNum 3 is
        /// stored as 4 and tested against Pos_Flag with a bitwise AND.
        /// </summary>
        public int PosNum;
        /// <summary>
        /// Newest tmDate, read as bytes, of the updates for this location and POS bit. When nothing
        /// matches, max returns NULL, the as cast yields null, and the SqlBinary is built from
        /// null.
        /// </summary>
        public System.Data.SqlTypes.SqlBinary LastRecord;

        private readonly List<int> _updateTypesSupported = new List<int>();
        public List<int> _updateTypesToDo = new List<int>();

        public ThunderExportConfig(string sqlConnectionString, ServerLog log)
        {
            _sqlConnectionString = sqlConnectionString;
            _log = log;
        }

        /// <summary>
        /// Returns the shared connection, opening it if its state is Closed. If creating or opening
        /// fails, it logs the error and returns null, which Initialize checks before anything else
        /// runs.
        /// </summary>
        private SqlConnection GetSqlConnection()
        {
            try
            {
                if (_sqlConnection == null) _sqlConnection = new SqlConnection(_sqlConnectionString);
                if (_sqlConnection.State == ConnectionState.Closed) _sqlConnection.Open();

                return _sqlConnection;
            }
            catch (Exception e)
            {
                _log.WriteLog(e);
                return null;
            }
        }

        /// <summary>
        /// The three steps depend on each other in order: PosId selects the POS_Setup row, and that
        /// row's LocationId and bit drive the POS_Update query.
        /// </summary>
        private bool GetSystemParameters()
        {
            try
            {
                PosId = Convert.ToInt32(GlobalFunctions.GetSystemParameter(GetSqlConnection(), 18000, 0));
                ImportDirectory = GlobalFunctions.GetSystemParameter(GetSqlConnection(), 18001, 0);
                ExportDirectory = GlobalFunctions.GetSystemParameter(GetSqlConnection(), 18002, 0);

                // An empty directory or a non-positive PosId stops here, before POS_Setup is
                // queried.
                if (PosId <= 0 || ImportDirectory.Length == 0 || ExportDirectory.Length == 0)
                {
                    _log.WriteLog("Config: Did not get WPServer Parameter/s.", System.Diagnostics.EventLogEntryType.Error);
                    return false;
                }

                // power(2, POSNum - 1) turns the POS number into its Pos_Flag bit: POSNum 1 gives
                // 1, and POSNum 4 gives 8.
                String query = "select LocationID, power(2, POSNum - 1) from POS_Setup where POSID = @posId";
                SqlCommand cmd = new SqlCommand(query, GetSqlConnection()) { CommandType = CommandType.Text };
                cmd.Parameters.AddWithValue("@posId", PosId);
                SqlDataReader dr = cmd.ExecuteReader(CommandBehavior.SingleRow);
                // Read's result is not checked, so with no POS_Setup row the dr[0] access throws
                // and is handled by the catch below.
                dr.Read();

                LocationId = Convert.ToInt32(dr[0].ToString());
                if (LocationId <= 0)
                {
                    _log.WriteLog("Config: Did not get LocationID from POS_Setup.", System.Diagnostics.EventLogEntryType.Error);
                    return false;
                }

                PosNum = Convert.ToInt32(dr[1].ToString());
                if (PosNum <= 0)
                {
                    _log.WriteLog("Config: Did not get POSID from POS_Setup.", System.Diagnostics.EventLogEntryType.Error);
                    return false;
                }

                // The reader is closed before the next command runs on the same connection, which
                // cannot run a second command while a reader is open on it.
                dr.Close();

                // The (Pos_Flag & @posNum) <> 0 test keeps only updates whose flag has this POS's
                // bit set; with mask 4, a flag of 6 matches and a flag of 3 does not.
                query = "select max(tmDate) from POS_Update where LocationID = @locationId and (Pos_Flag & @posNum) <> 0";
                cmd = new SqlCommand(query, GetSqlConnection()) { CommandType = CommandType.Text };
                cmd.Parameters.AddWithValue("@locationId", LocationId);
                cmd.Parameters.AddWithValue("@posNum", PosNum);
                dr = cmd.ExecuteReader(CommandBehavior.SingleRow);
                dr.Read();
                LastRecord = new System.Data.SqlTypes.SqlBinary(dr[0] as byte[]);
                dr.Close();
            }
            catch (Exception ex)
            {
                // Database and conversion errors are logged and then rethrown to Initialize's
                // caller, whereas failed validation only returns false.
                _log.WriteLog(ex);
                throw;
            }

            return true;
        }

        /// <summary>
        /// Appends the supported update type codes to _updateTypesSupported. A second call appends
        /// the same codes again, since List.Add keeps duplicates.
        /// </summary>
        private DataTable GetUpdateTypesSupported()
        {
            DataTable table = new DataTable("UpdateTypesSupported");
            DataColumn memberColumn = new DataColumn("Type", typeof(Int32)) { AllowDBNull = false };
            table.Columns.AddRange(new[] { memberColumn });
            DataRow row = table.NewRow();
            row["Type"] = 2;
            table.Rows.Add(row);
            row = table.NewRow();
            row["Type"] = 4;
            table.Rows.Add(row);
            row = table.NewRow();
            row["Type"] = 1;
            table.Rows.Add(row);

            _updateTypesSupported.Add(1);
            _updateTypesSupported.Add(3);
            _updateTypesSupported.Add(6);
            _updateTypesSupported.Add(9);
            _updateTypesSupported.Add(10);
            _updateTypesSupported.Add(14);
            _updateTypesSupported.Add(19);
            _updateTypesSupported.Add(20);
            _updateTypesSupported.Add(22);
            _updateTypesSupported.Add(32);
            _updateTypesSupported.Add(36);
            _updateTypesSupported.Add(60);
            _updateTypesSupported.Add(100);
            _updateTypesSupported.Add(101);
            _updateTypesSupported.Add(102);
            _updateTypesSupported.Add(103);

            return null;
        }

        private bool LoadUpdateTypesToDo()
        {
            // The IN list is formatted into the SQL text, while the location and POS bit go in as
            // parameters; the distinct types found are loaded into a DataSet.
            String query = String.Format("select distinct [Type] from POS_Update where LocationID = @locationId and (Pos_Flag & @posNum) <> 0 and [Type] in ({0})", "1");
            SqlCommand cmd = new SqlCommand(query, GetSqlConnection()) {CommandType = CommandType.Text};
            cmd.Parameters.AddWithValue("@locationId", LocationId);
            cmd.Parameters.AddWithValue("@posNum", PosNum);
            SqlDataAdapter adapter = new SqlDataAdapter(cmd);
            DataSet set = new DataSet();

            adapter.Fill(set);

            return true;
        }

        /// <summary>
        /// Order matters: the connection check comes first, then parameter loading, and the
        /// supported types are added only after both succeed. A false result means the public
        /// fields may be only partly filled.
        /// </summary>
        public bool Initialize()
        {
            if (GetSqlConnection() == null) return false;
            if (GetSystemParameters() == false) return false;
            GetUpdateTypesSupported();

            return true;
        }

        public void Dispose() { }
    }
}
