using System;
using System.Data.SqlClient;
using SelvaNix;
using WELTEREN.WPServer.Common;
using WELTEREN.WPServer.Standard;
using Xunit;

namespace WELTEREN.Tests
{
    /// <summary>Server objects run as the host runs them (IServicePeriodic), on the SQL Server stand-in.</summary>
    public class ServerObjectTests
    {
        static object Sql(string sql)
        {
            using (var c = new SqlConnection(GlobalFunctions.CreateConnectionFromDSN("WPServer", "wpserver", "wpserver")))
            {
                c.Open();
                return new SqlCommand(sql, c).ExecuteScalar();
            }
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
        public void S3_AQueuedMailThatCannotBeReadStaysQueuedAndEndsTheTransferInError()
        {
            // Cto mails are read from a view that this database lacks.
            Sql("insert into EmailQueue (EmailQueueTypeId, Id) values (4, 77)");
            try
            {
                Assert.Equal((int)ServicePeriodic.StatusTypes.Error, RunEmailQueues());
                Assert.Equal(1, Convert.ToInt32(Sql("select count(*) from EmailQueue where Id = 77")));
            }
            finally
            {
                Sql("delete from EmailQueue where Id = 77");
            }
        }
    }
}
