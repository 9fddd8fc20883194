/*
 * Wraps one shared Random; RandomRange returns min inclusive to max exclusive.
 */
using System;

namespace Obravel.Common
{
	public static class CustomRandom
	{
		private static readonly Random random = new Random();
		
		public static int RandomRange(int min, int max)
		{
			return random.Next (min, max);
		}
	}
}
