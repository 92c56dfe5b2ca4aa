using System;
using System.Globalization;

// Converts a Gregorian date (yyyy-MM-dd, today when none is given) to the Persian calendar and back.
DateTime gregorian = args.Length > 0
	? DateTime.ParseExact(args[0], "yyyy-MM-dd", CultureInfo.InvariantCulture)
	: DateTime.Today;
PersianDate date = new PersianDate(gregorian);
Console.WriteLine(date.ToString("d"));
Console.WriteLine(date.ToLongDateString());
Console.WriteLine(date.ToDateTime().ToString("yyyy-MM-dd", CultureInfo.InvariantCulture));
