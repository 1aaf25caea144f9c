/*
 * Checks how Schedule.IsDue decides whether a routing runs, for daily, weekly, monthly, repeating
 * and continuous schedules. Due and MonthlyDue wrap IsDue so that each assertion reads as a
 * schedule, a current time and a last run. A last test inserts a routing row through Sql, starts a
 * Host on a free port, and drives it with ServiceCommandClient: it reads the status, runs the
 * routing, polls the transfer table, and shuts the routing down.
 */
using System;
using System.Data.SqlClient;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using WELTEREN.WPServer;
using WELTEREN.WPServerUtil;
using Xunit;

namespace WELTEREN.Tests
{
    /// <summary>The WPServer host: its schedule rules, and 008's ServiceCommandClient against it on the stand-in.</summary>
    public class WPServerHostTests
    {
        // Monday 14 December 2026
        static readonly DateTime Mon = new DateTime(2026, 12, 14);

        static bool Due(Schedule s, DateTime now, DateTime lastRun)
        {
            return s.IsDue(now, lastRun);
        }

        /// <summary>
        /// Builds a monthly schedule (RoutingType 2) and asks at noon on the given December 2026
        /// day, with no earlier run. As the cases below read, position 0 is first, 1 second, 3
        /// fourth and 4 last.
        /// </summary>
        static bool MonthlyDue(int pos, int day, int nDay)
        {
            return new Schedule { RoutingType = 2, MonthPos = pos, MonthDay = day }.IsDue(new DateTime(2026, 12, nDay, 12, 0, 0), DateTime.MinValue);
        }

        [Fact]
        public void DailyRunsOnceFromItsStartTime()
        {
            // Only the time of day of StartTime counts; the year-2000 date does not stop a Monday
            // 08:00 run.
            var s = new Schedule { StartTime = new DateTime(2000, 1, 1, 8, 0, 0) };
            Assert.False(Due(s, Mon.AddHours(7.9), DateTime.MinValue));
            Assert.True(Due(s, Mon.AddHours(8), DateTime.MinValue));
            // The routing already ran at 08:00 that day, so it is not due again until 08:00 the
            // next day.
            Assert.False(Due(s, Mon.AddHours(23), Mon.AddHours(8)));
            Assert.True(Due(s, Mon.AddDays(1).AddHours(8), Mon.AddHours(8)));
        }

        [Fact]
        public void WeeklyRunsOnTheDaysOfTheMaskFromMondayBit0()
        {
            // Bit 0 is Monday and bit 6 is Sunday, so the mask is 65; Mon plus six days is Sunday
            // 20 December.
            var s = new Schedule { RoutingType = 1, WeekDays = 1 | 1 << 6 };
            Assert.True(Due(s, Mon, DateTime.MinValue));
            Assert.False(Due(s, Mon.AddDays(1), DateTime.MinValue));
            Assert.True(Due(s, Mon.AddDays(6), DateTime.MinValue));
        }

        [Fact]
        public void MonthlyRunsOnTheNthOrLastGivenDay()
        {
            // December 2026 starts on a Tuesday and ends on a Thursday.
            Assert.True(MonthlyDue(0, 2, 7));    // first Monday
            Assert.False(MonthlyDue(0, 2, 14));
            Assert.True(MonthlyDue(4, 5, 31));   // last Thursday
            Assert.False(MonthlyDue(4, 5, 24));
            Assert.True(MonthlyDue(1, 8, 2));    // second day
            Assert.False(MonthlyDue(1, 8, 1));
            // The 5th is a Saturday, so it is the first weekend day, and Sunday the 6th is the
            // second.
            Assert.True(MonthlyDue(0, 9, 5));    // first weekend day: Saturday 5th
            Assert.False(MonthlyDue(0, 9, 6));
            Assert.True(MonthlyDue(1, 9, 6));
            // The weekdays run Tue 1, Wed 2, Thu 3, Fri 4, so the 4th is the fourth weekday.
            Assert.True(MonthlyDue(3, 10, 4));   // fourth weekday
            Assert.False(MonthlyDue(3, 10, 7));
            Assert.True(MonthlyDue(4, 10, 31));  // last weekday
            Assert.False(MonthlyDue(4, 10, 30));
            // A negative position is never due.
            Assert.False(MonthlyDue(-1, 8, 2));
        }

