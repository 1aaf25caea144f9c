/*
 * Sends each message to two places, a database log table and the event log, opening a fresh
 * connection per entry. Initialize must run first so the database write has a connection string;
 * ServicePeriodic keeps WebTransferId current so rows name the active transfer.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using SelvaNix;

namespace WELTEREN.WPServer.Common
{
    /// <summary>
    /// Writes each entry to the system log table (SP_SystemLog_Entry_Add) and to the event log
    /// under the source WPServer. Failures of either are swallowed.
    /// </summary>
    public class ServerLog
    {
        private const string Source = "WPServer";
        /// <summary>
        /// Null until Initialize; until then each database write throws and is swallowed, so only
        /// the event log entry is kept.
        /// </summary>
        private string _connection;

        public int ModuleId { get; set; }

        public int WebTransferId { get; set; }

        public void Initialize(string connection)
        {
            _connection = connection;
        }

        public void WriteLog(string text, EventLogEntryType eType)
        {
            try
            {
                using (var conn = new SqlConnection(_connection))
                {
                    conn.Open();
                    GlobalFunctions.LogError(conn, 0, 0, 0, ModuleId, 0, (int)eType, 0, text, "", 0,
                        Environment.MachineName.ToUpper(), WebTransferId, 0);
                }
            }
            catch (Exception)
            {
            }

            // A separate try, so a failed database write still reaches the event log.
            try
            {
                EventLog.WriteEntry(Source, text, eType);
            }
            catch (Exception)
            {
            }
        }

        public void WriteLog(Exception ex)
        {
            // Logs the exception's full text, stack trace included, as an error.
            WriteLog(ex.ToString(), EventLogEntryType.Error);
        }
    }
}
