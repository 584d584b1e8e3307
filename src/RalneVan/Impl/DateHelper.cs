using System;
using System.Globalization;

namespace RalneVan.Impl
{
	/// <summary>
	/// The string form in which dates cross to the native side: UTC, to the millisecond.
	/// </summary>
	public static class DateHelper
	{
		private const string Format = "yyyy-MM-dd'T'HH:mm:ss.fff'Z'";

		public static string StringFromDate(DateTime date)
		{
			return date.ToUniversalTime().ToString(Format, CultureInfo.InvariantCulture);
		}

		public static DateTime DateFromString(string date)
		{
			return DateTime.ParseExact(date, Format, CultureInfo.InvariantCulture,
				DateTimeStyles.AdjustToUniversal | DateTimeStyles.AssumeUniversal);
		}
	}
}
