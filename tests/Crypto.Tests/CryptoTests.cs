/*
 * Checks ObdeVik.Crypto.VerifyDataSignature against a new P-256 key made for each test. A real
 * signature verifies with an empty error. Changed data fails with an empty error. A key one byte
 * short fails and fills the error.
 */
using System.Linq;
using System.Security.Cryptography;
using System.Text;
using ObdeVik;
using Xunit;

namespace Crypto.Tests
{
    public class CryptoTests
    {
        /// <summary>Signs as the device stand-in does: P-256, SHA-256, raw r||s; the key as X||Y.</summary>
        static (byte[] data, byte[] signature, byte[] key) Signed()
        {
            using var ecdsa = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            byte[] data = Encoding.ASCII.GetBytes("challenge and logbook status");
            var q = ecdsa.ExportParameters(false).Q;
            // On P-256 X and Y are 32 bytes each, so the key is 64 bytes.
            return (data, ecdsa.SignData(data, HashAlgorithmName.SHA256), q.X.Concat(q.Y).ToArray());
        }

        [Fact]
        public void SignatureOfTheDeviceVerifies()
        {
            var (data, signature, key) = Signed();
            Assert.True(ObdeVik.Crypto.VerifyDataSignature(data, signature, key, out string error));
            Assert.Equal("", error);
        }

        [Fact]
        public void ChangedDataOrAKeyOfAnotherLengthFails()
        {
            var (data, signature, key) = Signed();
            // Flipping one bit of the data leaves signature and key well-formed, so the check just
            // returns false and the error stays empty.
            data[3] ^= 0x01;
            Assert.False(ObdeVik.Crypto.VerifyDataSignature(data, signature, key, out string error));
            Assert.Equal("", error);

            // This restores the data, so only the key length differs in the second check.
            data[3] ^= 0x01;
            Assert.False(ObdeVik.Crypto.VerifyDataSignature(data, signature, key.Take(63).ToArray(), out error));
            Assert.NotEqual("", error);
        }
    }
}
