using System;

namespace Melralor.Public.Common
{
	public static class DateTimeExtensions
	{
		/// <summary>
		/// Compares two dates, returns true if dateTime1 is earlier than or equals dateTime2 
		/// ignoring the Time part of the date time values.
		/// </summary>
		/// <param name="dateTime1">Event Date</param>
		/// <param name="dateTime2">From Date</param>
		public static bool BeforeOrEqualsIgnoreTimePart(this DateTime? dateTime1, DateTime? dateTime2)
		{
			// Ticks per day, used to truncate both values to midnight before comparing.
			const long ONE_DAY = TimeSpan.TicksPerDay;

			// Both null counts as equal, so an inclusive comparison passes; exactly one null
			// always fails.
			if (!dateTime1.HasValue && !dateTime2.HasValue)
			{
				return true;
			}

			if (dateTime1.HasValue && !dateTime2.HasValue)
			{
				return false;
			}
			if (!dateTime1.HasValue && dateTime2.HasValue)
			{
				return false;
			}
			
			if (dateTime1.HasValue && dateTime2.HasValue)
			{
				// Trimming by whole days keeps only the date; for example 5 March 23:59 and 5
				// March 00:01 both become 5 March 00:00 and compare equal.
				DateTime dateTime1CopyWoTime = Trim(dateTime1.Value, ONE_DAY);
				DateTime dateTime2CopyWoTime = Trim(dateTime2.Value, ONE_DAY);

				if (dateTime1CopyWoTime <= dateTime2CopyWoTime)
				{
					return true;
				}
				
			}

			return false;
		}

		/// <summary>
		/// Compares two dates, returns true if dateTime1 date is earlier than dateTime2 
		/// ignoring the Time part of the date time values.
		/// </summary>
		public static bool BeforeIgnoreTimePart(this DateTime? dateTime1, DateTime? dateTime2)
		{
			const long ONE_DAY = TimeSpan.TicksPerDay;

			// Both null is not strictly before, so a strict comparison returns false; any single
			// null also returns false.
			if (!dateTime1.HasValue && !dateTime2.HasValue)
			{
				return false;
			}

			if (dateTime1.HasValue && !dateTime2.HasValue)
			{
				return false;
			}
			if (!dateTime1.HasValue && dateTime2.HasValue)
			{
				return false;
			}

			if (dateTime1.HasValue && dateTime2.HasValue)
			{
				DateTime dateTime1CopyWoTime = Trim(dateTime1.Value, ONE_DAY);
				DateTime dateTime2CopyWoTime = Trim(dateTime2.Value, ONE_DAY);

				if (dateTime1CopyWoTime < dateTime2CopyWoTime)
				{
					return true;
				}

			}

			return false;
		}

		/// <summary>
		/// Compares two dates, returns true if dateTime1 is later than  or equals dateTime2 
		/// ignoring the Time part of the date time values.
		/// </summary>
		/// <param name="dateTime1">Event Date</param>
		/// <param name="dateTime2">From Date</param>
		public static bool AfterOrEqualsIgnoreTimePart(this DateTime? dateTime1, DateTime? dateTime2)
		{
			const long ONE_DAY = TimeSpan.TicksPerDay;

			if (!dateTime1.HasValue && !dateTime2.HasValue)
			{
				return true;
			}

			if (dateTime1.HasValue && !dateTime2.HasValue)
			{
				return false;
			}
			if (!dateTime1.HasValue && dateTime2.HasValue)
			{
				return false;
			}

			if (dateTime1.HasValue && dateTime2.HasValue)
			{
				DateTime dateTime1CopyWoTime = Trim(dateTime1.Value, ONE_DAY);
				DateTime dateTime2CopyWoTime = Trim(dateTime2.Value, ONE_DAY);

				if (dateTime1CopyWoTime >= dateTime2CopyWoTime)
				{
					return true;
				}

			}

			return false;
		}

		/// <summary>
		/// Compares two dates, returns true if dateTime1 is later than dateTime2 
		/// ignoring the Time part of the date time values.
		/// </summary>
		public static bool AfterIgnoreTimePart(this DateTime? dateTime1, DateTime? dateTime2)
		{
			const long ONE_DAY = TimeSpan.TicksPerDay;

			if (!dateTime1.HasValue && !dateTime2.HasValue)
			{
				return false;
			}

			if (dateTime1.HasValue && !dateTime2.HasValue)
			{
				return false;
			}
			if (!dateTime1.HasValue && dateTime2.HasValue)
			{
				return false;
			}

			if (dateTime1.HasValue && dateTime2.HasValue)
			{
				DateTime dateTime1CopyWoTime = Trim(dateTime1.Value, ONE_DAY);
				DateTime dateTime2CopyWoTime = Trim(dateTime2.Value, ONE_DAY);

				if (dateTime1CopyWoTime > dateTime2CopyWoTime)
				{
					return true;
				}

			}

			return false;
		}

		/// <summary>
		/// Compares two dates, returns true if dateTime1 is on the same day as dateTime2 
		/// ignoring the Time part of the date time values.
		/// </summary>
		public static bool EqualsIgnoreTimePart(this DateTime? dateTime1, DateTime? dateTime2)
		{
			// Both null counts as the same day; exactly one null does not.
			if (!dateTime1.HasValue && !dateTime2.HasValue)
			{
				return true;
			}

			if (dateTime1.HasValue && !dateTime2.HasValue)
			{
				return false;
			}
			if (!dateTime1.HasValue && dateTime2.HasValue)
			{
				return false;
			}

			if (dateTime1.HasValue && dateTime2.HasValue)
			{
				if (dateTime1.Value.Date == dateTime2.Value.Date)
				{
					return true;
				}

			}

			return false;
		}

		/// <summary>
		/// Compares two dates, returns true if dateTime1 is not on the same day as dateTime2 
		/// ignoring the Time part of the date time values.
		/// </summary>
		public static bool NotEqualsIgnoreTimePart(this DateTime? dateTime1, DateTime? dateTime2)
		{
			// Plain negation, so exactly one null value counts as not equal.
			return !EqualsIgnoreTimePart(dateTime1, dateTime2);
		}

		/// <summary>
		/// Removes the remainder of ticks modulo roundTicks; the result has Kind Unspecified, since
		/// the Kind is not carried over.
		/// </summary>
		private static DateTime Trim(this DateTime date, long roundTicks)
		{
			return new DateTime(date.Ticks - date.Ticks % roundTicks);
		}
	}
}
