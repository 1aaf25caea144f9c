/*
 * Drives the configuration program's dialogs and helpers against the database. The command-line
 * dialog is scripted from its Shown handler, and its saved rows are then read back. Further tests
 * check the GUID reader on the server objects assembly, the event-log writer and the count of
 * licensed modules. Sql passes positional values, which the queries name @p0 and upward.
 */
using System;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Windows.Forms;
using WELTEREN.WPServerUtil;
using Xunit;

namespace WELTEREN.Tests
{
    /// <summary>008's dialogs and helpers, as the configuration program uses them, on the SQL Server stand-in.</summary>
    public class WPServerUtilTests
    {
        static object Sql(string sql, params object[] values)
        {
            return ServerObjectTests.Sql(sql, values);
        }

        /// <summary>
        /// Searches all nested controls and takes the first match; a missing name throws.
        /// </summary>
        static T Find<T>(Form form, string name) where T : Control
        {
            return (T)form.Controls.Find(name, true)[0];
        }

        [Fact]
        public void D1_CommandLineDialogSavesTheEditedAndTheNewCommandLines()
        {
            // Seeds a disabled routing with one type-0 command line, plus an empty
            // SystemParameters row to receive the joined command.
            int id = Convert.ToInt32(Sql("insert into Web_Routing (Enabled) values (0); select scope_identity()"));
            Sql("insert into Web_CommandLine (Type, Routing_Id, CommandLine) values (0, @p0, 'Delay=5')", id);
            int param = Convert.ToInt32(Sql("insert into SystemParameters (ParamType, ParamValue) values (1, '') ; select scope_identity()"));
            using (var conn = new SqlConnection(GlobalFunctions.GetConnectionString()))
            {
                conn.Open();
                var form = new formCmd(conn, id, param);
                string loaded = null;
                // The handler runs once the dialog is visible inside ShowDialog, and the OK click
                // ends the dialog so that ShowDialog returns.
                form.Shown += (s, e) =>
                {
                    var text = Find<TextBox>(form, "txtCmd");
                    loaded = text.Text;
                    text.Text = "Delay=9\r\nBatchQty=10";
                    // Tab 1 reuses the same text box for type-1 lines; the later asserts show that
                    // the type-0 edit made before switching is kept.
                    Find<TabControl>(form, "tabCmd").SelectedIndex = 1;
                    text.Text = "Mode=2";
                    Find<Button>(form, "btnOK").PerformClick();
                };
                Assert.Equal(DialogResult.OK, form.ShowDialog());
                Assert.Equal("Delay=5", loaded);
                // Command joins the type-0 lines with two spaces where the line breaks were.
                Assert.Equal("Delay=9  BatchQty=10", form.Command);
            }
            Assert.Equal("Delay=9\r\nBatchQty=10", Sql("select CommandLine from Web_CommandLine where Routing_Id = @p0 and Type = 0", id));
            Assert.Equal("Mode=2", Sql("select CommandLine from Web_CommandLine where Routing_Id = @p0 and Type = 1", id));
            Assert.Equal("Delay=9  BatchQty=10", Sql("select ParamValue from SystemParameters where SysParamID = @p0", param));
        }

        [Fact]
        public void D2_TheClassGuidsOfTheServerObjectsDll()
        {
            string dll = typeof(WELTEREN.WPServer.Standard.EmailQueueService).Assembly.Location;
            var found = ReadFileGuid.GetGuid(dll);
            Assert.Contains(found, g => g.Guid == "19EE3CA7-E8CA-4C79-88CB-07DE632F9701" && g.ProgId == "WELTEREN.Wpserver.EmailQueueService");
            // A file with no class GUID throws with this message.
            Assert.Equal("The File Does not Contain a GUID.", Assert.ThrowsAny<Exception>(() => ReadFileGuid.GetGuid(dll + ".config")).Message);
        }

        [Fact]
        public void D3_AnEntryGoesToTheSystemLog()
        {
            string text = "util log " + Guid.NewGuid();
            // The unique text lets the query find this entry and check that it was stored with
            // module 779.
            Assert.True(new WriteEventLog(EventLogEntryType.Error).AddEntry(text, 779));
            Assert.Equal(779, Sql("select ModuleID from SystemLog where AppText = @p0", text));
        }

        [Fact]
        public void D4_WithNoLicenceKeyNoModuleIsInstalled()
        {
            using (var conn = new SqlConnection(GlobalFunctions.GetConnectionString()))
            {
                conn.Open();
                // With no licence key, the installed-module count is 0.
                Assert.Equal(0, GlobalFunctions.GetInstalledAcctModules(conn));
            }
        }
    }
}
