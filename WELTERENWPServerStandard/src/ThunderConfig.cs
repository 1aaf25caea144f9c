/*
 * Loads the settings for one web routing entry from SQL Server and turns them into a list of
 * per-POS configurations. Initialize runs four steps in a fixed order, and each step reads fields
 * that the step before it set. GetWebRouting finds the location, GetPosIds reads that location's
 * comma-separated POS ids, GetSettings fills the directory and retention fields, and LoadConfig
 * splits the id list into one ThunderConfigPos per id, copying those fields into each. A failing
 * step logs and returns false rather than throwing, which stops the chain. Every query goes
 * through one lazily opened connection from GetSqlConnection, which Dispose closes.
 */
using System;
using System.Data;
using System.Collections.Generic;
using System.Data.SqlClient;
using WELTEREN.WPServer.Common;

namespace WELTEREN.WPServer.Standard
{
    public class ThunderConfig : IDisposable
    {
        private readonly string _sqlConnectionString;
        private SqlConnection _sqlConnection;
        /// <summary>
        /// Filled only by LoadConfig, which appends to it; nothing here clears it.
        /// </summary>
        public List<ThunderConfigPos> PosList = new List<ThunderConfigPos>();
        public ThunderLog Log;
        /// <summary>
        /// Routing key given at construction; the whole load starts from it.
        /// </summary>
        private readonly int _webRoutingId;
        /// <summary>
        /// Set by GetWebRouting; every later query filters on this location.
        /// </summary>
        private int _webRoutingLocationId;
        /// <summary>
        /// Raw id text as stored, e.g. "3,7", which LoadConfig splits into "3" and "7".
        /// </summary>
        private string _posIdList;
        public string ImportDirectory;
        public string ExportDirectory;
        public string BackupDirectory;
        public int BackupFileDaysToKeep;
        public string ErrorDirectory;
        public int ErrorFileDaysToKeep;

        public ThunderConfig(string sqlConnectionString, ServerLog log, int webRoutingId)
        {
            _sqlConnectionString = sqlConnectionString;
            Log = new ThunderLog(log);
            _webRoutingId = webRoutingId;
        }

        /// <summary>
        /// The order matters: each step reads the fields the previous one filled. The catch here
        /// only sees exceptions the steps themselves do not catch.
        /// </summary>
        public bool Initialize()
        {
            try
            {
                if (!GetWebRouting()) return false;
                if (!GetPosIds()) return false;
                if (!GetSettings()) return false;
                return LoadConfig();
            }
            catch (Exception e)
            {
                Log.LogError(e);
                return false;
            }
        }

        private bool GetWebRouting()
        {
            try
            {
                // The routing id is an int, so it is formatted straight into the text.
                var query = string.Format("select Location_Id from Web_Routing where Routing_Id = {0}", _webRoutingId);
                var cmd = new SqlCommand(query, GetSqlConnection())
                {
                    CommandType = CommandType.Text
                };

                // If no row matches, Read returns false and r[0] throws, so the catch below
                // returns false.
                var r = cmd.ExecuteReader(CommandBehavior.SingleRow);
                r.Read();
                // A NULL Location_Id becomes "" through ToString, and Convert.ToInt32 then throws
                // a FormatException.
                _webRoutingLocationId = Convert.ToInt32(r[0].ToString());
                r.Close();

                return true;
            }
            catch (Exception e)
            {
                Log.LogError(e);
                return false;
            }
        }

