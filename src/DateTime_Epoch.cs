/*
 * Converts between Unix timestamps, in seconds or milliseconds, and DateTime values counted from
 * the Unix epoch in UTC.
 */
using System;

public static class DateTime_Epoch
{
	public static DateTime FromUnixTime(this long unixTime, bool millis = false)
	{
		DateTime lDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		if (millis)
		{
			return lDate.AddMilliseconds(unixTime);
		}
		else
		{
			return lDate.AddSeconds(unixTime);
		}
	}

	public static Int64 ToUnixTime(this DateTime date, bool millis = false)
	{
		DateTime lDate = new DateTime(1970, 1, 1, 0, 0, 0, DateTimeKind.Utc);

		// The subtraction ignores DateTimeKind, and Convert.ToInt64 rounds to the nearest whole
		// unit.
		if (!millis)
		{
			return System.Convert.ToInt64((date - lDate).TotalSeconds);
		}
		else
		{
			return System.Convert.ToInt64((date - lDate).TotalMilliseconds);
		}
	}
}
