using System;
using System.Globalization;

namespace System
{
	/// <summary>
	/// Represents a persian date and time value.
	/// </summary>
	public struct PersianDate
	{
		#region Base Variables

		/// <summary>
		/// Shared by every instance; all Persian fields are derived from the stored Gregorian value
		/// through this calendar.
		/// </summary>
		static JalaliCalendar JCal = new JalaliCalendar();

		/// <summary>
		/// The single source for DateTime, TimeOfDay, GregorianDayOfWeek, week numbers and all
		/// arithmetic; the setters below move it and rebuild every field from it.
		/// </summary>
		DateTime _GDate;
		int _Day;
		int _Month;
		int _Year;
		int _Hour;
		int _Minute;
		int _Second;
		PersianDayOfWeek _DayOfWeek;
		int _WeekOfYear;

		#endregion

		#region Base Functions

		/// <summary>
		/// Create new PersianDate instance from a date and time.
		/// </summary>
		/// <param name="dt">DateTime value.</param>
		public PersianDate(DateTime dt)
		{
			_GDate = dt;
			_Day = JCal.GetDayOfMonth(dt);
			_Month = JCal.GetMonth(dt);
			_Year = JCal.GetYear(dt);
			_Hour = dt.Hour;
			_Minute = dt.Minute;
			_Second = dt.Second;
			// -1 marks the week of year as not yet computed; WeekOfYear fills it lazily.
			_WeekOfYear = -1;
			// Weekday comes from the Gregorian value, so it always matches the stored instant
			// rather than the Persian fields.
			_DayOfWeek = _GetPersianDayOfWeek(dt.DayOfWeek);
		}
		/// <summary>
		/// Create new instance of PersianDate from year, month and day.
		/// </summary>
		/// <param name="PYear">Year</param>
		/// <param name="PMonth">Month</param>
		/// <param name="PDay">Day</param>
		public PersianDate(int PYear, int PMonth, int PDay)
		{
			// DateTime interprets the year, month and day in JCal and stores the Gregorian
			// equivalent; an out-of-range Persian day or month throws here.
			DateTime dt = new DateTime(PYear, PMonth, PDay, 0, 0, 0, 0, JCal);
			_GDate = dt;
			_Day = JCal.GetDayOfMonth(dt);
			_Month = JCal.GetMonth(dt);
			_Year = JCal.GetYear(dt);
			_Hour = dt.Hour;
			_Minute = dt.Minute;
			_Second = dt.Second;
			_WeekOfYear = -1;
			_DayOfWeek = _GetPersianDayOfWeek(dt.DayOfWeek);
		}
		/// <summary>
		/// Create new PersianDate instance from PersianDate year, month and day and time h:m:s.
		/// </summary>
		/// <param name="PYear">Year</param>
		/// <param name="PMonth">Month</param>
		/// <param name="PDay">Day</param>
		/// <param name="h">Hour</param>
		/// <param name="m">Minute</param>
		/// <param name="s">Second</param>
		public PersianDate(int PYear, int PMonth, int PDay, int h, int m, int s)
		{
			DateTime dt = new DateTime(PYear, PMonth, PDay, h, m, s, 0, JCal);
			_GDate = dt;
			_Day = JCal.GetDayOfMonth(dt);
			_Month = JCal.GetMonth(dt);
			_Year = JCal.GetYear(dt);
			_Hour = dt.Hour;
			_Minute = dt.Minute;
			_Second = dt.Second;
			_WeekOfYear = -1;
			_DayOfWeek = _GetPersianDayOfWeek(dt.DayOfWeek);
		}
		#endregion

		#region Properties

