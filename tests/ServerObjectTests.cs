/*
 * Tests run EmailQueueService as the host does, calling Initialize and then Activate through
 * IServicePeriodic against the WPServer database, and read the outcome back with Sql. Each
 * EmailQueue row pairs a queue type id with the key of a row in that type's source table. Mail
 * goes to a loopback listener served by HostJobsTests.SmtpServer, whose task result holds the text
 * it received. Each test checks the status of the newest Web_Transfer for routing 1, the
 * EmailQueueLog lines, and whether queue rows were deleted or kept.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;
using System.Threading.Tasks;
using SelvaNix;
using WELTEREN.WPServer.Common;
using WELTEREN.WPServer.Standard;
using Xunit;

namespace WELTEREN.Tests
{
    /// <summary>Server objects run as the host runs them (IServicePeriodic), on the SQL Server stand-in.</summary>
    public class ServerObjectTests
    {
        internal static object Sql(string sql, params object[] values)
        {
            using (var c = new SqlConnection(GlobalFunctions.CreateConnectionFromDSN("WPServer", "wpserver", "CHANGE_ME")))
            {
                c.Open();
                var cmd = new SqlCommand(sql, c);
                for (int i = 0; i < values.Length; i++)
                    cmd.Parameters.AddWithValue("@p" + i, values[i]);
                return cmd.ExecuteScalar();
            }
        }

        /// <summary>Queues an Edi document mail to the address, through the SMTP server host:port.</summary>
        static int QueueEdi(string to, string server)
        {
            // The server is passed as "host:port", so each test can point the mail at its own
            // listener.
            int ehid = Convert.ToInt32(Sql("insert into XDoc_Email_Header (Subject, CustName, CustEmail, EmailServer, FromAddress, FromName) values ('Your order', 'Buyer', @p0, @p1, 'store@example.test', 'Store'); select scope_identity()", to, server));
            // The body insert has no column list, so its values go in table order, key first.
            // Queue type 3 refers to the header's EHID.
            Sql("insert into XDoc_Email_Body values (@p0, 'It has shipped'); insert into EmailQueue (EmailQueueTypeId, Id) values (3, @p0)", ehid);
            return ehid;
        }

        /// <summary>
        /// The status is read from the newest Web_Transfer row of routing 1, the same number passed
        /// to Initialize. Taking max(WebTransferId) assumes no other run writes a transfer in
        /// between.
        /// </summary>
        static int RunEmailQueues()
        {
            IServicePeriodic service = new EmailQueueService();
            service.Initialize(1, null);
            service.Activate();
            return Convert.ToInt32(Sql("select Status from Web_Transfer where WebTransferId = (select max(WebTransferId) from Web_Transfer where Routing_Id = 1)"));
        }

        [Fact]
        public void S3_EmptyQueuesEndTheTransferInSuccess()
        {
            Assert.Equal((int)ServicePeriodic.StatusTypes.Success, RunEmailQueues());
        }

        [Fact]
        public void S3_AQueuedMailOfEachQueueIsSentLoggedAndDeleted()
        {
            // Port 0 lets the system choose a free port, which is read back from LocalEndpoint
            // below.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            Task<string> server = HostJobsTests.SmtpServer(listener, 5);
            try
            {
                string smtp = "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port;
                int ehid = QueueEdi("buyer@example.test", smtp);
                // The inner Sql runs first, and its new WebAlertEmailRouting id becomes the key of
                // a type 2 queue row.
                Sql("insert into EmailQueue (EmailQueueTypeId, Id) values (2, @p0)", Sql("insert into WebAlertEmailRouting (WebRoutingID, Subject, AdminEmail, AdminName, EmailServer, FromAddress, FromName) values (1, 'Routing failed', 'admin@example.test', 'Admin', @p0, 'store@example.test', 'Store'); select scope_identity()", smtp));
                // Likewise, a type 4 row refers to the new CtoGmSkuRequest id.
                Sql("insert into EmailQueue (EmailQueueTypeId, Id) values (4, @p0)", Sql("insert into CtoGmSkuRequest (SKU, ToAddress, Subject, EmailServer, FromAddress, FromName) values (7, 'gm@example.test', 'New SKU', @p0, 'store@example.test', 'Store'); select scope_identity()", smtp));
                // Rental 901 and order 902 of a customer of store 2, whose mail goes through this server.
                Sql("update Store_Information_Table set EmailServer = @p0 where LocationID = 2", smtp);
                int customer = Convert.ToInt32(Sql("insert into Customer_Table (AccountNumber, FirstName, LastName, EMail, fCantRent, NMRPStatus) values ('A901', 'Rita', 'Renter', 'renter@example.test', @p0, 0); select scope_identity()", false));
                // Queue types 1 and 5 refer to the rental and order ids directly, not to an
                // identity.
                Sql("insert into Rental_History (RentalHId, LocationID, CustomerId, Xref, RentalPId, RentedDate, DueDate, RefundExpDate, Price, NonReturnCost, NonReturnFee) values (901, 2, @p0, 'R901', 1, getdate(), '2026-12-14', getdate(), 0, 0, 0); insert into Order_Tracking values (902, 2, @p0, '1Z999'); insert into EmailQueue (EmailQueueTypeId, Id) values (1, 901), (5, 902)", customer);
                Assert.Equal((int)ServicePeriodic.StatusTypes.Success, RunEmailQueues());
                // This waits up to ten seconds for the listener task, so Result below does not
                // block indefinitely.
                Assert.True(server.Wait(10000));
                // The rental text must carry the Xref and the due date inserted above, and the
                // order mail must carry the tracking number.
                foreach (string text in new[] { "Subject: Rental return", "Please return R901 by 2026-12-14.", "Subject: Routing failed", "Subject: Your order", "It has shipped", "Subject: New SKU", "Subject: Order 902 has shipped", "Tracking number: 1Z999" })
                    Assert.Contains(text, server.Result);
                // Rental mail logs failures only.
                foreach (string to in new[] { "admin@example.test", "buyer@example.test", "gm@example.test", "renter@example.test" })
                    Assert.Equal(false, Sql("select IsError from EmailQueueLog where Text = @p0", "Email sent to " + to));
                Assert.Equal(0, Convert.ToInt32(Sql("select count(*) from EmailQueue")));
                // A sent Edi mail also removes its header row, not just its queue row.
                Assert.Equal(0, Convert.ToInt32(Sql("select count(*) from XDoc_Email_Header where EHID = @p0", ehid)));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void S3_ARowWhoseMailIsGoneDoesNotResendThePreviousRowsMail()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            // The listener task is never awaited; the test only needs something to accept the one
            // real mail.
            HostJobsTests.SmtpServer(listener, 2);
            int first = 0, gone = 0;
            try
            {
                first = QueueEdi("once@example.test", "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
                // A header without its body: the view gives no row for it.
                gone = Convert.ToInt32(Sql("insert into XDoc_Email_Header (Subject) values ('No body'); select scope_identity()"));
                Sql("insert into EmailQueue (EmailQueueTypeId, Id) values (3, @p0)", gone);
                Assert.Equal((int)ServicePeriodic.StatusTypes.Success, RunEmailQueues());
                // Exactly one log line means the bodiless row did not send the first row's mail a
                // second time.
                Assert.Equal(1, Convert.ToInt32(Sql("select count(*) from EmailQueueLog where Text = 'Email sent to once@example.test'")));
                Assert.Equal(0, Convert.ToInt32(Sql("select count(*) from EmailQueue")));
            }
            finally
            {
                listener.Stop();
                // Removes every type 3 queue row along with both headers, since the assertions may
                // have failed before the service cleared them.
                Sql("delete from EmailQueue where EmailQueueTypeId = 3; delete from XDoc_Email_Header where EHID in (@p0, @p1); delete from XDoc_Email_Body where EHID = @p0", first, gone);
            }
        }

        [Fact]
        public void S3_ARentalRowWhoseCustomerHasNoAddressIsLoggedToRentalProcessLogAndDropped()
        {
            // An empty EMail gives the customer no address to send to.
            int customer = Convert.ToInt32(Sql("insert into Customer_Table (AccountNumber, FirstName, LastName, EMail, fCantRent, NMRPStatus) values ('A903', 'Nora', 'Noaddress', '', @p0, 0); select scope_identity()", false));
            Sql("insert into Rental_History (RentalHId, LocationID, CustomerId, Xref, RentalPId, RentedDate, DueDate, RefundExpDate, Price, NonReturnCost, NonReturnFee) values (903, 2, @p0, 'R903', 1, getdate(), getdate(), getdate(), 0, 0, 0); insert into EmailQueue (EmailQueueTypeId, Id) values (1, 903)", customer);
            // One undeliverable rental row is enough to end the whole transfer in Error.
            Assert.Equal((int)ServicePeriodic.StatusTypes.Error, RunEmailQueues());
            // The row is dropped anyway rather than left to retry.
            Assert.Equal(0, Convert.ToInt32(Sql("select count(*) from EmailQueue where Id = 903")));
            // The failure is recorded in RentalProcessLog under rental process type 1, with the
            // account number in its text.
            Assert.Equal(true, Sql("select Error from RentalProcessLog where CustomerId = @p0 and RentalProcessTypeID = 1 and Text like '%blank email address for customer account:  A903%'", customer));
        }

        [Fact]
        public void S3_AQueuedMailThatCannotBeReadStaysQueuedAndEndsTheTransferInError()
        {
            // MailAddress refuses the customer's address before anything is sent.
            int ehid = QueueEdi("no address", "127.0.0.1:25");
            try
            {
                Assert.Equal((int)ServicePeriodic.StatusTypes.Error, RunEmailQueues());
                // Unlike the rental case, an unreadable Edi row stays queued.
                Assert.Equal(1, Convert.ToInt32(Sql("select count(*) from EmailQueue where Id = @p0", ehid)));
            }
            finally
            {
                // Cleans up by the one EHID, which keys the queue row, the header and the body
                // alike.
                Sql("delete from EmailQueue where Id = @p0; delete from XDoc_Email_Header where EHID = @p0; delete from XDoc_Email_Body where EHID = @p0", ehid);
            }
        }
    }
}
