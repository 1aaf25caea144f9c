using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using SelvaNix;
using WELTEREN.Utility;
using Xunit;

namespace WELTEREN.Tests
{
    /// <summary>Jobs on the SQL Server stand-in; scripts/db-start.sh has set it up and the WPServer DSN.</summary>
    public class SqlServerJobsTests
    {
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
            int hist = Convert.ToInt32(Scalar("insert into POS_Open_History (POSID) values (@v); select scope_identity()", 901));
            Assert.True(new COMCloseStore().CloseStore("WPServer", "pos", "pos", 901, hist));
            Assert.IsType<DateTime>(Scalar("select CloseDate from POS_Open_History where POSHistoryID = @v", hist));

            var errors = new List<string>();
            var closer = new PosCloseStore();
            closer.ErrorMessage += errors.Add;
            Assert.False(closer.Close("WPServer", "pos", "pos", 901, hist));
            Assert.Equal(new[] { "Register 901 is not open." }, errors);
        }

        [Fact]
        public void U10_WithNeitherKeyNorHardwareConfigurationNoModuleIsInstalled()
        {
            var key = new COMObjLicenceKey();
            var conn = new SqlConnection(Conn);
            conn.Open();
            key.LoadKeyFromDB(conn);
            Assert.Equal(ConnectionState.Closed, conn.State);
            Assert.Equal(0, key.MaskValue);
            foreach (PurchasedProductsMask mask in Enum.GetValues(typeof(PurchasedProductsMask)))
                Assert.False(key.IsMaskFlagSet(mask));
            Assert.Equal(0, Convert.ToInt32(Scalar("select count(*) from SystemParameters where ParamType = @v", 4222)));
        }

        [Fact]
        public void LogErrorAddsASystemLogEntry()
        {
            string text = "log test " + Guid.NewGuid();
            using (var c = new SqlConnection(Conn))
            {
                c.Open();
                GlobalFunctions.LogError(c, 1, 2, 3, 44, 5, 6, 7, text, "odbc", 8, "native", 9, 10);
            }
            Assert.Equal(44, Convert.ToInt32(Scalar("select ModuleID from SystemLog where AppText = @v", text)));
        }
    }
}