		/// <summary>
		/// Gets or sets the day component of the date represented by this instance.
		/// </summary>
		public int Day
		{
			get { return _Day; }
			set { _SetComponents(_Year, _Month, value, _Hour, _Minute, _Second); }
		}
		/// <summary>
		/// Gets or sets the month component of the date represented by this instance.
		/// </summary>
		public int Month
		{
			get { return _Month; }
			set { _SetComponents(_Year, value, _Day, _Hour, _Minute, _Second); }
		}
		/// <summary>
		/// Gets or sets the year component of the date represented by this instance.
		/// </summary>
		public int Year
		{
			get { return _Year; }
			set { _SetComponents(value, _Month, _Day, _Hour, _Minute, _Second); }
		}
		/// <summary>
		/// Gets or sets the hour component of the date represented by this instance.
		/// </summary>
		public int Hour
		{
			get { return _Hour; }
			set { _SetComponents(_Year, _Month, _Day, value, _Minute, _Second); }
		}
		/// <summary>
		/// Gets or sets the minute component of the date represented by this instance.
		/// </summary>
		public int Minute
		{
			get { return _Minute; }
			set { _SetComponents(_Year, _Month, _Day, _Hour, value, _Second); }
		}
		/// <summary>
		/// Gets or sets the second component of the date represented by this instance.
		/// </summary>
		public int Second
		{
			get { return _Second; }
			set { _SetComponents(_Year, _Month, _Day, _Hour, _Minute, value); }
		}
		/// <summary>
		/// Gets the Gregorian day of week represented by this instance.
		/// </summary>
		public System.DayOfWeek GregorianDayOfWeek
		{
			get { return _GDate.DayOfWeek; }
		}
		/// <summary>
		/// Gets the Persian day of week represented by this instance.
		/// </summary>
		public PersianDayOfWeek DayOfWeek
		{
			get { return _DayOfWeek; }
		}
		/// <summary>
		/// Gets the time of the day represented by this instance.
		/// </summary>
		public TimeSpan TimeOfDay
		{
			get { return _GDate.TimeOfDay; }
		}
		/// <summary>
		/// Gets the week of the year represented by this instance.
		/// </summary>
		public int WeekOfYear
		{
			get
			{
				// Because this is a struct, the cached value is written to whatever copy the
				// getter runs on; a read through a readonly field or a returned copy recomputes
				// every time.
				if (_WeekOfYear != -1)
					return _WeekOfYear;
				else
				{
					_WeekOfYear = GetWeekOfYear(this);
					return _WeekOfYear;
				}
			}
		}
		/// <summary>
		/// Gets the week of the month represented by this instance.
		/// </summary>
		public int WeekOfMonth
		{
			get
			{
				return GetWeekOfMonth(this);
			}
		}
		/// <summary>
		/// Gets the Gregorian date represented by this instance.
		/// </summary>
		public DateTime DateTime
		{
			get { return _GDate; }
		}
		/// <summary>
		/// Gets today date.
		/// </summary>
		public static PersianDate Today
		{
			get { return new PersianDate(DateTime.Today); }
		}
		/// <summary>
		/// Gets current date and time.
		/// </summary>
		public static PersianDate Now
		{
			get { return new PersianDate(DateTime.Now); }
		}
		#endregion

		#region Conversion Functions
		private static PersianDayOfWeek _GetPersianDayOfWeek(System.DayOfWeek GregorianDayOfWeek)
		{
			int t = (int)GregorianDayOfWeek;
			// Maps Gregorian Sunday=0..Saturday=6 onto Persian Saturday=0..Friday=6: Saturday (6)
			// becomes 0 and every other day shifts by one, e.g. Monday (1) becomes 2.
			if (GregorianDayOfWeek == System.DayOfWeek.Saturday) return PersianDayOfWeek.شنبه;
			else return (PersianDayOfWeek)(t + 1);
		}

		#endregion

		#region Methods

