/*
 * Tests for PersianDate. Each test builds its own values, either from a Gregorian DateTime or from
 * Persian year, month, day and time parts, and checks them against fixed expectations. They cover
 * conversion both ways, leap-year facts, Persian names, Saturday-based week numbering, calendar
 * arithmetic and format specifiers. Only the Today and Now checks read the system clock.
 */
using System;
using Xunit;

namespace Tests
{
	public class PersianDateTests
	{
		#region Conversion

		[Fact]
		public void GregorianDateConvertsToPersian()
		{
			// 2024-03-20 is Persian new year 1403/01/01, a Wednesday, and the time parts are
			// expected to carry over unchanged.
			DateTime dt = new DateTime(2024, 3, 20, 8, 3, 9);
			PersianDate pd = new PersianDate(dt);
			Assert.Equal((1403, 1, 1, 8, 3, 9), (pd.Year, pd.Month, pd.Day, pd.Hour, pd.Minute, pd.Second));
			Assert.Equal(PersianDayOfWeek.چهارشنبه, pd.DayOfWeek);
			Assert.Equal(DayOfWeek.Wednesday, pd.GregorianDayOfWeek);
			Assert.Equal(new TimeSpan(8, 3, 9), pd.TimeOfDay);
			Assert.Equal("1403-01-01 08:03:09", PersianDate.GetPersianDate(dt).ToString());
			Assert.Equal(DateTime.Today, PersianDate.Today.ToDateTime());
			// Now is read between two clock readings, so the range check still holds if the clock
			// ticks during the call.
			DateTime before = DateTime.Now;
			Assert.InRange(PersianDate.Now.ToDateTime(), before, DateTime.Now);
		}

		[Fact]
		public void PersianDateConvertsToGregorian()
		{
			DateTime expected = new DateTime(2025, 3, 20);
			// 1403 is a leap year, so Esfand 30 exists and is the last day before 1404 begins.
			PersianDate pd = new PersianDate(1403, 12, 30);
			Assert.Equal(expected, pd.ToDateTime());
			Assert.Equal(expected, pd.ToGregorianDateTime());
			Assert.Equal(expected, pd.DateTime);
			Assert.Equal(expected, PersianDate.GetGregorianDate(pd));
			Assert.Equal(expected.Add(new TimeSpan(8, 3, 9)), new PersianDate(1403, 12, 30, 8, 3, 9).DateTime);
		}

		/// <summary>
		/// Each row is invalid in its own way: Esfand 30 in common year 1402, a thirteenth month,
		/// and day 31 in month 7, which has 30 days.
		/// </summary>
		[Theory]
		[InlineData(1402, 12, 30)]
		[InlineData(1403, 13, 1)]
		[InlineData(1403, 7, 31)]
		public void InvalidPersianDateThrows(int year, int month, int day)
		{
			Assert.Throws<ArgumentOutOfRangeException>(() => new PersianDate(year, month, day));
			Assert.Throws<ArgumentOutOfRangeException>(() => new PersianDate(year, month, day, 8, 3, 9));
		}

		#endregion

		#region Calendar Facts

		[Fact]
		public void CalendarFactsFollowLeapYears()
		{
			// The month overloads take either an int or a PersianMonth value, and the two forms
			// are expected to agree.
			Assert.Equal(366, PersianDate.DaysInYear(1403));
			Assert.Equal(365, PersianDate.DaysInYear(1404));
			Assert.Equal(30, PersianDate.DaysInMonth(1403, PersianMonth.اسفند));
			Assert.Equal(29, PersianDate.DaysInMonth(1404, 12));
			Assert.Equal(29, PersianDate.GetDaysInMonth(1404, PersianMonth.اسفند));
			Assert.Equal(31, PersianDate.DaysInMonth(1404, 6));
			Assert.Equal(30, PersianDate.DaysInMonth(1404, 7));
			Assert.True(PersianDate.IsLeapDay(1403, 12, 30));
			Assert.False(PersianDate.IsLeapDay(1403, PersianMonth.اسفند, 29));
			// IsLeapMonth is expected to be false even for Esfand of a leap year.
			Assert.False(PersianDate.IsLeapMonth(1403, 12));
			Assert.False(PersianDate.IsLeapMonth(1403, PersianMonth.اسفند));
		}

