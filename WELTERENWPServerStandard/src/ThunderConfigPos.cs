/*
Gets configuration information from the POS table and POS_Update Tables
*/

using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using System.Data.Linq;
using System.Data.SqlClient;
using System.Data;
using WELTEREN.WPServer.Common;

namespace WELTEREN.WPServer.Standard
{
    /// <summary>
    /// One distinct row read from POS_Update. IsDelete is true only when fDelete equals 1.
    /// </summary>
    public class ThunderConfigUpdate
    {
        public int Type;
        public int Code;
        public bool IsDelete;
        public string DeleteKey;
    }


    /// <summary>
    /// Holds the configuration for one POS along with lazily created connections. The same
    /// connection objects are reused across calls and reopened when they are found closed.
    /// </summary>
    public class ThunderConfigPos : IDisposable
    {
        /// <summary>
        /// When true, table and procedure names get the linked-server prefix so that queries reach
        /// the central database.
        /// </summary>
        public bool IsDistributedDb;
        public int PosId;
        public int LocationId;
        /// <summary>
        /// Used as a bit mask against Pos_Flag. For example, PosNum 4 matches Pos_Flag 5 or 6 but
        /// not 3.
        /// </summary>
        public int PosNum;
        public string ImportDirectory;
        public string ExportDirectory;
        public string BackupDirectory;
        public int BackupFileDaysToKeep;
        public string ErrorDirectory;
        public int ErrorFileDaysToKeep;
        public DateTime LastModifyDate;

        public ThunderConnection Db;
        public List<ThunderConfigUpdate> PosUpdatesWaiting = new List<ThunderConfigUpdate>();
        /// <summary>
        /// Hex text of the newest tmDate read so far. It is kept as a string so that it can be
        /// placed into SQL and converted back to binary.
        /// </summary>
        public string LastPosUpdateTimeStamp = "0x0000000000000000";

        private readonly string _sqlConnectionString;
        private readonly string _sqlSecurityConnectionString;
        private SqlConnection _sqlConnection;
        private SqlConnection _sqlConnectionSecurity;
        private SqlConnection _sqlConnectionMain;
        private SqlConnection _sqlConnectionSecurityMain;
        public ThunderLog Log;

        /// <summary>
        /// Both constructors store the same string in both connection-string fields. This one wraps
        /// the ServerLog in a new ThunderLog, while the other uses the ThunderLog it is given.
        /// </summary>
        public ThunderConfigPos(string sqlConnectionString, ServerLog log)
        {
            _sqlConnectionString = sqlConnectionString;
            _sqlSecurityConnectionString = sqlConnectionString;
            Db = new ThunderConnection(sqlConnectionString, log);
            Log = new ThunderLog(log);
        }

        public ThunderConfigPos(string sqlConnectionString, ThunderLog log)
        {
            _sqlConnectionString = sqlConnectionString;
            _sqlSecurityConnectionString = sqlConnectionString;
            Db = new ThunderConnection(sqlConnectionString, log);
            Log = log;
        }

        /// <summary>
        /// First runs the fill procedure. Then it reads the newest matching tmDate and loads every
        /// distinct row at or before that tmDate. The rows are appended to PosUpdatesWaiting, which
        /// is never cleared here. Returns false if the fill fails or any step throws, and the
        /// exception is logged.
        /// </summary>
        public bool GetPosUpdatesWaiting()
        {
            SqlConnection sqlConnection=null;
            try
            {
                if (!PosUpdateFill(LocationId))
                    return false;

                // fn_varbintohexstr renders the eight-byte tmDate as 0x-prefixed hex text, and
                // ordering descending with top 1 picks the newest row.
                string sql = String.Format("select top 1 master.dbo.fn_varbintohexstr(convert(binary(8), tmDate)) from {0}pos_update where LocationID = {1} and (Pos_Flag & {2}) <> 0 order by tmDate desc",
                    IsDistributedDb ? "wpics.prism.dbo." : "", LocationId, PosNum);
                sqlConnection = GetSqlConnection();
                SqlCommand cmd = new SqlCommand(sql, sqlConnection);
                cmd.CommandType = System.Data.CommandType.Text;
                // A timeout of 0 lets the command run with no time limit.
                cmd.CommandTimeout = 0;

                SqlDataReader reader = cmd.ExecuteReader(CommandBehavior.SingleRow);
                reader.Read();
                // With no matching row, LastPosUpdateTimeStamp keeps the value it had before this
                // call.
                if (reader.HasRows)
                {
                    string s = reader.GetString(0);
                    if (s != null)
                        LastPosUpdateTimeStamp = s;
                }
                if (LastPosUpdateTimeStamp == "")
                    LastPosUpdateTimeStamp = "0x0000000000000000";
                reader.Close();

                // save as is, because we don't want to miss any records because of timestamp
                sql = String.Format("select distinct [Type], Code, fDelete, DeleteKey from {0}POS_Update where LocationID = {1} and (Pos_Flag & {2}) <> 0 and tmDate <= convert(varbinary(max), {3}, 1)",
                    IsDistributedDb ? "wpics.prism.dbo." : "",
                    LocationId, PosNum, LastPosUpdateTimeStamp);
                // Style 1 in convert parses the 0x hex text back into binary, so this bound equals
                // the value read by the first query.
                cmd = new SqlCommand(sql, sqlConnection);
                cmd.CommandTimeout = 0;

                reader = cmd.ExecuteReader();
                if (reader.HasRows)
                {
                    while (reader.Read())
                    {
                        if (reader[0] != null)
                        {
                            // Each column goes through ToString and then Convert.ToInt32. A
                            // non-numeric value throws, and the exception is caught and logged
                            // below.
                            PosUpdatesWaiting.Add(new ThunderConfigUpdate()
                           {
                               Type = Convert.ToInt32(reader[0].ToString()),
                               Code = Convert.ToInt32(reader[1].ToString()),
                               IsDelete = Convert.ToInt32(reader[2].ToString()) == 1,
                               DeleteKey = reader[3].ToString()
                           });
                        }
                    }
                }
                reader.Close();
                return true;
            }
            catch (Exception e1)
            {
                Log.LogError(e1);
                return false;
            }
            finally
            {
                // This is the shared connection from GetSqlConnection, so it is closed after each
                // call and reopened by the next GetSqlConnection.
                if (sqlConnection != null)
                    sqlConnection.Close();
            }
        }
        
