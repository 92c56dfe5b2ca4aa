namespace System
{
	/// <summary>
	/// Indicates day of week
	/// </summary>
	public enum PersianDayOfWeek
	{
		/// <summary>
		/// Order follows the Persian week starting on Saturday at 0; _GetPersianDayOfWeek depends
		/// on this numbering.
		/// </summary>
		شنبه,
		يکشنبه,
		دوشنبه,
		سهشنبه,
		چهارشنبه,
		پنجشنبه,
		جمعه
	}
}