		[Fact]
		public void LeapYearsAreNotEveryFourthYear()
		{
			// 1403 and 1408 are leap years five years apart, so a divisible-by-four rule would
			// fail on 1408.
			Assert.True(PersianDate.IsLeapYear(1403));
			Assert.False(PersianDate.IsLeapYear(1404));
			Assert.False(PersianDate.IsLeapYear(1407));
			Assert.True(PersianDate.IsLeapYear(1408));
		}

		#endregion

		#region Names

		[Fact]
		public void NamesArePersian()
		{
			// The Tuesday name holds a zero-width non-joiner between its parts, which the enum
			// identifier omits.
			Assert.Equal("سه\u200Cشنبه", PersianDate.GetDayOfWeekName(PersianDayOfWeek.سهشنبه));
			Assert.Equal("جمعه", PersianDate.GetDayOfWeekName(PersianDayOfWeek.جمعه));
			Assert.Equal("خرداد", PersianDate.GetMonthName(PersianMonth.خرداد));
			Assert.Equal(PersianDayOfWeek.شنبه, PersianDate.GetPersianDayOfWeek(DayOfWeek.Saturday));
			Assert.Equal(PersianDayOfWeek.دوشنبه, PersianDate.GetPersianDayOfWeek(DayOfWeek.Monday));
		}

		#endregion

		#region Weeks

		[Fact]
		public void WeeksAreCountedFromSaturday()
		{
			// 1403/02/10 is a Monday. Its week began on Saturday 1403/02/08, the seventh week
			// counted from the one holding the new year. Because Ordibehesht opened on a Saturday,
			// it is that month's second week. StartingDateOfWeek keeps the time of day.
			PersianDate pd = new PersianDate(1403, 2, 10, 8, 3, 9);
			Assert.Equal(7, pd.WeekOfYear);
			Assert.Equal(7, PersianDate.GetWeekOfYear(pd));
			Assert.Equal(2, pd.WeekOfMonth);
			Assert.Equal(2, PersianDate.GetWeekOfMonth(pd));
			Assert.Equal("1403/02/08 08:03:09", PersianDate.StartingDateOfWeek(pd).ToString("G"));
		}

		[Fact]
		public void WeeksRestartAtYearAndMonthEdges()
		{
			// 1402/12/29 is a Tuesday in week 53. The next day, 1403/01/01, is week 1, even though
			// its week started on Saturday 1402/12/26.
			PersianDate lastOfYear = new PersianDate(1402, 12, 29);
			PersianDate firstOfYear = lastOfYear.AddDays(1);
			Assert.Equal(53, lastOfYear.WeekOfYear);
			Assert.Equal(1, firstOfYear.WeekOfYear);
			Assert.Equal("1402/12/26", PersianDate.StartingDateOfWeek(firstOfYear).ToString("d"));
			// Farvardin began on a Wednesday, so days 25 to 31 form week 5.
			PersianDate lastOfMonth = new PersianDate(1403, 1, 31);
			Assert.Equal(5, lastOfMonth.WeekOfMonth);
			Assert.Equal(1, lastOfMonth.AddDays(1).WeekOfMonth);
		}

		[Fact]
		public void WeekOfYearStartsOnTheSaturdayOnOrBeforeTheNewYear()
		{
			// The week number comes before the year here. Week 6 starts 35 days after 1402/12/26,
			// on 1403/02/01, at midnight.
			Assert.Equal("1402/12/26 00:00:00", PersianDate.StartingDateOfWeek(1, 1403).ToString("G"));
			Assert.Equal("1403/02/01 00:00:00", PersianDate.StartingDateOfWeek(6, 1403).ToString("G"));
		}

