/*
 * Byte-array helpers for GZip compression and decompression, slicing, removing, joining and
 * reversing bytes, reading a big-endian unsigned integer, and turning bytes into text, hex or
 * Base64. A null source gives null from the GZip, slicing, removing, prepending, reversing, hex
 * and Base64 helpers. AsString gives an empty string instead, and AppendBytes returns the array to
 * append.
 */
using System;
using System.IO;
using System.Text;
using System.Collections.Generic;

namespace ObdeVik
{
    public static class ExtBytes
    {
        /// <summary>
        /// The whole array is reversed before BitConverter reads four bytes, so on a little-endian
        /// machine a four-byte input is read big-endian: {00,00,01,02} gives 258.
        /// </summary>
        public static uint ToUint32(this byte[] input) => BitConverter.ToUInt32(input.ReverseBytes(), 0);

        public static byte[] DeflateGzip(this byte[] input)
        {
            if (input == null)
                return null;
            byte[] deflatedBytes;
            using (var outStream = new MemoryStream())
            {
                // The GZip stream is disposed before ToArray so its final block and trailer reach
                // the memory stream; ToArray still works after that dispose has closed the memory
                // stream.
                using (var zStream = new System.IO.Compression.GZipStream(outStream, System.IO.Compression.CompressionMode.Compress))
                {
                    zStream.Write(input, 0, input.Length);
                }
                deflatedBytes = outStream.ToArray();
            }
            return deflatedBytes;
        }
        
        public static byte[] InflateGzip(this byte[] input)
        {
            if (input == null)
                return null;

            byte[] outBytes;
            using (var inStream = new MemoryStream(input))
            {
                using (var zStream = new System.IO.Compression.GZipStream(inStream, System.IO.Compression.CompressionMode.Decompress))
                {
                    using (var outStream = new MemoryStream())
                    {
                        // Input that is not valid GZip data makes this copy throw rather than
                        // return null.
                        zStream.CopyTo(outStream);
                        outBytes = outStream.ToArray();
                    }
                }
            }
            return outBytes;
        }

        public static byte[] SubBytes(this byte[] bSource, int startIdx, int count = 0)
        {
            // Negative int arguments become large uint values here, and a count of 0 means up to
            // the end.
            return bSource.SubBytes((uint)startIdx, (uint)count);
        }
        public static byte[] SubBytes(this byte[] bSource, uint startIdx, uint count = 0)
        {
            if (bSource == null)
                return null;
            // Length starts as the rest of the array from startIdx and is replaced by count when
            // one is given: for 10 bytes, startIdx 3 gives bytes 3 to 9, and count 4 gives bytes 3
            // to 6.
            uint length = (uint)bSource.Length;
            if(startIdx != 0)
                length -= startIdx;
            if (count != 0)
                length = count;
            var bytes = new byte[length];
            Array.Copy(bSource, startIdx, bytes, 0, bytes.Length);
            return bytes;
        }

        /// <summary>
        /// Remove count number bytes at startIdx
        /// </summary>
        public static byte[] RemoveBytes(this byte[] bSource, int startIdx, int count)
        {
            if (bSource == null)
                return null;
            // The bytes before startIdx and those after the removed run are kept: 8 bytes with
            // startIdx 2 and count 3 give bytes 0, 1, 5, 6 and 7.
            byte[] bDest = new byte[bSource.Length - count];
            Array.Copy(bSource, 0, bDest, 0, startIdx);
            Array.Copy(bSource, startIdx + count, bDest, startIdx, bSource.Length - startIdx - count);
            return bDest;
        }

        public static byte[] PrependBytes(this byte[] bSource, byte[] bPrepend)
        {
            if (bSource == null)
                return null;
            if (bPrepend == null)
                return bSource;
            byte[] bytes = new byte[bSource.Length + bPrepend.Length];
            Array.Copy(bPrepend, 0, bytes, 0, bPrepend.Length);
            Array.Copy(bSource, 0, bytes, bPrepend.Length, bSource.Length);
            return bytes;
        }

        public static byte[] AppendBytes(this byte[] bSource, byte[] bAppend)
        {
            // A null source returns the suffix as is, and a null or empty suffix returns the
            // source itself.
            if (bSource == null) return bAppend;
            if (bAppend == null || bAppend.Length == 0) return bSource;
            byte[] bytes = new byte[bSource.Length + bAppend.Length];
            Array.Copy(bSource, 0, bytes, 0, bSource.Length);
            Array.Copy(bAppend, 0, bytes, bSource.Length, bAppend.Length);
            return bytes;
        }

        public static byte[] ReverseBytes(this byte[] bSource)
        {
            if (bSource == null)
                return null;
            if (bSource.Length == 0)
                return bSource;
            byte[] bytes = new byte[bSource.Length];
            int j = 0;
            // i walks back from the last byte while j fills the copy from the front.
            for (int i = bSource.Length - 1; i >= 0; i--)
            {
                bytes[j] = bSource[i];
                j++;
            }
            return bytes;
        }

        public static string AsString(this byte[] input, Encoding enc) 
        {
            if (input == null)
                return "";
            if (enc == null)
                return System.Text.Encoding.Default.GetString(input);
            return enc.GetString(input);
        }

        public static string AsString1252(this byte[] input) 
        {
            return input.AsString(Encoding.GetEncoding(1252));
        }

        public static string AsHex(this byte[] input, bool removeSplitter = false) 
        {
            if (input == null)
                return null;
            // BitConverter writes dash-separated pairs such as "0A-FF"; dropping the dashes gives
            // "0AFF".
            if (removeSplitter)
                return BitConverter.ToString(input).Replace("-", "");
            return BitConverter.ToString(input);
        }

        public static string AsBase64(this byte[] input) 
        {
            return input == null ? null : input.IsNullOrEmpty() ? "" : Convert.ToBase64String(input);
        }
    }
}