        [Fact]
        public void RepeatRunsAgainAfterItsIntervalWithinTheDay()
        {
            DateTime eight = Mon.AddHours(8);
            // With the default unit, an interval of 30 means 30 minutes after the last run.
            var s = new Schedule { StartTime = eight, Period = true, PeriodInterval = 30 };
            Assert.False(Due(s, eight.AddMinutes(29), eight));
            Assert.True(Due(s, eight.AddMinutes(30), eight));
            // Unit 1 switches to hours, so 90 minutes is short of the 2-hour interval.
            s.PeriodUnit = 1;
            s.PeriodInterval = 2;
            Assert.False(Due(s, eight.AddMinutes(90), eight));
            Assert.True(Due(s, eight.AddHours(2), eight));
            // The base interval overrides the period: 5 in the default unit is due after 5
            // minutes.
            s.UseBaseInterval = true;
            s.BaseInterval = 5;
            Assert.True(Due(s, eight.AddMinutes(5), eight));
            s.BaseIntervalUnit = 2;
            Assert.Equal(TimeSpan.FromMinutes(1), s.Interval);
        }

        [Fact]
        public void ContinuousPollsEvery2sAndEvery30sWhileWaiting()
        {
            // A continuous schedule ignores the start time and is due 2 seconds after its last
            // run.
            var s = new Schedule { Continuous = true };
            Assert.False(Due(s, Mon.AddSeconds(1), Mon));
            Assert.True(Due(s, Mon.AddSeconds(2), Mon));
            s.Waiting = true;
            Assert.False(Due(s, Mon.AddSeconds(29), Mon));
            Assert.True(Due(s, Mon.AddSeconds(30), Mon));
        }

        static object Sql(string sql, object value)
        {
            using (var c = new SqlConnection(SelvaNix.GlobalFunctions.CreateConnectionFromDSN("WPServer", "wpserver", "CHANGE_ME")))
            {
                c.Open();
                var cmd = new SqlCommand(sql, c);
                cmd.Parameters.AddWithValue("@v", value);
                return cmd.ExecuteScalar();
            }
        }

        [Fact]
        public void H2_ServiceCommandClientReadsTheStatusAndRunsARoutingNow()
        {
            // Weekly on no day: it runs only when asked.
            int id = Convert.ToInt32(Sql("insert into Web_Routing (ProgId, Routing_Type, WeekDays) values (@v, 1, 0); select scope_identity()", "WELTEREN.Wpserver.EmailQueueService"));
            // Port 0 lets the OS pick a free port, which is read and released so that Host can
            // listen on it.
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            int port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();

            using (var host = new Host())
            using (var client = new ServiceCommandClient(port, "tcp", Host.ServiceName, "localhost"))
            {
                Assert.True(host.Start(port));
                string lastRun;
                // The new routing has never run, so its status is 2 and its last run is empty.
                Assert.Equal(2, client.GetStatus(id, 0, out lastRun));
                Assert.Equal("", lastRun);

                client.RunNow(id, 0);
                int status = 0;
                // Polls the transfer row up to 100 times, 100 ms apart, until its Status reaches
                // 3; while no row exists, null counts as 0.
                for (int i = 0; i < 100 && status < 3; i++, Thread.Sleep(100))
                    status = Convert.ToInt32(Sql("select Status from Web_Transfer where Routing_Id = @v", id) ?? 0);
                Assert.InRange(status, 3, 4);
                client.GetStatus(id, 0, out lastRun);
                Assert.NotEqual("", lastRun);

                // After Shutdown the routing reports status 3.
                client.Shutdown(id, 0);
                Assert.Equal(3, client.GetStatus(id, 0, out lastRun));
            }
        }
    }
}
