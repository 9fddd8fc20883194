using System;

namespace Obravel.Logger
{
	public static class Log
	{
		// Writes one formatted error line to standard error.
		public static void e(string format, params object[] args)
		{
			Console.Error.WriteLine (format, args);
		}
	}
}
