namespace System
{
	/// <summary>
	/// Indicates a persian month.
	/// </summary>
	public enum PersianMonth
	{
		/// <summary>
		/// Starts at 1 so a month number from the calendar casts directly to this enum.
		/// </summary>
		فروردين = 1,
		ارديبهشت,
		خرداد,
		تير,
		مرداد,
		شهريور,
		مهر,
		آبان,
		آذر,
		دی,
		بهمن,
		اسفند
	}
}
