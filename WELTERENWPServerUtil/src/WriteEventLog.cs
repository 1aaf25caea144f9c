/*
 * Writes error messages either to the Windows event log or to a database log table. The static
 * Write overloads send text to the event log under the source "WPServerUtil" with type Error by
 * default, and they swallow their own failures. An instance records an entry type and the
 * upper-cased host name. AddEntry opens a fresh connection through
 * GlobalFunctions.GetConnectionString and calls SP_SystemLog_Entry_Add, falling back to the event
 * log when no connection can be opened.
 */
using System;
using System.Data;
using System.Data.SqlClient;
using System.Diagnostics;

namespace WELTEREN.WPServerUtil
    {
    public class WriteEventLog
        {
        #region Private Members
        EventLogEntryType _eError;
        string _strLocalMachine;
        #endregion

        #region Constructor
        /// <summary>
        /// Constructor
        /// </summary>
        public WriteEventLog(EventLogEntryType eError)
            {
            CommonInit(eError);
            }

        private void CommonInit(EventLogEntryType eError)
            {
            _eError = eError;

            // The host name is resolved once per instance and sent with every entry AddEntry
            // writes, in the @nativedbtext parameter.
            _strLocalMachine = System.Net.Dns.GetHostName().ToUpper();
            }
        #endregion

        #region WriteToSystemEventLog
        static public void Write ( string strError )
            {
            WriteEventLog.Write ( strError, EventLogEntryType.Error );
            }

        static public void Write(string strError, EventLogEntryType eError)
            {
            WriteEventLog.Write ( strError, "WPServerUtil", eError );
            }

        static private void Write(string strError, string strSource, EventLogEntryType eError)
            {
            try
                {
                // WriteEntry with a source that is not yet registered tries to register it, which
                // can fail without administrative rights. Any such failure is discarded, so
                // logging never throws.
                EventLog evl = new EventLog();
                evl.Source = strSource;
                evl.WriteEntry(strError, eError);
                }
            catch
                {
                //Can't do anything 
                }
            }
        #endregion

        #region AddEntry
        public bool AddEntry(String strError, int lModuleID)
            {
            // Only the module id is supplied; the location, transaction and web transfer ids are
            // all passed as 0.
            return AddEntry(strError, (long)lModuleID, (long)0, 0, 0, 0);
            }

        public bool AddEntry(String strError, long lModuleID, long lLocationID, long lTransactionID, long lWebTransferID, long lWebTransferDtlID)
            {
            bool bRet = true;
            SqlConnection SqlConn = new SqlConnection();
            try
                {
                // CanAccessDB both sets the connection string and opens SqlConn. When it returns
                // false, the text goes to the event log instead, and bRet stays true.
                if (CanAccessDB(SqlConn))
                    {
                    // Thirteen parameters follow, bound by name to the stored procedure's
                    // parameters.
                    SqlCommand SqlCmd = new SqlCommand("SP_SystemLog_Entry_Add", SqlConn);
                    SqlCmd.CommandType = CommandType.StoredProcedure;

                    SqlCmd.Parameters.Add(new SqlParameter("@locationid", SqlDbType.Int));
                    SqlCmd.Parameters["@locationid"].Value = lLocationID;

                    SqlCmd.Parameters.Add(new SqlParameter("@transactionid", SqlDbType.Int));
                    SqlCmd.Parameters["@transactionid"].Value = lTransactionID;

                    SqlCmd.Parameters.Add(new SqlParameter("@applicationid", SqlDbType.Int));
                    SqlCmd.Parameters["@applicationid"].Value = 0;

                    SqlCmd.Parameters.Add(new SqlParameter("@moduleid", SqlDbType.Int));
                    SqlCmd.Parameters["@moduleid"].Value = lModuleID;

                    SqlCmd.Parameters.Add(new SqlParameter("@reasoncodeid", SqlDbType.Int));
                    SqlCmd.Parameters["@reasoncodeid"].Value = 0;

                    SqlCmd.Parameters.Add(new SqlParameter("@typecodeid", SqlDbType.Int));
                    SqlCmd.Parameters["@typecodeid"].Value = 0;

                    SqlCmd.Parameters.Add(new SqlParameter("@appcode", SqlDbType.Int));
                    SqlCmd.Parameters["@appcode"].Value = 0;

                    SqlCmd.Parameters.Add(new SqlParameter("@apptext", SqlDbType.VarChar));
                    SqlCmd.Parameters["@apptext"].Value = strError;

                    SqlCmd.Parameters.Add(new SqlParameter("@odbctext", SqlDbType.VarChar));
                    SqlCmd.Parameters["@odbctext"].Value = "";

                    SqlCmd.Parameters.Add(new SqlParameter("@nativedbcode", SqlDbType.Int));
                    SqlCmd.Parameters["@nativedbcode"].Value = 0;

                    SqlCmd.Parameters.Add(new SqlParameter("@nativedbtext", SqlDbType.VarChar));
                    SqlCmd.Parameters["@nativedbtext"].Value = _strLocalMachine;

                    SqlCmd.Parameters.Add(new SqlParameter("@webtransferid", SqlDbType.Int));
                    SqlCmd.Parameters["@webtransferid"].Value = lWebTransferID;

                    SqlCmd.Parameters.Add(new SqlParameter("@webtransferdtlid", SqlDbType.Int));
                    SqlCmd.Parameters["@webtransferdtlid"].Value = lWebTransferDtlID;

                    SqlCmd.ExecuteNonQuery();
                    }
                else
                    {
                    WriteEventLog.Write(strError.ToString(), EventLogEntryType.Error);
                    }
                }
            catch (Exception ex)
                {
                // A failure of the stored procedure is recorded in the event log with its full
                // stack text, and the method returns false.
                WriteEventLog.Write(ex.ToString(), EventLogEntryType.Error);
                bRet = false;
                }
            finally
                {
                if (SqlConn != null)
                    {
                    // Close is called even when Open failed or was never reached, which
                    // SqlConnection allows.
                    SqlConn.Close();
                    }
                }
            return bRet;
            }
        #endregion

        #region Private Methods
        private bool CanAccessDB(SqlConnection SqlConn)
            {
            try
                {
                // This uses the same DSN-based string as GlobalFunctions, so database logging
                // depends on the WPServer or WinPrism DSN being readable. Errors from
                // GlobalFunctions also log here, through a second connection.
                SqlConn.ConnectionString = GlobalFunctions.GetConnectionString();
                SqlConn.Open();
                }
            catch (Exception ex)
                {
                WriteEventLog.Write(ex.ToString(), EventLogEntryType.Error);
                return false;
                }

            return true;
            }
        #endregion
        }									
    }
