using System;
using System.IO;
using System.Linq;
using WELTEREN.WPServer.Common;
using WELTEREN.WPServer.Common.Standard_Interfaces;
using WELTEREN.WPServer.Standard;
using Xunit;

// One test at a time: tests here run routings (a host started by one runs the others'), show windows (Mono's
// WinForms runs one window loop at a time) or set where the event log goes, all for the whole process.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace WELTEREN.Tests
{
    /// <summary>Server objects run as the host runs them (IServicePeriodic), each on a routing of its own.</summary>
    public class ServerJobsTests
    {
        static object Sql(string sql, params object[] values)
        {
            return ServerObjectTests.Sql(sql, values);
        }

        /// <summary>Runs the object on a new routing with the command line (disabled: no host runs it); its id.</summary>
        static int Run(IServicePeriodic service, string commandLine)
        {
            int id = Convert.ToInt32(Sql("insert into Web_Routing (Enabled) values (0); select scope_identity()"));
            Sql("insert into Web_CommandLine (Routing_Id, CommandLine) values (@p0, @p1)", id, commandLine);
            service.Initialize(id, null);
            service.Activate();
            return id;
        }

        static object Status(int id)
        {
            return Sql("select Status from Web_Transfer where Routing_Id = @p0", id);
        }

        static string TempDir()
        {
            return Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"))).FullName;
        }

        [Fact]
        public void S4_AutoCloseClosesTheOpenAutoCloseRegistersAndSettlesThem()
        {
            string dir = TempDir();
            Environment.SetEnvironmentVariable("WPCOMM_DIR", dir);
            // 904 has no open-history row: it is only settled.
            Sql("insert into POS_Setup (POSID, AutoClose) values (903, 1), (904, 1), (905, 0); insert into POS_Open_History (POSID) values (903), (905)");
            int id = Run(new PosAutoCloseStore(), "");
            Assert.Equal((int)ServicePeriodic.StatusTypes.Completed, Status(id));
            Assert.IsType<DateTime>(Sql("select CloseDate from POS_Open_History where POSID = 903"));
            Assert.IsType<DBNull>(Sql("select CloseDate from POS_Open_History where POSID = 905"));
            Assert.Equal(new[] { "register903.txt", "register904.txt" }, Directory.GetFiles(dir).Select(Path.GetFileName).OrderBy(f => f));
            Assert.Contains("settlement register 903 dsn 1", File.ReadAllText(Path.Combine(dir, "register903.txt")));
        }

        [Fact]
        public void S6_WebPrismImportLoadsItsRoutingAndLogsTheActivation()
        {
            int id = Run(new WebPrismImport(), "");
            Assert.Equal(1, Convert.ToInt32(Sql("select count(*) from SystemLog where AppText = @p0", "activated for routing " + id)));
            Assert.Null(Status(id));
        }

        [Fact]
        public void S7_ShelftagExportWritesTheProcedureRowsToItsFile()
        {
            string dir = TempDir();
            Sql("insert into DigitalShelftag values (1002, 'Mug', 7.5), (1001, 'Pen', 1.25)");
            int id = Run(new DigitalShelftagExport(), "ExportDirectory=" + dir + "\r\nProcedure=P_DigitalShelftag_Export");
            Assert.Equal((int)ServicePeriodic.StatusTypes.Success, Status(id));
            string file = Directory.GetFiles(dir, "digital_shelftag_exp_*.txt").Single();
            Assert.Equal(new[] { "SKU\tDescription\tPrice", "1001\tPen\t1.2500", "1002\tMug\t7.5000" }, File.ReadAllLines(file));
        }
    }
}
