using System.Globalization;

namespace System
{
	/// <summary>
	/// The Persian (Jalali) calendar used by PersianDate; its rules come from the framework's
	/// <see cref="PersianCalendar"/>.
	/// </summary>
	public class JalaliCalendar : PersianCalendar
	{
	}
}