		/// <summary>
		/// Returns the number of days in the specified month and year.
		/// </summary>
		/// <param name="Year">A persian year.</param>
		/// <param name="Month">A persian month.</param>
		/// <returns>The number of days in month for the specified year.</returns>
		public static int DaysInMonth(int Year, PersianMonth Month)
		{
			return JCal.GetDaysInMonth(Year, (int)Month);
		}
		/// <summary>
		/// Returns the number of days in the specified month and year.
		/// </summary>
		/// <param name="Year">A persian year.</param>
		/// <param name="Month">A persian month.</param>
		/// <returns>The number of days in month for the specified year.</returns>
		public static int DaysInMonth(int Year, int Month)
		{
			return JCal.GetDaysInMonth(Year, Month);
		}
		/// <summary>
		/// Returns the number of days in the specified year.
		/// </summary>
		/// <param name="Year">A persian year.</param>
		/// <returns>The number of days in the specified year.</returns>
		public static int DaysInYear(int Year)
		{
			return JCal.GetDaysInYear(Year);
		}
		/// <summary>
		/// Converts the value of the specified Persian day of week to its Persian name.
		/// </summary>
		/// <param name="DayOfWeek">A PersianDayOfWeek value whose name is to be retrieved.</param>
		/// <returns>Retrieves the name of enumeration member.</returns>
		public static string GetDayOfWeekName(PersianDayOfWeek DayOfWeek)
		{
			// The enum member name cannot hold the zero-width non-joiner, so this day's display
			// name is built by hand with U+200C between its two parts.
			if (DayOfWeek == PersianDayOfWeek.سهشنبه)
				return "سه\u200Cشنبه";
			else
				return Enum.GetName(typeof(PersianDayOfWeek), DayOfWeek);
		}
		/// <summary>
		/// Returns the number of days in the specified month and year.
		/// </summary>
		/// <param name="Year">A Persian year.</param>
		/// <param name="Month">A Persian month.</param>
		/// <returns>The number of days.</returns>
		public static int GetDaysInMonth(int Year, PersianMonth Month)
		{
			return DaysInMonth(Year, Month);
		}
		/// <summary>
		/// Get DateTime value of PersianDate.
		/// </summary>
		/// <param name="Pd">A PersianDate value.</param>
		/// <returns>DateTime value.</returns>
		public static DateTime GetGregorianDate(PersianDate Pd)
		{
			return Pd._GDate;
		}
		/// <summary>
		/// Converts the value of the specified Persian month to its Persian name.
		/// </summary>
		/// <returns>The name of specified Persian month.</returns>
		/// <param name="Month">A Persian month.</param>
		public static string GetMonthName(PersianMonth Month)
		{
			return Enum.GetName(typeof(PersianMonth), Month);
		}
		/// <summary>
		/// Converts these Gregorian Date &amp; Time value to Persian Date time.
		/// </summary>
		/// <param name="GregorianDate">Gregorian Date &amp; Time value.</param>
		/// <returns>Persian Date &amp; Time value.</returns>
		public static PersianDate GetPersianDate(DateTime GregorianDate)
		{
			return new PersianDate(GregorianDate);
		}
		/// <summary>
		/// Converts the value of the specified Gregorian day of week to its Persian day of week value.
		/// </summary>
		/// <param name="GregorianDayOfWeek">A Gregorian day of week value</param>
		/// <returns>A Persian day of week value.</returns>
		public static PersianDayOfWeek GetPersianDayOfWeek(System.DayOfWeek GregorianDayOfWeek)
		{
			return _GetPersianDayOfWeek(GregorianDayOfWeek);
		}
		/// <summary>
		/// Get week of year of this instance.
		/// </summary>
		/// <param name="Pd">PersianDate value.</param>
		/// <returns>A number value indicates week of year of specified date and time.</returns>
		public static int GetWeekOfYear(PersianDate Pd)
		{
			return JCal.GetWeekOfYear(Pd._GDate, CalendarWeekRule.FirstDay, System.DayOfWeek.Saturday);
		}
		/// <summary>
		/// Get week of month of this instance.
		/// </summary>
		/// <param name="Pd">PersianDate value.</param>
		/// <returns>A number value indicates week of month of specified date and time.</returns>
		public static int GetWeekOfMonth(PersianDate Pd)
		{
			// Week of month is the week-of-year difference from the first day of the same Persian
			// month, plus one, so the first day of a month is always week 1. Example: a date in
			// year-week 12 whose month began in year-week 10 gives 3.
			return JCal.GetWeekOfYear(Pd._GDate, CalendarWeekRule.FirstDay, System.DayOfWeek.Saturday) - JCal.GetWeekOfYear(new PersianDate(Pd.Year, Pd.Month, 1)._GDate, CalendarWeekRule.FirstDay, System.DayOfWeek.Saturday) + 1;
		}
		/// <summary>
		/// Determines whether the specified instance of PersianDate is in a persian leap day.
		/// </summary>
		/// <param name="Year">A Persian year.</param>
		/// <param name="Month">A Persian month.</param>
		/// <param name="Day">A Day (of month).</param>
		/// <returns>true if the specified instance is the leap day otherwise return false</returns>
		public static bool IsLeapDay(int Year, PersianMonth Month, int Day)
		{
			return JCal.IsLeapDay(Year, (int)Month, Day);
		}
		/// <summary>
		/// Determines whether the specified instance of PersianDate is in a persian leap day.
		/// </summary>
		/// <param name="Year">A Persian year.</param>
		/// <param name="Month">A Persian month.</param>
		/// <param name="Day">A Day (of month).</param>
		/// <returns>true if the specified instance is the leap day otherwise return false</returns>
		public static bool IsLeapDay(int Year, int Month, int Day)
		{
			return JCal.IsLeapDay(Year, Month, Day);
		}
		/// <summary>
		/// Determines whether the specified instance of PersianDate is in a persian leap month.
		/// </summary>
		/// <param name="Year">A Persian year.</param>
		/// <param name="Month">A Persian month.</param>
		/// <returns>true if the specified instance is the leap month otherwise return false</returns>
		public static bool IsLeapMonth(int Year, int Month)
		{
			return JCal.IsLeapMonth(Year, Month);
		}
		/// <summary>
		/// Determines whether the specified instance of PersianDate is in a persian leap month.
		/// </summary>
		/// <param name="Year">A Persian year.</param>
		/// <param name="Month">A Persian month.</param>
		/// <returns>true if the specified instance is the leap month otherwise return false</returns>
		public static bool IsLeapMonth(int Year, PersianMonth Month)
		{
			return JCal.IsLeapMonth(Year, (int)Month);
		}
		/// <summary>
		/// Determines whether the specified instance of PersianDate is in a persian leap year.
		/// </summary>
		/// <param name="Year">A Persian year.</param>
		/// <returns>true if the specified instance is the leap year otherwise return false</returns>
		public static bool IsLeapYear(int Year)
		{
			return JCal.IsLeapYear(Year);
		}
		/// <summary>
		/// Get starting date of the week containing a date.
		/// </summary>
		/// <param name="Pd">PersianDate value.</param>
		/// <returns>Starting date of the week containing the given date.</returns>
		public static PersianDate StartingDateOfWeek(PersianDate Pd)
		{
			// Days back to the previous Saturday: Sunday (0) goes back 1, Friday (5) goes back 6,
			// Saturday (6) stays. The time of day is kept, not reset to midnight.
			int d = (int)Pd._GDate.DayOfWeek;
			DateTime dt;
			if (Pd._GDate.DayOfWeek != System.DayOfWeek.Saturday)
				dt = Pd._GDate.AddDays(-(d + 1));
			else
				dt = Pd._GDate;
			return new PersianDate(dt);
		}
		/// <summary>
		/// Get starting date of a week of year.
		/// </summary>
		/// <param name="WeekOfYear">Week of year.</param>
		/// <param name="Year">Year.</param>
		/// <returns>Starting date of given week of year.</returns>
		public static PersianDate StartingDateOfWeek(int WeekOfYear, int Year)
		{
			// Week 1 starts on the Saturday on or before 1 Farvardin; each later week 7 days on.
			return StartingDateOfWeek(new PersianDate(Year, 1, 1)).AddDays(7 * (WeekOfYear - 1));
		}
		/// <summary>
		/// Converts the value of instance to DateTime.
		/// </summary>
		/// <returns>This value represents the DateTime representation of this value.</returns>
		public DateTime ToDateTime()
		{
			return _GDate;
		}
		/// <summary>
		/// Converts the value of instance to DateTime(Gregorian calendar).
		/// </summary>
		/// <returns>This value represents the DateTime representation of this value.(Gregorian calandar)</returns>
		public DateTime ToGregorianDateTime()
		{
			return _GDate;
		}
		/// <summary>
		/// Adds a specified number of days to the value of this instance.
		/// </summary>
		/// <param name="days">A number of whole and fractional days.</param>
		/// <returns>An object whose value is the sum of the date and time represented by this instance and the number of days represented by days.</returns>
		public PersianDate AddDays(double days)
		{
			return new PersianDate(_GDate.AddDays(days));
		}
		/// <summary>
		/// Adds a specified number of hours to the value of this instance.
		/// </summary>
		/// <param name="hours">A number of whole and fractional hours.</param>
		/// <returns>An object whose value is the sum of the date and time represented by this instance and the number of days represented by hours.</returns>
		public PersianDate AddHours(double hours)
		{
			return new PersianDate(_GDate.AddHours(hours));
		}
		/// <summary>
		/// Adds a specified number of minutes to the value of this instance.
		/// </summary>
		/// <param name="minutes">A number of whole and fractional minutes.</param>
		/// <returns>An object whose value is the sum of the date and time represented by this instance and the number of days represented by minutes.</returns>
		public PersianDate AddMinutes(double minutes)
		{
			return new PersianDate(_GDate.AddMinutes(minutes));
		}
		/// <summary>
		/// Adds a specified number of seconds to the value of this instance.
		/// </summary>
		/// <param name="seconds">A number of whole and fractional seconds.</param>
		/// <returns>An object whose value is the sum of the date and time represented by this instance and the number of days represented by seconds.</returns>
		public PersianDate AddSeconds(double seconds)
		{
			return new PersianDate(_GDate.AddSeconds(seconds));
		}
		/// <summary>
		/// Adds a specified number of months to the value of this instance.
		/// </summary>
		/// <param name="months">A number of whole months.</param>
		/// <returns>An object whose value is the sum of the date and time represented by this instance and the number of months represented by months.</returns>
		public PersianDate AddMonths(int months)
		{
			// Month and year arithmetic goes through JCal so that months are counted in the
			// Persian calendar, not the Gregorian one.
			return new PersianDate(JCal.AddMonths(_GDate, months));
		}
		/// <summary>
		/// Adds a specified number of years to the value of this instance.
		/// </summary>
		/// <param name="years">A number of whole years.</param>
		/// <returns>An object whose value is the sum of the date and time represented by this instance and the number of years represented by years.</returns>
		public PersianDate AddYears(int years)
		{
			return new PersianDate(JCal.AddYears(_GDate, years));
		}
		#endregion

