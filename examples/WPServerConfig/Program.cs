/*
 * Runs one configuration job per call, chosen by the first argument. The D jobs open the dialogs
 * or call the helpers directly on the WPServer database; D1 first inserts a routing and a system
 * parameter row and passes their new ids and the open connection to the command-line dialog. H2
 * drives one routing on the local service host through update, run now, shutdown and start-up,
 * printing its status after each step.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Threading;
using System.Windows.Forms;
using WELTEREN.WPServerUtil;

namespace WPServerConfig
{
    /// <summary>
    /// Plays WPServer's configuration program: 008's dialogs and helpers on the WPServer database (its
    /// ODBC DSN), and the service commands to the running host. One job a run: WPServerConfig.exe JOB ARGS...
    /// </summary>
    class Program
    {
        /// <summary>
        /// GetStatus's result indexes this table directly: 2 is running, 3 stopped, 4 no server
        /// object, 8 no database; codes with no name print an empty text.
        /// </summary>
        static readonly string[] Images = { "", "", "running", "stopped", "no server object", "", "", "", "no database" };

        static void Status(ServiceCommandClient client, int routingId)
        {
            string lastRun;
            int image = client.GetStatus(routingId, 0, out lastRun);
            Console.WriteLine("GetStatus = {0} ({1}), last run '{2}'", image, Images[image], lastRun);
        }

        [STAThread]
        static void Main(string[] args)
        {
            switch (args[0])
            {
                case "D1": // progId: a new routing of that server object, then its command lines in the dialog
                    using (var conn = new SqlConnection(GlobalFunctions.GetConnectionString()))
                    {
                        conn.Open();
                        // weekly on no weekday: it runs only when asked
                        var cmd = new SqlCommand("insert into Web_Routing (ProgId, Routing_Type, WeekDays) values (@ProgId, 1, 0); select scope_identity()", conn);
                        cmd.Parameters.AddWithValue("@ProgId", args[1]);
                        // scope_identity returns the new identity as a decimal, hence the
                        // conversion.
                        int routingId = Convert.ToInt32(cmd.ExecuteScalar());
                        // the parameter that keeps the command line in one line (no parameter type is implied: 0)
                        cmd = new SqlCommand("insert into SystemParameters (ParamName, ParamType, ParamValue) values (@Name, 0, ''); select scope_identity()", conn);
                        // The parameter is named after the routing: routing 12 gives "Routing 12".
                        cmd.Parameters.AddWithValue("@Name", "Routing " + routingId);
                        int sysParamId = Convert.ToInt32(cmd.ExecuteScalar());
                        Console.WriteLine("routing {0}, parameter {1}", routingId, sysParamId);
                        using (var form = new formCmd(conn, routingId, sysParamId))
                            Console.WriteLine("ShowDialog = {0}, Command = '{1}'", form.ShowDialog(), form.Command);
                    }
                    break;

                case "D2":
                    using (var form = new FormGuid())
                        Console.WriteLine("ShowDialog = {0}, Guid = {1}", form.ShowDialog(), form.Guid);
                    break;

                case "D3": // text moduleId
                    Console.WriteLine("AddEntry = " + new WriteEventLog(EventLogEntryType.Warning).AddEntry(args[1], int.Parse(args[2])));
                    break;

                case "D4":
                    using (var conn = new SqlConnection(GlobalFunctions.GetConnectionString()))
                    {
                        conn.Open();
                        Console.WriteLine("GetInstalledAcctModules = " + GlobalFunctions.GetInstalledAcctModules(conn));
                    }
                    break;

                case "H2": // routingId
                    int id = int.Parse(args[1]);
                    // Commands go over TCP to port 8018 on this machine.
                    using (var client = new ServiceCommandClient(8018, "tcp", "ShutdownServiceCommand", "localhost"))
                    {
                        Status(client, id);
                        Console.WriteLine("Update");
                        client.Update(id, 0);
                        Status(client, id);
                        Console.WriteLine("RunNow");
                        client.RunNow(id, 0);
                        string lastRun = "";
                        // Polls up to 50 times with 200 ms between checks, about ten seconds,
                        // until a last-run time appears.
                        for (int i = 0; i < 50 && lastRun == ""; i++, Thread.Sleep(200))
                            client.GetStatus(id, 0, out lastRun);
                        Status(client, id);
                        Console.WriteLine("Shutdown");
                        client.Shutdown(id, 0);
                        Status(client, id);
                        Console.WriteLine("StartUp");
                        client.StartUp(id, 0);
                        Status(client, id);
                    }
                    break;
            }
        }
    }
}
