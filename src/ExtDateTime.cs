/*
 * Formats DateTime values as strings: a log time stamp with milliseconds, and ISO 8601 style dates
 * with or without a trailing Z.
 */
using System;
using System.Globalization;

namespace ObdeVik
{
	/// <summary>
	/// Extention -DateTime- Methods
	/// </summary>
	public static class ExtDateTime
	{
		/// <summary>
		/// With the default format, 5 ms appends ":005 ".
		/// </summary>
		public static string AsLogTime( this DateTime dt, string formatMilisek = ":000 " )
		{
			return dt.ToLongTimeString( ) + dt.Millisecond.ToString( formatMilisek );
		}

		public static string AsIsoDate( this DateTime dt )
		{
			return dt.ToString( "yyyy-MM-ddTHH:mm:ss", CultureInfo.InvariantCulture );
		}

		public static string AsUTCDate( this DateTime dt )
		{
			return dt.ToString( "yyyy-MM-ddTHH:mm:ssZ", CultureInfo.InvariantCulture );
		}

	}
}