		#endregion

		#region Arithmetic

		[Fact]
		public void ArithmeticCountsInThePersianCalendar()
		{
			// Adding a month to day 31 of month 6 clamps to 30 in month 7. Each one-unit step
			// rolls over into the next day.
			PersianDate pd = new PersianDate(1403, 6, 31, 23, 59, 59);
			Assert.Equal("1403/07/30 23:59:59", pd.AddMonths(1).ToString("G"));
			Assert.Equal("1403/07/01 23:59:59", pd.AddDays(1).ToString("G"));
			Assert.Equal("1403/07/01 00:59:59", pd.AddHours(1).ToString("G"));
			Assert.Equal("1403/07/01 00:00:59", pd.AddMinutes(1).ToString("G"));
			Assert.Equal("1403/07/01 00:00:00", pd.AddSeconds(1).ToString("G"));
			// Adding a year to leap day 1403/12/30 lands on 1404/12/29, since 1404 has no Esfand
			// 30.
			Assert.Equal("1404/12/29", new PersianDate(1403, 12, 30).AddYears(1).ToString("d"));
		}

		#endregion

		#region Formatting

		/// <summary>
		/// 1403/03/05 is a Saturday. The unlisted specifier "x" is expected to give the same output
		/// as "u".
		/// </summary>
		[Theory]
		[InlineData("d", "1403/03/05")]
		[InlineData("D", "شنبه، 5 خرداد 1403")]
		[InlineData("f", "شنبه، 5 خرداد 1403 08:03")]
		[InlineData("F", "شنبه، 5 خرداد 1403 08:03:09")]
		[InlineData("g", "1403/03/05 08:03")]
		[InlineData("G", "1403/03/05 08:03:09")]
		[InlineData("m", "5 خرداد")]
		[InlineData("t", "08:03")]
		[InlineData("T", "08:03:09")]
		[InlineData("u", "1403-03-05 08:03:09")]
		[InlineData("y", "خرداد 1403")]
		[InlineData("x", "1403-03-05 08:03:09")]
		public void FormatsByTheGivenSpecifier(string format, string expected)
		{
			Assert.Equal(expected, new PersianDate(1403, 3, 5, 8, 3, 9).ToString(format));
		}

		[Fact]
		public void NamedFormatsUseTheirSpecifiers()
		{
			PersianDate pd = new PersianDate(1403, 3, 5, 8, 3, 9);
			Assert.Equal("1403-03-05 08:03:09", pd.ToString());
			Assert.Equal("شنبه، 5 خرداد 1403", pd.ToLongDateString());
			Assert.Equal("1403/03/05", pd.ToShortDateString());
			// ToLongTimeString is expected to match the "F" output, date included.
			Assert.Equal("شنبه، 5 خرداد 1403 08:03:09", pd.ToLongTimeString());
		}

		[Fact]
		public void SetComponentsAreFormatted()
		{
			PersianDate pd = new PersianDate(1403, 3, 5, 8, 3, 9);
			// After the setters run, derived values such as week of year, weekday and Gregorian
			// date are expected to follow the new parts.
			Assert.Equal(11, pd.WeekOfYear);
			pd.Year = 1404;
			pd.Month = 4;
			pd.Day = 7;
			pd.Hour = 10;
			pd.Minute = 20;
			pd.Second = 30;
			Assert.Equal("1404/04/07 10:20:30", pd.ToString("G"));
			Assert.Equal(new DateTime(2025, 6, 28, 10, 20, 30), pd.ToDateTime());
			Assert.Equal(PersianDayOfWeek.شنبه, pd.DayOfWeek);
			Assert.Equal(16, pd.WeekOfYear);
			Assert.Equal("1404/04/08", pd.AddDays(1).ToString("d"));
		}

		#endregion
	}
}
