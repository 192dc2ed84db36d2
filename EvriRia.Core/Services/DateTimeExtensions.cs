/*
 * Computes calendar boundaries relative to today, plus two extension helpers for any date. The
 * week calculations count Sunday as day 0.
 */
using System;

namespace EvriRia.Core.Services
{
    public static class DateTimeExtensions
    {
        public static DateTime FirstDayOfCurrentMonth()
        {
            var d = DateTime.Today;
            return new DateTime(d.Year, d.Month, 1);
        }

        public static DateTime LatsDayOfCurrentMonth()
        {
            var d = DateTime.Today;
            return new DateTime(d.Year, d.Month, DateTime.DaysInMonth(d.Year, d.Month));
        }

        public static DateTime FirstDayOfLastMonth()
        {
            var d = DateTime.Today;
            var currentMonthStart = new DateTime(d.Year, d.Month, 1);
            return currentMonthStart.AddMonths(-1);
        }

        public static DateTime LastDayOfLastMonth()
        {
            var d = DateTime.Today;
            var currentMonthStart = new DateTime(d.Year, d.Month, 1);
            // Stepping back one day from the first of the current month handles year rollover: any
            // day in January yields 31 December of the previous year.
            return currentMonthStart.AddDays(-1);
        }

        public static DateTime FirstDayOfLastWeek()
        {
            var dd = DateTime.Today;
            // On a Wednesday (3) this steps back 10 days to the previous week's Sunday.
            // LastDayOfLastWeek steps back 4 days, to that week's Saturday.
            return dd.AddDays(-(int)DateTime.Now.DayOfWeek - 7);
        }

        public static DateTime LastDayOfLastWeek()
        {
            var dd = DateTime.Today;
            return dd.AddDays(-(int)DateTime.Now.DayOfWeek - 1);
        }

        public static DateTime FirstDayOfCurrentWeek()
        {
            return DateTime.Today.AddDays(-(int)DateTime.Today.DayOfWeek);
        }


        public static DateTime StartOfWeek(this DateTime dt, DayOfWeek startOfWeek)
        {
            // Enum subtraction gives a value from -6 to 6, and adding 7 to negative values keeps
            // the step backwards. Example: Sunday (0) with a Monday (1) start gives -1, then 6,
            // landing on the preceding Monday.
            int diff = dt.DayOfWeek - startOfWeek;
            if (diff < 0)
            {
                diff += 7;
            }

            return dt.AddDays(-1 * diff).Date;
        }

        public static DateTime LastDateInmonth(this DateTime dt, DayOfWeek startOfWeek)
        {
            return new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));
        }
    }
}
