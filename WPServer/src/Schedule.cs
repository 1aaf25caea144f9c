using System;

namespace WELTEREN.WPServer
{
    /// <summary>
    /// When a routing runs: the schedule columns of its Web_Routing row and the rules of the native
    /// service (WPServerNative Module1.cs: GetBaseInterval, GetPeriodicInterval, IsDue*, IsWeekDaySelected,
    /// MatchesMonthPosition, IsContReady, GetContPollInterval).
    /// </summary>
    public class Schedule
    {
        /// <summary>Polls instead of keeping a schedule (continuous = 1).</summary>
        public bool Continuous;

        /// <summary>0 daily, 1 weekly, 2 monthly (routing_type).</summary>
        public int RoutingType;

        /// <summary>Its time of day is when the routing first runs on a day (start_time).</summary>
        public DateTime StartTime;

        /// <summary>Weekly: the days it runs, bit 0 Monday .. bit 6 Sunday (weekdays).</summary>
        public int WeekDays;

        /// <summary>Monthly: 0..3 the first..fourth, 4 the last (month_pos); -1 none.</summary>
        public int MonthPos = -1;

        /// <summary>
        /// Monthly: which day (month_day): 1..7 that day of the week, Sunday..Saturday, as
        /// COleDateTime counts them; 8 any day; 9 a weekend day; 10 a weekday. -1 none.
        /// </summary>
        public int MonthDay = -1;

        /// <summary>Repeats within the day after the start time (period), every PeriodInterval
        /// minutes (period_unit 0) or hours (1).</summary>
        public bool Period;
        public int PeriodUnit;
        public int PeriodInterval;

        /// <summary>Repeats at the base interval instead (use_base_interval): BaseInterval minutes
        /// (base_interval_unit 0) or hours (1), or one minute (2).</summary>
        public bool UseBaseInterval;
        public int BaseInterval;
        public int BaseIntervalUnit;

        /// <summary>Continuous: its last poll found it still busy; it then polls every 30 s.</summary>
        public bool Waiting;

        /// <summary>
        /// The time between runs: the continuous poll, the base interval, the repeat, or a minute
        /// when the routing runs once a day (GetContPollInterval, GetPeriodicInterval).
        /// </summary>
        public TimeSpan Interval
        {
            get
            {
                if (Continuous)
                    return TimeSpan.FromSeconds(Waiting ? 30 : 2);
                if (UseBaseInterval)
                    return BaseIntervalUnit == 2 ? TimeSpan.FromMinutes(1) : BaseIntervalUnit == 1 ? TimeSpan.FromHours(BaseInterval) : TimeSpan.FromMinutes(BaseInterval);
                if (!Period)
                    return TimeSpan.FromMinutes(1);
                return PeriodUnit == 0 ? TimeSpan.FromMinutes(PeriodInterval) : PeriodUnit == 1 ? TimeSpan.FromHours(PeriodInterval) : TimeSpan.Zero;
            }
        }

        /// <summary>
        /// Whether the routing, last run at lastRun (MinValue: never), is due at now. A continuous
        /// routing is due each poll. Otherwise it is due from the start time of the day on: once a
        /// day, or with a repeat again each Interval after its last run; weekly only on the days of
        /// the mask, monthly only on the day its position names.
        /// </summary>
        public bool IsDue(DateTime now, DateTime lastRun)
        {
            if (Continuous)
                return now >= lastRun + Interval;
            DateTime start = now.Date + StartTime.TimeOfDay;
            if (now < start || lastRun >= start && (!Period || now < lastRun + Interval))
                return false;
            if (RoutingType == 1)
                return (WeekDays >> ((int)now.DayOfWeek + 6) % 7 & 1) != 0;
            if (RoutingType == 2)
                return IsMonthPositionDue(now.Date);
            return true;
        }

        private bool IsMonthPositionDue(DateTime day)
        {
            if (MonthPos < 0 || MonthPos > 4 || !IsMonthDay(day))
                return false;
            int before = 0, after = 0;
            for (DateTime d = day.AddDays(1 - day.Day); d.Month == day.Month; d = d.AddDays(1))
            {
                if (IsMonthDay(d) && d != day)
                {
                    if (d < day) before++; else after++;
                }
            }
            return MonthPos == 4 ? after == 0 : before == MonthPos;
        }

        private bool IsMonthDay(DateTime d)
        {
            int nDow = (int)d.DayOfWeek + 1;
            return nDow == MonthDay || MonthDay == 8 || MonthDay == 9 && (nDow == 1 || nDow == 7) || MonthDay == 10 && nDow >= 2 && nDow <= 6;
        }
    }
}