        private bool GetPosIds()
        {
            try
            {
                // ParamType is compared with the enum's integer value.
                var query =
                    string.Format("select ParamValue from SystemParameters where LocationId = {0} and ParamType = {1}",
                                  _webRoutingLocationId, Convert.ToInt32(ThunderConfigParam.PosId));
                var cmd = new SqlCommand(query, GetSqlConnection())
                {
                    CommandType = CommandType.Text
                };

                var r = cmd.ExecuteReader(CommandBehavior.SingleRow);

                // No parameter row for the location is reported as "not found" and ends the chain.
                if (!r.HasRows)
                {
                    Log.LogError(string.Format("System Parameter \"POSID\" for Location {0} not found.",
                                               _webRoutingLocationId));
                    return false;
                }

                if (r.HasRows)
                {
                    // SingleRow yields at most one row, so the list is that row's value.
                    while (r.Read())
                    {
                        _posIdList = r[0].ToString();
                    }
                }

                r.Close();

                // A NULL ParamValue also lands here, because DBNull's ToString gives "".
                if (_posIdList == "")
                {
                    Log.LogError(string.Format("System Parameter \"POSID\" for Location {0} is blank.", _webRoutingLocationId));
                    return false;
                }

                return true;
            }
            catch (Exception e)
            {
                Log.LogError(e);
                return false;
            }
        }

        private bool GetSettings()
        {
            try
            {
                // For each row the CASE picks ParamValue, or DefaultValue when ParamValue is NULL
                // or empty. A parameter with no row at all leaves its field at null or 0.
                var query = string.Format("select ParamType, case when ParamValue is null then DefaultValue when ParamValue = '' then DefaultValue else ParamValue end from SystemParameters where LocationId = {0} and ParamType in ({1}, {2}, {3}, {4}, {5}, {6})", _webRoutingLocationId, Convert.ToInt32(ThunderConfigParam.ImportDirectory), Convert.ToInt32(ThunderConfigParam.ExportDirectory), Convert.ToInt32(ThunderConfigParam.BackupDirectory), Convert.ToInt32(ThunderConfigParam.BackupFilesDaysToKeep), Convert.ToInt32(ThunderConfigParam.ErrorDirectory), Convert.ToInt32(ThunderConfigParam.ErrorFilesDaysToKeep));

                var cmd = new SqlCommand(query, GetSqlConnection())
                {
                    CommandType = CommandType.Text
                };

                var r = cmd.ExecuteReader();
                if (r.HasRows)
                {
                    while (r.Read())
                    {
                        // GetInt32 needs ParamType to be an int column; any other type throws and
                        // is caught below.
                        switch (r.GetInt32(0))
                        {
                            case (int)ThunderConfigParam.ImportDirectory:
                                // GetString throws if both ParamValue and DefaultValue are NULL;
                                // that is caught and returns false.
                                ImportDirectory = r.GetString(1);
                                break;
                            case (int)ThunderConfigParam.ExportDirectory:
                                ExportDirectory = r.GetString(1);
                                break;
                            case (int)ThunderConfigParam.BackupDirectory:
                                BackupDirectory = r.GetString(1);
                                break;
                            case (int)ThunderConfigParam.BackupFilesDaysToKeep:
                                // The value is stored as text, e.g. "30" gives 30; non-numeric
                                // text throws a FormatException.
                                BackupFileDaysToKeep = Convert.ToInt32(r.GetString(1));
                                break;
                            case (int)ThunderConfigParam.ErrorDirectory:
                                ErrorDirectory = r.GetString(1);
                                break;
                            case (int)ThunderConfigParam.ErrorFilesDaysToKeep:
                                ErrorFileDaysToKeep = Convert.ToInt32(r.GetString(1));
                                break;
                        }
                    }
                }
                r.Close();

                return true;
                
            }
            catch (Exception e)
            {
                Log.LogError("ThunderConfig.GetSettings() Exception");
                Log.LogError(e);
                return false;
            }
        }

