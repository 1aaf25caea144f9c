/*
 * Integration tests that run register closing, catalog media linking and staging, SMTP mail
 * logging, licence key loading and error logging against a live SQL Server database reached
 * through the WPServer DSN. Each test seeds its rows with Scalar, runs the job through its
 * COM-facing or plain class, and then reads the tables back through Scalar to check what the job
 * wrote. Every Scalar call opens and disposes its own connection, so the tests share no connection
 * state. Tests use distinct register IDs, fresh GUIDs or IDs above the current maximum, so their
 * rows stay apart from seed data and from earlier runs.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using SelvaNix;
using WELTEREN.Utility;
using Xunit;

namespace WELTEREN.Tests
{
    /// <summary>Jobs on the SQL Server stand-in; scripts/db-start.sh has set it up and the WPServer DSN.</summary>
    public class SqlServerJobsTests
    {
        /// <summary>
        /// Built once, when the class is first used; every helper and test opens its own
        /// SqlConnection from this string.
        /// </summary>
        static readonly string Conn = GlobalFunctions.CreateConnectionFromDSN("WPServer", "pos", "pos");

        static object Scalar(string sql, object value)
        {
            using (var c = new SqlConnection(Conn))
            {
                c.Open();
                var cmd = new SqlCommand(sql, c);
                cmd.Parameters.AddWithValue("@v", value);
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void U1_CloseStoreClosesTheOpenRegisterAndReportsOneNotOpen()
        {
            // scope_identity() comes back as decimal, so Convert.ToInt32 is needed. The new row
            // has no CloseDate, so register 901 starts out open.
            int hist = Convert.ToInt32(Scalar("insert into POS_Open_History (POSID) values (@v); select scope_identity()", 901));
            // After the COM close, CloseDate holds a DateTime instead of DBNull, which the IsType
            // check below proves.
            Assert.True(new COMCloseStore().CloseStore("WPServer", "pos", "pos", 901, hist));
            Assert.IsType<DateTime>(Scalar("select CloseDate from POS_Open_History where POSHistoryID = @v", hist));

            // A second close of the same history must fail and raise exactly one message through
            // the ErrorMessage event.
            var errors = new List<string>();
            var closer = new PosCloseStore();
            closer.ErrorMessage += errors.Add;
            Assert.False(closer.Close("WPServer", "pos", "pos", 901, hist));
            Assert.Equal(new[] { "Register 901 is not open." }, errors);
        }

        [Fact]
        public void U1_CloseStoreFailsWhenTheFinalCheckFindsTheHistoryNotOpen()
        {
            // History 'closed' already has a CloseDate, while a later row for 902 is still open.
            // The register is open but the named history is not, so the error must name the
            // history ID rather than the register.
            int closed = Convert.ToInt32(Scalar("insert into POS_Open_History (POSID, CloseDate) values (@v, getdate()); select scope_identity()", 902));
            Scalar("insert into POS_Open_History (POSID) values (@v)", 902);
            var errors = new List<string>();
            var closer = new PosCloseStore();
            closer.ErrorMessage += errors.Add;
            Assert.False(closer.Close("WPServer", "pos", "pos", 902, closed));
            Assert.Equal(new[] { "Register history " + closed + " is not open." }, errors);
        }

        [Fact]
        public void U2_LinkMediaAddsTheFilesOfEachBaseFileNameInOrderOnce()
        {
            // A unique temp directory, so only this run's files can be linked.
            string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // The expected result shows that set id+1 gets only its first base name (fiction, not
            // novels), while set id+2, whose first row has the third column true, gets both of its
            // files. notes.txt matches no base name at all.
            foreach (string file in new[] { "list.jpg", "fiction.jpg", "novels.jpg", "poetry.png", "verse_thumb.png", "978.jpg", "notes.txt" })
                File.WriteAllText(Path.Combine(dir, file), "");
            // Ten above the largest CatalogId, or 910 on an empty table (coalesce(null, 900) +
            // 10). This keeps id to id+3 free of existing rows.
            int id = Convert.ToInt32(Scalar("select coalesce(max(CatalogId), @v) + 10 from Catalog", 900));
            // Seeds catalog id, product families id+1 and id+2, item id+3, and base file names for
            // each of them. The last column numbers the rows of one owner as 1 and 2.
            Scalar("insert into Catalog values (@v, @v); insert into CatalogProductFamily values (@v + 1, @v, @v + 1), (@v + 2, @v, @v + 2); "
                + "insert into CatalogItem values (@v + 3, @v + 1, @v + 3); insert into MediaBaseFileName values (@v, 'list', false, 1), "
                + "(@v + 1, 'fiction', false, 1), (@v + 1, 'novels', false, 2), (@v + 2, 'poetry', true, 1), (@v + 2, 'verse', false, 2), (@v + 3, '978', false, 1)", id);
            // Replaces any earlier row, so parameter 5030 holds this run's directory when the
            // linker reads it.
            Scalar("delete from SystemParameters where ParamType = 5030; insert into SystemParameters (ParamType, ParamValue) values (5030, @v)", dir);

            var linker = new COMCatalogMediaLinker();
            linker.SetConnection("WPServer", "pos", "pos");
            linker.LinkMedia(id, 0, 0);
            var linked = new List<string>();
            using (var c = new SqlConnection(Conn))
            {
                c.Open();
                // Ordering by MediaId gives insert order. Subtracting id and replacing dir with
                // '~' makes each row independent of the run, so it can be compared with fixed
                // strings.
                var cmd = new SqlCommand("select MediaSetId, FilePath from Media where MediaSetId >= @v order by MediaId", c);
                cmd.Parameters.AddWithValue("@v", id);
                using (SqlDataReader r = cmd.ExecuteReader())
                    while (r.Read())
                        linked.Add((r.GetInt32(0) - id) + " " + r.GetString(1).Replace(dir, "~"));
            }
            Assert.Equal(new[] { "0 ~/list.jpg", "1 ~/fiction.jpg", "2 ~/poetry.png", "2 ~/verse_thumb.png", "3 ~/978.jpg" }, linked);
        }

        [Fact]
        public void U2_StageFileKeepsAMediaWhoseCopyFailedQueuedAndUnstaged()
        {
            string stage = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(stage);
            // Staging reads parameter 5031, set here to the temp directory. The finally block
            // removes that row again.
            Scalar("delete from SystemParameters where ParamType = 5031; insert into SystemParameters (ParamType, ParamValue) values (5031, @v)", stage);
            // The Media row points at a file that was never created, so the copy during staging
            // must fail.
            int id = Convert.ToInt32(Scalar("insert into Media (FilePath) values (@v); select scope_identity()", Path.Combine(stage, "missing.jpg")));
            Scalar("insert into CatalogMediaQueue (MediaId) values (@v)", id);
            try
            {
                using (var c = new SqlConnection(Conn))
                {
                    c.Open();
                    var linker = new CatalogMediaLinker();
                    // Subscribes a handler that discards the log messages.
                    linker.Log += msg => { };
                    linker.SetConnection(c);
                    // StageFile reports the failed copy as false. The queue row must survive, and
                    // WebFileName must stay DBNull.
                    Assert.False(linker.StageFile());
                }
                Assert.Equal(1, Convert.ToInt32(Scalar("select count(*) from CatalogMediaQueue where MediaId = @v", id)));
                Assert.Equal(DBNull.Value, Scalar("select WebFileName from Media where MediaId = @v", id));
            }
            finally
            {
                Scalar("delete from CatalogMediaQueue where MediaId = @v; delete from Media where MediaId = @v; delete from SystemParameters where ParamType = 5031", id);
            }
        }

        [Fact]
        public void U6_TheServerAndRentalMailsLogEachSendInTheirOwnTable()
        {
            // The unique prefix and ISBN let the final queries find only this run's log rows.
            string prefix = "Register " + Guid.NewGuid(), isbn = Guid.NewGuid().ToString("N");
            // Port 0 asks for any free port. The smtp address is built from the listener's
            // endpoint after SmtpServer has been given the listener and the count of two sessions,
            // one for each mail in the loop.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            Task<string> server = HostJobsTests.SmtpServer(listener, 2);
            string smtp = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
            try
            {
                var serverMail = new COMSmtpWPServerEmail();
                serverMail.AddLogginInfo("pos", "pos", prefix, 12);
                var rental = new COMSmtpRentalEmail();
                rental.AddLogginInfo("pos", "pos", isbn, 901);
                // Both mail classes are driven through the same ISmtpEmail calls, so only their
                // logging differs.
                foreach (ISmtpEmail mail in new ISmtpEmail[] { serverMail, rental })
                {
                    mail.AddFromAddress("store@example.test", "Store");
                    mail.AddRecipients("buyer@example.test", "");
                    mail.AddSubject("Rental return");
                    mail.AddBody("Please return R901.");
                    Assert.True(mail.Send(smtp, "", "", false));
                }
                // Waits up to ten seconds for both sessions. Stopping the listener then makes the
                // third send fail, and the rental log records it as an error row.
                Assert.True(server.Wait(10000));
                listener.Stop();
                Assert.False(rental.Send(smtp, "", "", false));
            }
            finally
            {
                // Stop runs again here so the port is released even when an assertion throws.
                listener.Stop();
            }
            // The server mail logs to SystemLog under the module ID 12 given to AddLogginInfo,
            // with the prefix placed before the message text.
            Assert.Equal(12, Convert.ToInt32(Scalar("select ModuleID from SystemLog where ReasonCodeID = 2 and AppText = @v", prefix + ": Email sent to buyer@example.test")));
            // Both rental sends, the successful one and the failed one, leave a row with no
            // process type.
            Assert.Equal(2, Convert.ToInt32(Scalar("select count(*) from RentalProcessLog where ISBN = @v and CustomerId = 901 and Email = 'buyer@example.test' and RentalProcessTypeID is null", isbn)));
            Assert.Equal(false, Scalar("select Error from RentalProcessLog where ISBN = @v and Text = 'Email sent to buyer@example.test'", isbn));
            Assert.Equal(true, Scalar("select Error from RentalProcessLog where ISBN = @v and Text <> 'Email sent to buyer@example.test'", isbn));
        }

        [Fact]
        public void U10_WithNeitherKeyNorHardwareConfigurationNoModuleIsInstalled()
        {
            var key = new COMObjLicenceKey();
            var conn = new SqlConnection(Conn);
            conn.Open();
            key.LoadKeyFromDB(conn);
            // LoadKeyFromDB leaves the connection it was handed closed.
            Assert.Equal(ConnectionState.Closed, conn.State);
            Assert.Equal(0, key.MaskValue);
            // With no key stored the mask is zero, so no flag of the enum may report as set.
            foreach (PurchasedProductsMask mask in Enum.GetValues(typeof(PurchasedProductsMask)))
                Assert.False(key.IsMaskFlagSet(mask));
            // Loading must not add a parameter row of type 4222.
            Assert.Equal(0, Convert.ToInt32(Scalar("select count(*) from SystemParameters where ParamType = @v", 4222)));
        }

        [Fact]
        public void LogErrorAddsASystemLogEntry()
        {
            string text = "log test " + Guid.NewGuid();
            using (var c = new SqlConnection(Conn))
            {
                c.Open();
                // Only the fifth argument, 44, is checked: it must appear as the ModuleID of the
                // new row, which is found by its unique AppText.
                GlobalFunctions.LogError(c, 1, 2, 3, 44, 5, 6, 7, text, "odbc", 8, "native", 9, 10);
            }
            Assert.Equal(44, Convert.ToInt32(Scalar("select ModuleID from SystemLog where AppText = @v", text)));
        }
    }
}