        /// <summary>
        /// Runs SP_Wincom_Update_Fill for the location. Its finally closes the shared connection,
        /// which GetSqlConnection then reopens because the state is Closed.
        /// </summary>
        private bool PosUpdateFill(int locationId)
        {
            SqlConnection sqlConnection=null;
            try
            {
                string sql = String.Format("{0}SP_Wincom_Update_Fill", IsDistributedDb ? "WPICS.Prism.dbo." : "");
                sqlConnection = GetSqlConnection();
                SqlCommand cmd = new SqlCommand(sql, sqlConnection);
                cmd.CommandType = System.Data.CommandType.StoredProcedure;
                cmd.CommandTimeout = 0;
                cmd.Parameters.Add(new SqlParameter("@LocationId", locationId));
                cmd.ExecuteNonQuery();
                return true;
            }
            catch (Exception e1)
            {
                Log.LogError("ThunderExport Exception in PosUpdateTableFill()");
                Log.LogError(e1);
                return false;
            }
            finally {
                if (sqlConnection != null)
                    sqlConnection.Close();
            }
        }

        /// <summary>
        /// Returns the same lazily created connection every time. A trivial query against Location
        /// probes it; if the probe throws, the error is logged and the connection is closed and
        /// reopened.
        /// </summary>
        public SqlConnection GetSqlConnection()
        {
            if (_sqlConnection == null)
                _sqlConnection = new SqlConnection(_sqlConnectionString);

            // Only a Closed state is reopened here. Any other unusable state is left for the probe
            // below to detect.
            if (_sqlConnection.State == ConnectionState.Closed)
                _sqlConnection.Open();

            try
            {
                SqlCommand scmd = new SqlCommand("select top 1 LocationId from Location", _sqlConnection);
                scmd.CommandType = CommandType.Text;
                scmd.ExecuteScalar();
            }
            catch (Exception e1)
            {
                Log.LogError(e1);
                _sqlConnection.Close();
                _sqlConnection.Open();
            }

            return _sqlConnection;
        }
        
        /// <summary>
        /// Follows the same pattern as GetSqlConnection but switches the database to prism_security
        /// before the probe, and probes PrismUser instead.
        /// </summary>
        public SqlConnection GetSecuritySqlConnection()
        {
            if (_sqlConnectionSecurity == null)
                _sqlConnectionSecurity = new SqlConnection(_sqlConnectionString);

            if (_sqlConnectionSecurity.State == ConnectionState.Closed)
                _sqlConnectionSecurity.Open();

            try
            {
                _sqlConnectionSecurity.ChangeDatabase("prism_security");
                SqlCommand scmd = new SqlCommand("select top 1 SUID from PrismUser", _sqlConnectionSecurity);
                scmd.CommandType = CommandType.Text;
                scmd.ExecuteScalar();
            }
            catch (Exception e1)
            {
                Log.LogError(e1);
                _sqlConnectionSecurity.Close();
                _sqlConnectionSecurity.Open();
                // Reopening returns the connection to the catalog named in its connection string,
                // so the database must be switched again.
                _sqlConnectionSecurity.ChangeDatabase("prism_security");
            }

            return _sqlConnectionSecurity;
        }
        
        /// <summary>
        /// Built from Db.GetConnectionStringMain for Prism. Unlike GetSqlConnection, it runs no
        /// probe and only reopens when the state is Closed.
        /// </summary>
        public SqlConnection GetSqlConnectionMain()
        {
            if (_sqlConnectionMain == null)
                _sqlConnectionMain = new SqlConnection(Db.GetConnectionStringMain(ThunderConnection.Database.Prism));

            if (_sqlConnectionMain.State == ConnectionState.Closed)
                _sqlConnectionMain.Open();

            return _sqlConnectionMain;
        }
        
        /// <summary>
        /// Same as GetSqlConnectionMain, but for the PrismSecurity database.
        /// </summary>
        public SqlConnection GetSqlConnectionSecurityMain()
        {
            if (_sqlConnectionSecurityMain == null)
                _sqlConnectionSecurityMain = new SqlConnection(Db.GetConnectionStringMain(ThunderConnection.Database.PrismSecurity));

            if (_sqlConnectionSecurityMain.State == ConnectionState.Closed)
                _sqlConnectionSecurityMain.Open();

            return _sqlConnectionSecurityMain;
        }
        
        /// <summary>
        /// Closes the GetSqlConnection connection if it is open. A failure is logged rather than
        /// thrown.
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