		#region ToString Functions
		/// <summary>
		/// Converts the value of the current PersianDate object to its equivalent string representation using the specified format.
		/// </summary>
		/// <param name="format">A single format specifier that indicates how to format the value of this PersianDate object.</param>
		/// <returns>A string representation of value of the current PersianDate object as specified by format.</returns>
		public string ToString(string format)
		{
			switch (format)
			{
				case "d": return TwoDigits(Year)+"/"+TwoDigits(Month)+"/"+TwoDigits(Day);
				// Long forms print day and year without padding and use the Persian comma between
				// weekday and day.
				case "D": return GetDayOfWeekName(this.DayOfWeek) + "، " + this.Day + " " + GetMonthName((PersianMonth)(this.Month)) + " " + this.Year;
				case "f": return GetDayOfWeekName(this.DayOfWeek) + "، " + this.Day + " " + GetMonthName((PersianMonth)(this.Month)) + " " + this.Year + " " + TwoDigits(Hour) + ":" + TwoDigits(Minute);
				case "F": return GetDayOfWeekName(this.DayOfWeek) + "، " + this.Day + " " + GetMonthName((PersianMonth)(this.Month)) + " " + this.Year + " " + TwoDigits(Hour) + ":" + TwoDigits(Minute) + ":" + TwoDigits(Second);
				case "g": return TwoDigits(Year)+"/"+TwoDigits(Month)+"/"+TwoDigits(Day)+" "+TwoDigits(Hour)+":"+TwoDigits(Minute);
				case "G": return TwoDigits(Year)+"/"+TwoDigits(Month)+"/"+TwoDigits(Day)+" "+TwoDigits(Hour)+":"+TwoDigits(Minute)+":"+TwoDigits(Second);
				// Day is left unpadded here, unlike the numeric forms.
				case "m": return Day + " " + GetMonthName((PersianMonth)Month);
				case "t": return TwoDigits(Hour)+":"+TwoDigits(Minute);
				case "T": return TwoDigits(Hour)+":"+TwoDigits(Minute)+":"+TwoDigits(Second);
				case "u": return TwoDigits(Year)+"-"+TwoDigits(Month)+"-"+TwoDigits(Day)+" "+TwoDigits(Hour)+":"+TwoDigits(Minute)+":"+TwoDigits(Second);
				case "y": return GetMonthName((PersianMonth)Month) + " " + Year;
				// Any other format, including null, falls back to the sortable "u" form via
				// ToString().
				default: return this.ToString();
			}
		}
		/// <summary>
		/// Converts the value of the current PersianDate object to its equivalent string representation.
		/// </summary>
		/// <returns>A string representation of the value of the current PersianDate object.</returns>
		public override string ToString()
		{
			// Default text is "u", e.g. 1392-01-05 08:03:09, which sorts in date order for
			// four-digit years.
			return this.ToString("u");
		}
		/// <summary>
		/// Converts the value of the current PersianDate object to its equivalent long time string representation.
		/// </summary>
		/// <returns>A string that contains long time string representation of the current PersianDate object.</returns>
		public string ToLongTimeString()
		{
			return this.ToString("F");
		}
		/// <summary>
		/// Converts the value of the current PersianDate object to its equivalent long date string representation.
		/// </summary>
		/// <returns>A string that contains long date string representation of the current PersianDate object.</returns>
		public string ToLongDateString()
		{
			return this.ToString("D");
		}
		/// <summary>
		/// Converts the value of the current PersianDate object to its equivalent short date string representation.
		/// </summary>
		/// <returns>A string that contains short date string representation of the current PersianDate object.</returns>
		public string ToShortDateString()
		{
			return this.ToString("d");
		}
		#endregion

