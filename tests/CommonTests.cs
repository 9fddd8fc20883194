/*
 * Checks that CustomDate converts seconds both ways and applies its static time shift, and that
 * CustomRandom keeps to its bounds.
 */
using System;
using Obravel.Common;
using Xunit;

namespace Obravel.Tests
{
	public class CommonTests
	{
		[Fact]
		public void CustomDateConvertsBothWaysAndShifts()
		{
			DateTime secondDay = new DateTime (2000, 1, 2, 0, 0, 0, DateTimeKind.Utc);
			// A value of 86400 is exactly one day of seconds, and it maps back to the same UTC
			// instant.
			Assert.Equal (86400, CustomDate.SecondsSinceReferenceDate (secondDay));
			Assert.Equal (secondDay, CustomDate.DateTimeFromSeconds (86400));

			int before = CustomDate.Now;
			CustomDate.timeShift = 1000;
			try
			{
				// The extra second allows the clock to tick between the two reads of Now.
				Assert.InRange (CustomDate.Now - before, 1000, 1001);
			}
			finally
			{
				// The shift is static shared state, so it is reset even when the assertion fails.
				CustomDate.timeShift = 0;
			}
		}

		[Fact]
		public void RandomRangeKeepsToItsBounds()
		{
			for (int i = 0; i < 100; i++)
			{
				// The upper bound is exclusive, so a range of 3 to 6 yields 3, 4 or 5.
				Assert.InRange (CustomRandom.RandomRange (3, 6), 3, 5);
			}
			Assert.Equal (7, CustomRandom.RandomRange (7, 7));
			Assert.Throws<ArgumentOutOfRangeException> (() => CustomRandom.RandomRange (8, 7));
		}
	}
}
