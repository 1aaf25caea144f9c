/*
 * Start builds _databases (the main database first, then one entry per web_routing_ex DSN) and
 * loads each database's Web_Routing rows into _routings. It then publishes this object on a
 * loopback TCP remoting channel and starts a 500 ms timer. Each Tick walks _routings under its
 * lock and hands every due or queued routing to a pool thread that calls the routing's Activate.
 * The remoting commands only set flags on the shared Routing objects or reload one database; Tick
 * acts on those flags at its next pass. Find, Load and Tick all lock on _routings.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.InteropServices;
using System.Runtime.Remoting;
using System.Runtime.Remoting.Channels;
using System.Runtime.Remoting.Channels.Tcp;
using System.Threading;
using WELTEREN.WPServer.Common;
using WELTEREN.WPServerUtil;

namespace WELTEREN.WPServer
{
    /// <summary>
    /// The WPServer service (WPServerNative): runs the routings of the WPServer database and of the
    /// databases named in web_routing_ex when they are due, each by its server object, and serves
    /// WPServerUtil's IServiceCommand by remoting. dbNum 0 is the WPServer database, n the n-th
    /// web_routing_ex row by WRXID.
    /// </summary>
    public class Host : MarshalByRefObject, IServiceCommand, IDisposable
    {
        public const int Port = 8018;
        public const string ServiceName = "ShutdownServiceCommand";

        /// <summary>
        /// Cache of the IServicePeriodic types found beside the host, filled on the first
        /// ServerTypes call and shared by all instances.
        /// </summary>
        private static List<Type> s_serverTypes;
        /// <summary>
        /// The position in this list is the dbNum used everywhere else, so entries are never
        /// removed or reordered.
        /// </summary>
        private readonly List<string> _databases = new List<string>();
        /// <summary>
        /// Holds the dbNums whose last Load failed; GetStatus reports Status_NoSql for them before
        /// looking at any routing.
        /// </summary>
        private readonly HashSet<int> _noSql = new HashSet<int>();
        /// <summary>
        /// Routings of all databases, told apart by DbNum; lock on this list before reading or
        /// changing it.
        /// </summary>
        private readonly List<Routing> _routings = new List<Routing>();
        private readonly ServerLog _log = new ServerLog();
        /// <summary>
        /// Set to 1 while no modem routing runs. Tick takes the slot by swapping 1 to 0, and the
        /// worker's finally block gives it back.
        /// </summary>
        private int _nModemFree = 1;
        /// <summary>
        /// Stays null until registration succeeds; Dispose checks it to decide whether there is
        /// anything to disconnect.
        /// </summary>
        private TcpChannel _channel;
        private Timer _timer;

        /// <summary>
        /// Loads the routings, serves the commands on 127.0.0.1:nPort (009 InitInstance) and starts
        /// the schedule. False when the channel could not be opened (logged).
        /// </summary>
        public bool Start(int nPort)
        {
            // The log is initialized before anything else, because every failure path below writes
            // through Log into _log.
            string strMain = new ServerDatabase().CreateConnectionString();
            _log.Initialize(strMain);
            // Added first so that the main database is always dbNum 0.
            _databases.Add(strMain);
            try
            {
                using (var conn = new SqlConnection(strMain))
                {
                    conn.Open();
                    // Ordering by WRXID makes the n-th row dbNum n. If this read fails, the error
                    // is logged and only the main database is loaded.
                    using (var rdr = new SqlCommand("select DSN from web_routing_ex order by WRXID", conn).ExecuteReader())
                    {
                        // The result is added even when DsnConnection returns "", so later
                        // positions stay in step with the WRXID order.
                        while (rdr.Read())
                            _databases.Add(DsnConnection(strMain, rdr.GetString(0)));
                    }
                }
            }
            catch (Exception ex)
            {
                Log(ex.ToString(), EventLogEntryType.Error);
            }
            // Load catches its own failures, so a database that cannot be read is marked in _noSql
            // and the loop goes on with the rest.
            for (int i = 0; i < _databases.Count; i++)
                Load(i);

            try
            {
                _channel = new TcpChannel(new Hashtable { { "name", "WPServer" }, { "port", nPort }, { "bindTo", "127.0.0.1" } }, null, null);
                ChannelServices.RegisterChannel(_channel, false);
                // Publishes this very instance as a singleton, so remote calls act on the live
                // _routings list.
                RemotingServices.Marshal(this, ServiceName);
            }
            catch (Exception ex)
            {
                Log(ex.ToString(), EventLogEntryType.Error);
                // Returns before the timer exists, so no routing runs, even though the routings
                // were already loaded.
                return false;
            }
            // Due time 0 makes the first Tick fire at once. Timer callbacks can overlap, and the
            // lock in Tick makes overlapping passes run one after the other.
            _timer = new Timer(Tick, null, 0, 500);
            Log(string.Format("WPServer started: {0} routings, commands on 127.0.0.1:{1}/{2}", _routings.Count, nPort, ServiceName), EventLogEntryType.Information);
            return true;
        }

        public void Dispose()
        {
            // The timer is stopped first so no new run starts. Activate calls already on pool
            // threads keep running.
            if (_timer != null)
                _timer.Dispose();
            if (_channel != null)
            {
                RemotingServices.Disconnect(this);
                ChannelServices.UnregisterChannel(_channel);
            }
        }

        public override object InitializeLifetimeService()
        {
            // A null lease means remoting never expires this object, so the command endpoint lives
            // as long as the host.
            return null;
        }

        #region IServiceCommand
        /// <summary>
        /// Tick only stops starting new runs of the routing; a run already in progress is not
        /// interrupted. An unknown id or dbNum does nothing.
        /// </summary>
        public void ShutDown(int RoutingId, int nDbNum)
        {
            Routing r = Find(RoutingId, nDbNum);
            if (r != null)
                r.Started = false;
        }

        public void StartUp(int RoutingId, int nDbNum)
        {
            Routing r = Find(RoutingId, nDbNum);
            if (r != null)
                r.Started = true;
        }

        /// <summary>
        /// Reads the routings of the database anew.
        /// </summary>
        public void Update(int RoutingId, int nDbNum)
        {
            // The whole database is reloaded whatever RoutingId is given; an out-of-range dbNum is
            // ignored.
            if (nDbNum >= 0 && nDbNum < _databases.Count)
                Load(nDbNum);
        }

        /// <summary>
        /// Queued lets Tick start the routing even when it is disabled, stopped or not due. The
        /// flag stays set until the routing actually starts, so a busy routing runs right after it
        /// finishes.
        /// </summary>
        public void RunNow(int RoutingId, int nDbNum)
        {
            Routing r = Find(RoutingId, nDbNum);
            if (r != null)
                r.Queued = true;
        }

        public eStatus GetStatus(int RoutingId, int nDbNum, ref string strLastRun)
        {
            // This check comes first, so a failed database reports NoSql even while its older
            // routings are still listed.
            if (_noSql.Contains(nDbNum))
                return eStatus.Status_NoSql;
            Routing r = Find(RoutingId, nDbNum);
            if (r == null || r.ServerObject == null)
                return eStatus.Status_NoServer;
            // strLastRun is left untouched on the two early returns, and it is set to "" when the
            // routing has never run.
            strLastRun = r.LastRun == DateTime.MinValue ? "" : r.LastRun.ToString();
            // Status_Running means the routing is enabled and started, not that Activate is
            // executing right now.
            return r.Enabled && r.Started ? eStatus.Status_Running : eStatus.Status_Stopped;
        }
        #endregion IServiceCommand

        private Routing Find(int nRoutingId, int nDbNum)
        {
            // Returns null for an unknown pair. Tick and Load change the list from other threads,
            // which is why the read is locked.
            lock (_routings)
                return _routings.FirstOrDefault(r => r.RoutingId == nRoutingId && r.DbNum == nDbNum);
        }

        /// <summary>
        /// Reads the Web_Routing rows of the database; a routing it already has keeps its runs, and
        /// its server object while the ProgId stays.
        /// </summary>
        private void Load(int nDbNum)
        {
            // Rows are collected into a new list and swapped in only at the end, so a failed read
            // leaves the old routings of this database in place.
            var loaded = new List<Routing>();
            try
            {
                using (var conn = new SqlConnection(_databases[nDbNum]))
                {
                    conn.Open();
                    var cmd = new SqlCommand("select routing_id, progid, enabled, continuous, routing_kind, routing_type, start_time, weekdays, month_pos, month_day, period, period_unit, period_interval, use_base_interval, base_interval, base_interval_unit from Web_Routing", conn);
                    using (var rdr = cmd.ExecuteReader())
                    {
                        // Convert.ToInt32 throws on a NULL column. One NULL in any of these
                        // columns therefore fails the whole database, which is then marked in
                        // _noSql.
                        Func<string, int> n = name => Convert.ToInt32(rdr[name]);
                        while (rdr.Read())
                        {
                            // Reusing the existing Routing object keeps LastRun, Started, Queued,
                            // Running and Missed across a reload.
                            Routing r = Find(n("routing_id"), nDbNum) ?? new Routing { DbNum = nDbNum, RoutingId = n("routing_id") };
                            // A server object is created only when none exists or the ProgId has
                            // changed. A failed Create returns null, so it is tried again on the
                            // next Load.
                            if (r.ServerObject == null || r.ProgId != rdr["progid"].ToString())
                            {
                                r.ProgId = rdr["progid"].ToString();
                                r.ServerObject = Create(r);
                            }
                            r.Enabled = n("enabled") == 1;
                            // Only kind 5 routings that are not continuous count as Modem and so
                            // compete for the single _nModemFree slot.
                            r.Modem = n("routing_kind") == 5 && n("continuous") != 1;
                            // Each load builds a new Schedule, so a Waiting value that Tick stored
                            // in the old one is not carried over.
                            r.Schedule = new Schedule
                            {
                                Continuous = n("continuous") == 1,
                                RoutingType = n("routing_type"),
                                StartTime = rdr["start_time"] as DateTime? ?? DateTime.MinValue,
                                WeekDays = n("weekdays"),
                                MonthPos = n("month_pos"),
                                MonthDay = n("month_day"),
                                Period = n("period") != 0,
                                PeriodUnit = n("period_unit"),
                                PeriodInterval = n("period_interval"),
                                UseBaseInterval = n("use_base_interval") != 0,
                                BaseInterval = n("base_interval"),
                                BaseIntervalUnit = n("base_interval_unit")
                            };
                            loaded.Add(r);
                        }
                    }
                }
                // A successful read clears an earlier failure mark for this database.
                _noSql.Remove(nDbNum);
            }
            catch (Exception ex)
            {
                _noSql.Add(nDbNum);
                Log(ex.ToString(), EventLogEntryType.Error);
                return;
            }
            lock (_routings)
            {
                // Routings no longer in Web_Routing drop out here. One that is still running
                // finishes anyway, because its pool-thread closure holds the Routing object.
                _routings.RemoveAll(r => r.DbNum == nDbNum);
                _routings.AddRange(loaded);
            }
        }

        /// <summary>
        /// The routing's server object, created as CreateObject would by its ProgId (or class
        /// GUID) from the assemblies next to the host, and initialized with the routing.
        /// </summary>
        private IServicePeriodic Create(Routing r)
        {
            Guid guid;
            Guid.TryParse(r.ProgId, out guid);
            // A type matches by its class GUID or by a case-insensitive ProgIdAttribute value; the
            // first match in load order wins.
            Type type = ServerTypes().FirstOrDefault(t => t.GUID == guid || string.Equals(((ProgIdAttribute)Attribute.GetCustomAttribute(t, typeof(ProgIdAttribute)))?.Value, r.ProgId, StringComparison.OrdinalIgnoreCase));
            if (type == null)
            {
                // Without a server object, Tick skips the routing and GetStatus reports
                // Status_NoServer.
                Log(string.Format("Routing {0}: no server object '{1}'", r.RoutingId, r.ProgId), EventLogEntryType.Error);
                return null;
            }
            // CreateInstance needs a public parameterless constructor. This call and Initialize
            // both run inside Load's try, so if either throws, the whole database is marked in
            // _noSql.
            var obj = (IServicePeriodic)Activator.CreateInstance(type);
            obj.Initialize(r.RoutingId, _databases[r.DbNum]);
            return obj;
        }

        private static List<Type> ServerTypes()
        {
            // The scan runs only once, so DLLs added after the first call are not seen until the
            // process restarts.
            if (s_serverTypes == null)
            {
                s_serverTypes = new List<Type>();
                foreach (string file in Directory.GetFiles(AppDomain.CurrentDomain.BaseDirectory, "*.dll"))
                {
                    Type[] types;
                    try
                    {
                        types = Assembly.LoadFrom(file).GetTypes();
                    }
                    catch (ReflectionTypeLoadException ex)
                    {
                        // When some types fail to load, the ones that did load are still used;
                        // their null entries are filtered out below.
                        types = ex.Types;
                    }
                    catch (Exception)
                    {
                        // Files that are not loadable assemblies are skipped.
                        continue;
                    }
                    s_serverTypes.AddRange(types.Where(t => t != null && !t.IsAbstract && typeof(IServicePeriodic).IsAssignableFrom(t)));
                }
            }
            return s_serverTypes;
        }

        /// <summary>
        /// The WPServer connection with the server and database of another ODBC DSN; "" when the
        /// DSN is missing.
        /// </summary>
        private static string DsnConnection(string strMain, string strDsn)
        {
            var key = SelvaNix.GlobalFunctions.GetRegKeyForDSN(strDsn);
            if (key == null)
                return "";
            // The main string's credentials and options are kept, and only the server and database
            // are replaced. A missing Server value falls back to the DSN name, and a missing
            // Database value gives an empty catalog.
            return new SqlConnectionStringBuilder(strMain) { DataSource = (key.GetValue("Server") ?? strDsn).ToString(), InitialCatalog = (key.GetValue("Database") ?? "").ToString() }.ConnectionString;
        }

        /// <summary>
        /// Starts the routings that are due, or asked for by RunNow, each on a pool thread. A routing
        /// still running does not start again (a continuous one then polls every 30 s); a modem
        /// routing waits while another one runs.
        /// </summary>
        private void Tick(object state)
        {
            // The time is read once, so every routing in this pass is compared against, and
            // stamped with, the same moment.
            DateTime now = DateTime.Now;
            lock (_routings)
            {
                foreach (Routing r in _routings)
                {
                    // A Queued routing bypasses the Enabled, Started and schedule checks, but it
                    // still needs a server object.
                    if (r.ServerObject == null || !r.Queued && !(r.Enabled && r.Started && r.Schedule.IsDue(now, r.LastRun)))
                        continue;
                    if (r.Running)
                    {
                        // A continuous routing that is still busy only gets Waiting set and
                        // LastRun moved to now, both of which the schedule sees on later ticks.
                        if (r.Schedule.Continuous)
                        {
                            r.Schedule.Waiting = true;
                            r.LastRun = now;
                        }
                        continue;
                    }
                    bool bModem = r.Modem;
                    // The swap is atomic, so only one modem routing can hold the slot. A result of
                    // 0 means another run holds it; the routing is then counted in Missed, and
                    // because its LastRun is unchanged it is tried again on the next tick.
                    if (bModem && Interlocked.CompareExchange(ref _nModemFree, 0, 1) == 0)
                    {
                        r.Missed++;
                        continue;
                    }
                    // All these flags are set under the lock before queuing, so the next Tick
                    // already sees Running even if the pool thread has not started yet.
                    r.Schedule.Waiting = false;
                    r.Queued = false;
                    r.Running = true;
                    r.LastRun = now;
                    // Continuous routings start often and are not echoed to the console.
                    if (!r.Schedule.Continuous)
                        Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss} routing {1} (database {2}): {3}", now, r.RoutingId, r.DbNum, r.ProgId);
                    // bModem is captured so the worker releases the slot it actually took, even if
                    // a reload changes r.Modem meanwhile.
                    ThreadPool.QueueUserWorkItem(x =>
                    {
                        try
                        {
                            r.ServerObject.Activate();
                        }
                        catch (Exception ex)
                        {
                            Log(ex.ToString(), EventLogEntryType.Error);
                        }
                        finally
                        {
                            // This runs in finally, so a throwing Activate still frees the routing
                            // and the modem slot for the next tick.
                            r.Running = false;
                            if (bModem)
                                _nModemFree = 1;
                        }
                    });
                }
            }
        }

        private void Log(string text, EventLogEntryType eType)
        {
            Console.WriteLine("{0:yyyy-MM-dd HH:mm:ss} {1}: {2}", DateTime.Now, eType, text);
            // Every message goes both to the console and to the ServerLog that Start initialized.
            _log.WriteLog(text, eType);
        }
    }
}