		#region Private Functions
		/// <summary>
		/// Moves this instance to the given Persian date and time, keeping the fraction of a second
		/// and the kind of the stored value; an out-of-range component throws, as in the constructors.
		/// </summary>
		void _SetComponents(int PYear, int PMonth, int PDay, int h, int m, int s)
		{
			this = new PersianDate(_GDate + (new DateTime(PYear, PMonth, PDay, h, m, s, 0, JCal) - new DateTime(_Year, _Month, _Day, _Hour, _Minute, _Second, 0, JCal)));
		}
		/// <summary>
		/// Pads the integer part with leading zeros to Length and puts the sign first; e.g. (-5, 3,
		/// false) gives "-005". The decimal point itself is dropped, so 1.5 becomes "15" with
		/// Length 1.
		/// </summary>
		static string FormatNumbers(double Number, int Length, bool ShowPlusSign)
		{
			string res = "";
			if (Number < 0)
			{
				res = "-";
				Number = -Number;
			}
			else if (ShowPlusSign)
			{
				res = "+";
			}
			// Number.ToString() uses the current culture, so a culture with a comma separator
			// never enters the split branch.
			string nstr = Number.ToString();

			string s0;
			string s1;
			if (nstr.IndexOf(".") > -1)
			{
				s0 = nstr.Split('.')[0];
				s1 = nstr.Split('.')[1];
			}
			else
			{
				s0 = nstr;
				s1 = "";
			}

			while (s0.Length < Length)
			{
				s0 = "0" + s0;
			}
			return res + s0 + s1;
		}
		/// <summary>
		/// Pads single-character values to two, so 7 gives "07"; values already two or more
		/// characters, such as a four-digit year, are returned unchanged.
		/// </summary>
		static string TwoDigits(double Number)
		{
			if(Number.ToString().Length == 1)
				return "0" + Number.ToString();
			else
				return Number.ToString();
		}
		#endregion
	}
}
