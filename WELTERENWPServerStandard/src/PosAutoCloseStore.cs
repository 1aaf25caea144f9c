/*
 * Runs a periodic auto-close pass over the POS records flagged for auto-close. OnActivate records
 * a Started status, then LoopThroughPos queries the candidates and hands each row to CloseStore,
 * and finally Completed or Failed is recorded. CloseStore closes the open history through
 * PosCloseStore when there is one, then sends a settlement message through the native WPComm
 * library. The shared _error flag collects failures from both steps and decides the final status.
 */
using System;
using System.Diagnostics;
using System.Data.SqlClient;
using System.Runtime.InteropServices;
using System.Text;
using WELTEREN.Utility;
using WELTEREN.WPServer.Common;

namespace WELTEREN.WPServer.Standard
{
    [ComVisible(true)]
    [Guid("49753E4E-1B27-4B24-AEB0-AF305194921A")]
    [ProgId("WELTEREN.Wpserver.PosAutoClose")]
    [ClassInterface(ClassInterfaceType.None)]
    public sealed class PosAutoCloseStore : ServicePeriodic
    {
        /// <summary>
        /// Native settlement call whose bool result is marshalled as a single byte; true is treated
        /// as a successful settlement.
        /// </summary>
        [DllImport("WPComm.dll", CallingConvention = CallingConvention.StdCall, CharSet = CharSet.Ansi,
            EntryPoint = "SendSettlementMsg", ExactSpelling = true, SetLastError = true)]
        [return: MarshalAs(UnmanagedType.I1)]
        private static extern bool SendSettlementMsg(int nPosId, bool bShowMsg, int dsn);

        /// <summary>
        /// Reset at each activation and set by CloseErrorMessage or a failed settlement, so one
        /// failing POS marks the whole run Failed while the remaining POS are still processed.
        /// </summary>
        private bool _error;

        protected override string Prefix
        {
            get { return "Pos_Auto_Close_"; }
        }

        /// <summary>
        /// See base class comments
        /// </summary>
        /// <param name="nRoutingId"></param>
        protected override void OnActivate(int nRoutingId)
        {
            _error = false;
            
            Log.WriteLog(string.Format("Attempting to Autoclose from RoutingID {0}", nRoutingId), EventLogEntryType.Information);
            base.OnActivate(nRoutingId);
            try
            {
                // If the Started status cannot be recorded, nothing is closed and no final status
                // is written.
                if (!WebSetTranStatus(StatusTypes.Started, false))
                    return;
                LoopThroughPos();
                WebSetTranStatus(_error ? StatusTypes.Failed : StatusTypes.Completed, false);
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                WebSetTranStatus(StatusTypes.Failed, false);
            }
        }

        private void LoopThroughPos()
        {
            SqlDataReader rdr = null;
            try
            {
                using (var conn = new SqlConnection(Connection))
                {
                    conn.Open();
                    var bldr = new StringBuilder();
                    // The left outer join keeps auto-close POS that have no history row, because
                    // their CloseDate is also null, so they arrive with a null PosHistoryId.
                    bldr.Append("select ps.PosId, poh.PosHistoryId ")
                        .Append("from Pos_Setup ps ")
                        .Append("left outer join VW_POS_OPEN_HIST_MAX_ALL poh on ps.PosId = poh.PosId ")
                        .Append("where ps.AutoClose = 1 and poh.CloseDate is null");
                    var cmd = new SqlCommand(bldr.ToString(), conn);
                    rdr = cmd.ExecuteReader();
                    // An empty result is logged at Error level, yet the run still ends as
                    // Completed.
                    if (rdr.HasRows) Log.WriteLog("Found stores to auto-close.", EventLogEntryType.Information);
                    else Log.WriteLog("Did not find any stores to auto-close.", EventLogEntryType.Error);
                    while (rdr.Read())
                        CloseStore(Convert.ToInt32(rdr[0]), rdr[1]);
                }
            }
            finally
            {
                // The reader is outside any using block, so it is closed here; the connection is
                // disposed by its using block.
                if (rdr != null) rdr.Close();
            }
        }

        private void CloseStore(int nPosId, object posHistoryId)
        {
            Log.WriteLog(string.Format("Attempting to close PosId={0}", nPosId), EventLogEntryType.Information);
            // Without an open history row the close step is skipped and only the settlement is
            // sent.
            if (!posHistoryId.Equals(DBNull.Value))
            {
                var cs = new PosCloseStore();
                cs.ErrorMessage += CloseErrorMessage;
                var result = cs.Close(Connection, nPosId, Convert.ToInt32(posHistoryId));
                foreach (var log in cs.LogProxy)
                    Log.WriteLog(log.Item1, log.Item2 ? EventLogEntryType.Error : EventLogEntryType.Information);
                // A failed close skips settlement for this POS; _error changes only if the close
                // raised ErrorMessage.
                if (!result) return;
            }

            if (SendSettlementMsg(nPosId, false, 1)) return;
            _error = true;
            Log.WriteLog(string.Format("Settlement failed for PosId={0}", nPosId), EventLogEntryType.Error);
        }

        private void CloseErrorMessage(string msg)
        {
            _error = true;
            Log.WriteLog(msg, EventLogEntryType.Error);
        }
    }
}