        private bool LoadConfig()
        {
            try
            {
                // Pieces are not trimmed, and a trailing comma yields an empty piece that is still
                // queried.
                var posArray = _posIdList.Split(new[] {','});
                foreach (var pos in posArray)
                {
                    // power(2, POSNum - 1) turns the POS number into a bit value: POSNum 1 gives 1
                    // and POSNum 3 gives 4. With int arithmetic, POSNum 0 gives 0.
                    var query = "select LocationID, power(2, POSNum - 1) from POS_Setup where POSID = @posId";
                    var cmd = new SqlCommand(query, GetSqlConnection())
                    {
                        CommandType = CommandType.Text
                    };
                    cmd.Parameters.AddWithValue("@posId", pos);

                    var r = cmd.ExecuteReader(CommandBehavior.SingleRow);
                    // A POSID with no row makes r[0] throw, which the catch below turns into
                    // false.
                    r.Read();
                    var posLocationId = Convert.ToInt32(r[0].ToString());

                    // A location id of zero or less is rejected.
                    if (posLocationId <= 0)
                    {
                        Log.LogError(string.Format("Export failed to get LocationID from POS_Setup for LocationId {0}, PosId {1}", _webRoutingLocationId, pos));
                        return false;
                    }

                    var posNum = Convert.ToInt32(r[1].ToString());
                    // The stored PosNum is the bit value, so a POSNum of 0 (bit value 0) is
                    // rejected here.
                    if (posNum <= 0)
                    {
                        Log.LogError(string.Format("Export failed to get LocationID from POS_Setup for LocationId {0}, PosId {1}", _webRoutingLocationId, pos));
                        return false;
                    }

                    r.Close();

                    // Each entry gets the connection string, the shared Log and copies of the
                    // settings loaded above. IsDistributedDb runs its stored procedure once per
                    // POS.
                    PosList.Add(new ThunderConfigPos(_sqlConnectionString, Log) { IsDistributedDb = IsDistributedDb(), PosId = Convert.ToInt32(pos), LocationId = posLocationId, PosNum = posNum, ImportDirectory = ImportDirectory, ExportDirectory = ExportDirectory, BackupDirectory = BackupDirectory, ErrorFileDaysToKeep = ErrorFileDaysToKeep, BackupFileDaysToKeep = BackupFileDaysToKeep});
                    r.Close();
                }

                return true;
            }
            catch (Exception e)
            {
                Log.LogError(e);
                return false;
            }
        }

        /// <summary>
        /// Returns the shared connection, creating it on first use and opening it when closed. A
        /// one-row ping checks that it still answers; if the ping fails, it logs, closes and
        /// reopens once. An exception from that reopen goes to the caller's catch.
        /// </summary>
        public SqlConnection GetSqlConnection()
        {
            if (_sqlConnection == null)
            {
                _sqlConnection = new SqlConnection(_sqlConnectionString);
            }

            if (_sqlConnection.State == ConnectionState.Closed)
            {
                _sqlConnection.Open();
            }

            try
            {
                var dbPingCmd = new SqlCommand("select top 1 LocationId from Location", _sqlConnection)
                {
                    CommandType = CommandType.Text
                };

                dbPingCmd.ExecuteScalar();
            }
            catch (Exception e)
            {
                Log.LogError(e);
                _sqlConnection.Close();
                _sqlConnection.Open();
            }

            return _sqlConnection;
        }

        /// <summary>
        /// The procedure's scalar is read as text and compared with 1. This method has no catch, so
        /// errors, including a null result, go to the caller.
        /// </summary>
        public bool IsDistributedDb()
        {
            var cmd = new SqlCommand("P_IsDistributedDB", GetSqlConnection())
                          {CommandType = CommandType.StoredProcedure};
            return Convert.ToInt32(cmd.ExecuteScalar().ToString()) == 1;
        }

        /// <summary>
        /// Only closes the connection. Errors are logged, not thrown.
        /// </summary>
        public void Dispose()
        {
            try
            {
                if (_sqlConnection != null)
                {
                    if (_sqlConnection.State == ConnectionState.Open)
                    {
                        _sqlConnection.Close();
                    }
                }
            }
            catch (Exception e)
            {
                Log.LogError(e);
            }
        }
    }
}
