using System;
using System.Security.Cryptography;
using System.Text;

namespace ObdeVik
{
	/// <summary>
	/// Extention -Integer- Methods
	/// </summary>
	public static class ExtInt
	{

		/// <summary>
		/// Gets this Integer as 4 bytes Array.
		/// </summary>
		/// <param name="number">this integer.</param>
		/// <param name="isMSB">MSB as first byte ? true : false (=> LSB as first byte ).</param>
		/// <param name="numPlaces">0 or 4 = all 4 bytes, 1 to 3 = number of low order bytes.</param>
		public static byte[] AsBytes( this int number, bool isMSB, int numPlaces = 0 )
		{
			// The bytes are reversed into big-endian order, assuming a little-endian host. Cases 1
			// to 3 keep only the low-order bytes, and any other count keeps all 4.
			byte[]	_return		= BitConverter.GetBytes( number );
			Array.Reverse( _return );

			switch( numPlaces )
			{
				case 4 :
					//keine Veränderung
					break;
				case 3 :
					_return	= ExtBytes.RemoveBytes( _return, 0, 1 );
					break;
				case 2 :
					_return	= ExtBytes.RemoveBytes( _return, 0, 2 );
					break;
				case 1 :
					_return	= ExtBytes.RemoveBytes( _return, 0, 3 );
					break;
			}

			// Example: 0x1234 with 2 places is first 12 34; when isMSB is false it is reversed to
			// 34 12.
			if( ! isMSB )
				Array.Reverse( _return );
			return _return;
		}

		/// <summary>
		/// Gets this Integer as Hex-String.
		/// </summary>
		/// <param name="number">this integer.</param>
		/// <param name="isMSB">MSB as first byte ? true : false (=> LSB as first byte ).</param>
		public static string AsHex( this int number, bool isMSB, bool removeSplitter = false, bool removeLeadingZero = false )
		{
			byte[]	bNumber			= BitConverter.GetBytes( number );
			Array.Reverse( bNumber );

			byte[]	bNumReduce;
			// Leading zero bytes are dropped, keeping at least one byte. Example: 0x00001A2B
			// reduces to 1A 2B.
			if( bNumber[ 0 ] == 0 && bNumber[ 1 ] == 0 &&  bNumber[ 2 ]  == 0 )
				bNumReduce		=  ExtBytes.RemoveBytes( bNumber, 0, 3 );
			else if( bNumber[ 0 ] == 0 && bNumber[ 1 ] == 0 )
				bNumReduce		=  ExtBytes.RemoveBytes( bNumber, 0, 2 );

			else if( bNumber[ 0 ] == 0 )
				bNumReduce		=  ExtBytes.RemoveBytes( bNumber, 0, 1 );
			else
				bNumReduce		= bNumber;

			// The reduced bytes are most significant first; LSB first reverses them.
			if( ! isMSB )
				Array.Reverse( bNumReduce );
			string hStr	= ExtBytes.AsHex( bNumReduce, removeSplitter );
			if( removeLeadingZero )
				hStr		= ( hStr.StartsWith( "0" ) ) ? ExtString.SubstringFrom( hStr, "0", true ) : hStr;
			return	hStr;
		}
		/// <summary>
		/// Modificiertes AsHEx zur Ausgabe im Fehlerfall im Analyser
		/// Letzter Parameter wird zur Hervorhebung auf true gesetzt;
		/// Der Vielfache Aufruf mit unterschiedlichen Parametern macht den Aufruf nicht schöner
		/// </summary>
		public static string AsHex( this int number )
		{
			return AsHex( number, true, true, true );
		}

		public static int	GetRandomValue( this int max, int min = 0 )
		{
			using ( var crypto = new RNGCryptoServiceProvider( ))
			{
				// The array only serves as a 4-byte buffer. Its initial contents are overwritten
				// by GetBytes.
				byte[] randomNumber	= max.AsBytes( false );
				long	range		= (long) max - min;
				// When max is less than or equal to min, min is returned without drawing.
				if( range <= 0 )
					return min;

				// Rejection sampling: values at or above the largest multiple of range that fits
				// below 2^32 are drawn again, so the modulo result is not biased.
				ulong	limit		= ( (ulong) uint.MaxValue + 1 ) / (ulong) range * (ulong) range;
				uint	value;
				do
				{
					crypto.GetBytes( randomNumber );
					value			= BitConverter.ToUInt32( randomNumber, 0 );
				}
				while( value >= limit );

				return (int) ( min + (long) ( value % (ulong) range ) );
			}


		}
	}

}
