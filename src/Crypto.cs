using System;
using System.Linq;
using System.Security.Cryptography;

namespace ObdeVik
{
	/// <summary>
	/// The kryptographic functions.
	/// </summary>
	public static class Crypto
	{
		/// <summary>
		/// Verifies the data signature with ECDSA.
		/// </summary>
		/// <returns><c>true</c>, if data signature was verified, <c>false</c> otherwise.</returns>
		/// <param name="data">Data.</param>
		/// <param name="signature">Signature.</param>
		/// <param name="pubKey">Pub key.</param>
		/// <param name="errorText">Error text.</param>
		public static bool	VerifyDataSignature( byte[] data, byte[] signature, byte[] pubKey, out string errorText )
		{
			bool bRet	= false;
			errorText	= "";
			try
			{
				ECPoint	point	= new ECPoint( );
				// The public key must be the 64-byte raw X||Y form of a P-256 point. Other lengths
				// make Create throw, which is reported through errorText and returns false.
				point.X			= pubKey.Take( 32 ).ToArray( );
				point.Y			= pubKey.Skip( 32 ).ToArray( );

				ECParameters para	= new ECParameters( );
				para.Curve			= ECCurve.NamedCurves.nistP256;
				para.Q				= point;
				var ecdsa			= ECDsa.Create( para );

				// VerifyData hashes the data with SHA-256 and expects the signature as raw r||s
				// (IEEE P1363 format), not DER.
				bRet				= ecdsa.VerifyData( data, signature, HashAlgorithmName.SHA256 );
			}
			catch ( Exception e )
			{
				errorText	+= e.Message + "\n" + e.StackTrace;
			}

			return bRet;
		}

	}
}
