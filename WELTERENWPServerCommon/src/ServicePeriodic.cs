using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Runtime.InteropServices;

namespace WELTEREN.WPServer.Common
{
    /// <summary>
    /// Base of every server object that the WPServer host runs (see IServicePeriodic for how the
    /// host hands the routing over). OnActivate does the routing's work; the base body loads the
    /// routing (Data); Initialize readies the log.
    /// </summary>
    [ComVisible(true)]
    [ClassInterface(ClassInterfaceType.None)]
    public abstract class ServicePeriodic : IServicePeriodic
    {
        /// <summary>
        /// Transfer status, kept in Web_Transfer.Status. Both spellings that the server objects use
        /// stand for the same values; the numbers are this project's own, nothing fixes them.
        /// </summary>
        public enum StatusTypes
        {
            Start = 1,
            Started = Start,
            STATUS_ENABLED = Start,
            Processing = 2,
            Success = 3,
            Completed = Success,
            STATUS_READY = Success,
            Error = 4,
            Failed = Error,
            STATUS_ERROR = Error
        }

        private int _nRoutingId;

        protected ServicePeriodic()
        {
            Log = new ServerLog();
        }

        protected abstract string Prefix { get; }

        /// <summary>
        /// SqlClient connection string of the routing's database.
        /// </summary>
        protected string Connection { get; private set; }

        protected ServerLog Log { get; private set; }

        protected RoutingData Data { get; private set; }

        public void Initialize(int nRoutingId, string connection)
        {
            _nRoutingId = nRoutingId;
            Connection = string.IsNullOrEmpty(connection) ? new ServerDatabase().CreateConnectionString() : connection;
            Log.Initialize(Connection);
        }

        public void Activate()
        {
            if (Connection == null)
                Initialize(_nRoutingId, null);
            OnActivate(_nRoutingId);
        }

        /// <summary>
        /// Loads the routing and logs the activation; overrides call it before their work.
        /// </summary>
        protected virtual void OnActivate(int nRoutingId)
        {
            using (var conn = new SqlConnection(Connection))
            {
                conn.Open();
                Data = new RoutingData(conn, nRoutingId);
            }
            Log.WebTransferId = Data.TransferId;
            Log.WriteLog(string.Format("{0}activated for routing {1}", Prefix, nRoutingId), EventLogEntryType.Information);
        }

        /// <summary>
        /// Sets the status of the routing's transfer; with bNewTransfer, or when the routing has no
        /// transfer yet, a new transfer row is started (Data.TransferId). False when it could not be
        /// written (logged).
        /// </summary>
        protected bool WebSetTranStatus(StatusTypes eStatus, bool bNewTransfer)
        {
            try
            {
                using (var conn = new SqlConnection(Connection))
                {
                    conn.Open();
                    var cmd = new SqlCommand("update Web_Transfer set Status = @Status where WebTransferId = @WebTransferId", conn);
                    if (bNewTransfer || Data.TransferId == 0)
                    {
                        cmd.CommandText = "insert into Web_Transfer (routing_id, Status, TransferDate) values (@routing_id, @Status, getdate()); select scope_identity()";
                        cmd.Parameters.AddWithValue("@routing_id", Data.RoutingId);
                    }
                    else
                        cmd.Parameters.AddWithValue("@WebTransferId", Data.TransferId);
                    cmd.Parameters.AddWithValue("@Status", (int)eStatus);
                    object id = cmd.ExecuteScalar();
                    if (id != null)
                        Data.TransferId = Convert.ToInt32(id);
                }
                Log.WebTransferId = Data.TransferId;
                return true;
            }
            catch (Exception ex)
            {
                Log.WriteLog(ex);
                return false;
            }
        }
    }
}
