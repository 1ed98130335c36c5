/*
 * Date arithmetic for reporting periods and due dates: year, quarter, month and semi-monthly
 * boundaries, searches for a day of the month or week, and banking-day steps that skip Saturdays,
 * Sundays and the holidays Main.GetHolidaysFor returns for a TypeJur. Most results are built with
 * new DateTime or .Date, so they carry midnight rather than the input's time of day. Filing
 * workers inherit this class and call these methods directly, and DateGetterExtensions exposes the
 * protected internal ones as extension methods.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Syvetix.EFP.DeadlineCalculator
{
	public class DateGetter
	{
		public DateGetter()
		{
			
		}

		#region DateTime property getters
		protected internal DateTime DTGetFirstDayOfYear(DateTime dt)
		{
			return new DateTime(dt.Year, 1, 1);
		}
		protected internal DateTime DTGetLastDayOfYear(DateTime dt)
		{
			return new DateTime(dt.Year, 12, 31);
		}
		protected internal DateTime DTGetFirstDayOfNextYear(DateTime dt)
		{
			return new DateTime(dt.Year + 1, 1, 1);
		}
		protected DateTime DTGetLastDayOfNextYear(DateTime dt)
		{
			return new DateTime(dt.Year + 1, 12, 31);
		}
		protected internal DateTime DTGetFirstDayOfQuarter(DateTime dt)
		{
			// Steps back one month at a time until the month is January, April, July or October,
			// then takes day 1, so an August 20 input becomes July 1.
			while (dt.Month % 3 != 1)
			{
				dt = dt.AddMonths(-1);
			}
			return DTGetFirstDayOfMonth(dt).Date;
		}
		protected internal DateTime DTGetLastDayOfQuarter(DateTime dt)
		{
			// Integer division rounds up to the quarter's last month: February gives (4/3)*3 = 3,
			// and November gives (13/3)*3 = 12.
			int month = ((dt.Month + 2) / 3) * 3;
			return DTGetLastDayOfMonth(new DateTime(dt.Year, month, 1)).Date;
		}
		protected internal DateTime DTGetFirstDayOfNextQuarter(DateTime dt)
		{
			// The do-while always moves at least one month, so an input already in a quarter's
			// first month, such as January 15, gives April 1 and not January 1.
			do {
				dt = dt.AddMonths(1);
			}while (dt.Month % 3 != 1);
			return DTGetFirstDayOfMonth(dt).Date;
		}
		protected DateTime DTGetLastDayOfNextQuarter(DateTime dt)
		{
			return DTGetLastDayOfQuarter(DTGetFirstDayOfNextQuarter(dt));
		}
		protected internal DateTime DTGetFirstDayOfMonth(DateTime dt)
		{
			return DTSetDay(dt, 1);
		}
		protected internal DateTime DTGetLastDayOfMonth(DateTime dt)
		{
			return new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));
		}
		protected internal DateTime DTGetFirstDayOfNextMonth(DateTime dt)
		{
			// AddMonths clamps to the shorter month, so January 31 becomes February 28 or 29
			// before the day is set to 1.
			DateTime nextMonth = dt.AddMonths(1);
			return DTSetDay(nextMonth, 1);
		}
		protected internal DateTime DTGetLastDayOfNextMonth(DateTime dt)
		{
			dt = dt.AddMonths(1);
			return new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));
		}
		protected DateTime DTGetFirstDayOfSemiMonthlyPeriod(DateTime dt)
		{
			if (dt.Day < 16) {
				return new DateTime(dt.Year, dt.Month, 1);
			} else {
				return new DateTime(dt.Year, dt.Month, 16);
			}
		}
		protected DateTime DTGetLastDayOfSemiMonthlyPeriod(DateTime dt)
		{
			if (dt.Day < 16) {
				return new DateTime(dt.Year, dt.Month, 15);
			} else {
				return new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));
			}
		}
		protected DateTime DTGetFirstDayOfNextSemiMonthlyPeriod(DateTime dt)
		{
			if (dt.Day < 16) {
				return new DateTime(dt.Year, dt.Month, 16);
			} else {
				// From the second half of a month, the next period starts on the 1st of the
				// following month, and AddMonths carries the year over, so December 20 gives
				// January 1 of the next year.
				DateTime nextMonth = dt.AddMonths(1);
				return new DateTime(nextMonth.Year, dt.AddMonths(1).Month, 1);
			}
		}
		protected DateTime DTGetLastDayOfNextSemiMonthlyPeriod(DateTime dt)
		{
			if (dt.Day < 16) {
				return new DateTime(dt.Year, dt.Month, DateTime.DaysInMonth(dt.Year, dt.Month));
			} else {
				DateTime nextMonth = dt.AddMonths(1);
				return new DateTime(nextMonth.Year, dt.AddMonths(1).Month, 15);
			}
		}
		protected DateTime DTGetLastDayOfMonthAfterQuarter(DateTime dt)
		{
			// February 10 goes to March 31, then to April 30 after AddMonths clamps the day, and
			// the last-day step keeps April 30.
			dt = DTGetLastDayOfQuarter(dt.Date);
			dt = dt.AddMonths(1);
			dt = DTGetLastDayOfMonth(dt);
			return dt.Date;
		}
		protected internal DateTime DTGetNextDayInDays(DateTime dt, int[] days, bool lookAtToday)
		{
			// When lookAtToday is false, the search starts tomorrow. It stops only on a day of the
			// month listed in days, so days must hold a value from 1 to 31. With {15, 30} and
			// January 20, the result is January 30, and a 31 is found only in a 31-day month.
			if (!lookAtToday)
				dt = dt.AddDays(1);
			List<int> n = new List<int>(days);
			while (!n.Contains(dt.Day)) {
				dt = dt.AddDays(1);
			}
			return dt.Date;
		}
		protected DateTime DTGetPreviousDayInDays(DateTime dt, int[] days, bool lookAtToday)
		{
			if (!lookAtToday)
				dt = dt.AddDays(-1);
			List<int> n = new List<int>(days);
			while (!n.Contains(dt.Day)) {
				dt = dt.AddDays(-1);
			}
			return dt.Date;
		}
		protected DateTime DTGetPreviousBankingDay(DateTime dt, TypeJur tj)
		{
			// Always moves back at least one day and keeps dt's time of day, unlike most helpers
			// here. A Monday with no holidays before it gives the Friday.
			do {
				dt = dt.AddDays(-1);
			} while (dt.DayOfWeek == DayOfWeek.Saturday || dt.DayOfWeek == DayOfWeek.Sunday || Main.GetHolidaysFor(tj).Contains(dt.Date));
			return dt;
		}
		protected DateTime DTGetNextDay(DateTime dt, int day)
		{
			do {
				dt = dt.AddDays(1);
			} while (dt.Day != day);
			return dt.Date;
		}
		protected internal DateTime DTAddBankingDays(DateTime dt, int daysToAdd, TypeJur tj)
		{
			// A step onto a Saturday, Sunday or holiday decrements i, so only banking days count:
			// Friday plus one gives Monday when Monday is not a holiday. A count of zero or less
			// returns dt's date unchanged.
			for (int i = 0; i < daysToAdd; i++) {
				dt = dt.AddDays(1);
				if (dt.DayOfWeek == DayOfWeek.Saturday || dt.DayOfWeek == DayOfWeek.Sunday || Main.GetHolidaysFor(tj).Contains(dt)) {
					i--;
				}
			}
			return dt.Date;
		}
		protected DateTime DTGetNextDayOfWeek(DateTime dt, DayOfWeek dow, bool lookAtToday = true)
		{
			// With lookAtToday true, stepping back one day first lets the do-while return dt
			// itself when it already falls on dow; otherwise the result is strictly later.
			if (lookAtToday)
				dt = dt.AddDays(-1);
			do {
				dt = dt.AddDays(1);
			} while (dt.DayOfWeek != dow);
			return dt.Date;
		}
		protected DateTime DTGetPreviousDayOfWeek(DateTime dt, DayOfWeek dow, bool lookAtToday = true)
		{
			if (lookAtToday)
				dt = dt.AddDays(1);
			do {
				dt = dt.AddDays(-1);
			} while (dt.DayOfWeek != dow);
			return dt.Date;
		}
		protected void DTGetFederalLookBack(DateTime transactionDate, out DateTime begLookBack, out DateTime endLookBack)
		{
			// For a transaction in year Y, the range runs from July 1 of Y-2 to July 1 of Y-1.
			begLookBack = new DateTime(transactionDate.Year - 2, 7, 1);
			endLookBack = new DateTime(transactionDate.Year - 1, 7, 1);
		}
		protected DateTime DTGetDayOfMonth(DateTime dt, int day)
		{
			return new DateTime(dt.Year, dt.Month, day).Date;
		}
		protected internal DateTime DTGetDayOfNextMonth(DateTime dt, int dayOfMonth)
		{
			// The DateTime constructor throws when dayOfMonth is past the end of the target month,
			// as 31 does for a January input.
			return DTGetDayOfMonth(dt.AddMonths(1), dayOfMonth);
		}
		protected internal DateTime DTSetDay(DateTime dt, int day)
		{
			return new DateTime(dt.Year, dt.Month, day);
		}
		protected internal string DTGetQuarterNameWithSuffixAndYear(DateTime dt)
		{
			return DTGetQuarterNameWithSuffix(dt) + " " + dt.Year.ToString();
		}
		protected string DTGetQuarterNameWithSuffix(DateTime dt)
		{
			DateTime q1End = DTGetLastDayOfQuarter(dt);
			if (q1End.Month == 3)
				return "1st Quarter";
			else if (q1End.Month == 6)
				return "2nd Quarter";
			else if (q1End.Month == 9)
				return "3rd Quarter";
			else if (q1End.Month == 12)
				return "4th Quarter";
			else
				return null;
		}
		protected int DTGetQuarter(DateTime dt)
		{
			DateTime q1End = DTGetLastDayOfQuarter(dt);
			if (q1End.Month == 3)
				return 1;
			else if (q1End.Month == 6)
				return 2;
			else if (q1End.Month == 9)
				return 3;
			else if (q1End.Month == 12)
				return 4;
			else
				return -1;
		}
		#endregion
	}

	/// <summary>
	/// Extension forms of the DateGetter methods, for calls written as dt.DTGetFirstDayOfYear().
	/// </summary>
	public static class DateGetterExtensions
	{
		/// <summary>
		/// One shared instance serves every call because the wrapped methods are instance members.
		/// Only protected internal members can be reached from this class, so protected ones such
		/// as DTGetPreviousBankingDay have no extension form.
		/// </summary>
		static readonly DateGetter getter = new DateGetter();

		public static DateTime DTGetFirstDayOfYear(this DateTime dt)
		{
			return getter.DTGetFirstDayOfYear(dt);
		}
		public static DateTime DTGetLastDayOfYear(this DateTime dt)
		{
			return getter.DTGetLastDayOfYear(dt);
		}
		public static DateTime DTGetFirstDayOfNextYear(this DateTime dt)
		{
			return getter.DTGetFirstDayOfNextYear(dt);
		}
		public static DateTime DTGetFirstDayOfQuarter(this DateTime dt)
		{
			return getter.DTGetFirstDayOfQuarter(dt);
		}
		public static DateTime DTGetLastDayOfQuarter(this DateTime dt)
		{
			return getter.DTGetLastDayOfQuarter(dt);
		}
		public static DateTime DTGetFirstDayOfNextQuarter(this DateTime dt)
		{
			return getter.DTGetFirstDayOfNextQuarter(dt);
		}
		public static DateTime DTGetFirstDayOfMonth(this DateTime dt)
		{
			return getter.DTGetFirstDayOfMonth(dt);
		}
		public static DateTime DTGetLastDayOfMonth(this DateTime dt)
		{
			return getter.DTGetLastDayOfMonth(dt);
		}
		public static DateTime DTGetFirstDayOfNextMonth(this DateTime dt)
		{
			return getter.DTGetFirstDayOfNextMonth(dt);
		}
		public static DateTime DTGetLastDayOfNextMonth(this DateTime dt)
		{
			return getter.DTGetLastDayOfNextMonth(dt);
		}
		public static DateTime DTGetDayOfNextMonth(this DateTime dt, int dayOfMonth)
		{
			return getter.DTGetDayOfNextMonth(dt, dayOfMonth);
		}
		public static DateTime DTSetDay(this DateTime dt, int day)
		{
			return getter.DTSetDay(dt, day);
		}
		public static string DTGetQuarterNameWithSuffixAndYear(this DateTime dt)
		{
			return getter.DTGetQuarterNameWithSuffixAndYear(dt);
		}
		public static DateTime DTGetNextDayInDays(this DateTime dt, int[] days, bool lookAtToday)
		{
			return getter.DTGetNextDayInDays(dt, days, lookAtToday);
		}
		public static DateTime DTAddBankingDays(this DateTime dt, int daysToAdd, TypeJur tj)
		{
			return getter.DTAddBankingDays(dt, daysToAdd, tj);
		}
	}
}
