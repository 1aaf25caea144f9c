using System;
using WELTEREN.WPServer.Common;

namespace WELTEREN.WPServer
{
    /// <summary>
    /// One Web_Routing row of one database as the host runs it: its server object, its schedule and
    /// what the host keeps of its runs.
    /// </summary>
    public class Routing
    {
        public int DbNum;
        public int RoutingId;
        public string ProgId;
        public bool Enabled;

        /// <summary>Never runs while another modem routing runs (routing_kind 5, not continuous).</summary>
        public bool Modem;
        public Schedule Schedule = new Schedule();

        /// <summary>Null when no built class has the row's ProgId.</summary>
        public IServicePeriodic ServerObject;

        /// <summary>Stopped by ShutDown, started again by StartUp.</summary>
        public bool Started = true;
        public bool Running;

        /// <summary>RunNow asked for a run; it starts at the next tick.</summary>
        public bool Queued;
        public DateTime LastRun = DateTime.MinValue;

        /// <summary>How often it was due while another modem routing ran.</summary>
        public int Missed;
    }
}
