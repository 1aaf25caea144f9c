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
            int ehid = Convert.ToInt32(Sql("insert into XDoc_Email_Header (Subject, CustName, CustEmail, EmailServer, FromAddress, FromName) values ('Your order', 'Buyer', @p0, @p1, 'store@example.test', 'Store'); select scope_identity()", to, server));
            Sql("insert into XDoc_Email_Body values (@p0, 'It has shipped'); insert into EmailQueue (EmailQueueTypeId, Id) values (3, @p0)", ehid);
            return ehid;
        }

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
        public void S3_AQueuedMailIsSentLoggedAndDeleted()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            Task<string> server = HostJobsTests.SmtpServer(listener);
            try
            {
                int ehid = QueueEdi("buyer@example.test", "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
                Assert.Equal((int)ServicePeriodic.StatusTypes.Success, RunEmailQueues());
                Assert.True(server.Wait(10000));
                Assert.Contains("Subject: Your order", server.Result);
                Assert.Contains("It has shipped", server.Result);
                Assert.Equal(false, Sql("select IsError from EmailQueueLog where Text = 'Email sent to buyer@example.test'"));
                Assert.Equal(0, Convert.ToInt32(Sql("select count(*) from EmailQueue where Id = @p0", ehid)));
                Assert.Equal(0, Convert.ToInt32(Sql("select count(*) from XDoc_Email_Header where EHID = @p0", ehid)));
            }
            finally
            {
                listener.Stop();
            }
        }

        [Fact]
        public void S3_AQueuedMailThatCannotBeReadStaysQueuedAndEndsTheTransferInError()
        {
            // MailAddress refuses the customer's address before anything is sent.
            int ehid = QueueEdi("no address", "127.0.0.1:25");
            try
            {
                Assert.Equal((int)ServicePeriodic.StatusTypes.Error, RunEmailQueues());
                Assert.Equal(1, Convert.ToInt32(Sql("select count(*) from EmailQueue where Id = @p0", ehid)));
            }
            finally
            {
                Sql("delete from EmailQueue where Id = @p0; delete from XDoc_Email_Header where EHID = @p0; delete from XDoc_Email_Body where EHID = @p0", ehid);
            }
        }
    }
}
