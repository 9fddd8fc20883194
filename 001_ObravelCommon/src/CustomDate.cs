/*
 * Converts between DateTime values and whole seconds from a fixed UTC reference instant; Now adds
 * an adjustable shift to current UTC time.
 */
using System;

namespace Obravel.Common
{
	public static class CustomDate // time independent datetime
	{
		// epoch time (seconds since 1.01.2000)
		public static int Now
		{
			get { return SecondsSinceReferenceDate (DateTime.UtcNow) + timeShift; }
		}

		/// <summary>
		/// Offset in seconds added to each Now reading.
		/// </summary>
		public static int timeShift = 0;

		private static readonly DateTime StartDateTime = new DateTime (2000, 1, 1, 0, 0, 0, 0, DateTimeKind.Utc);
		
		public static int SecondsSinceReferenceDate(DateTime date)
		{
			return SecondsSinceReferenceTicks (date.Ticks);
		}
		
		public static int SecondsSinceReferenceTicks(long ticks)
		{
			// Uses raw Ticks, so the date's Kind is ignored.
			TimeSpan timeSince2000 = new TimeSpan (ticks - StartDateTime.Ticks);
			// The cast drops fractional seconds.
			return (int)timeSince2000.TotalSeconds;
		}
		
		public static DateTime DateTimeFromSeconds(int seconds)
		{
			return StartDateTime.AddSeconds (seconds);
		}
	}
}
