namespace ObdeVik
{
    /// <summary>
    /// HDLC frame check sequence: CRC-16/X.25 (reflected polynomial 0x8408, start 0xFFFF, result
    /// complemented). The CRC of the ASCII text "123456789" is 0x906E.
    /// </summary>
    public static class HdlcChecksum
    {
        private static ushort Calculate(byte[] data, int offset, int count)
        {
            ushort crc = 0xFFFF;
            for (int i = offset; i < offset + count; i++)
            {
                crc ^= data[i];
                for (int bit = 0; bit < 8; bit++)
                    crc = ((crc & 0x0001) == 0x0001) ? (ushort)((crc >> 1) ^ 0x8408) : (ushort)(crc >> 1);
            }
            return (ushort)~crc;
        }

        private static byte[] AsBytes(ushort crc, bool lsbFirst)
        {
            return lsbFirst ? new byte[] { (byte)crc, (byte)(crc >> 8) } : new byte[] { (byte)(crc >> 8), (byte)crc };
        }

        private static bool Same(byte[] calc, byte[] crc)
        {
            return crc != null && crc.Length == 2 && crc[0] == calc[0] && crc[1] == calc[1];
        }

        /// <summary>
        /// CRC over count bytes from offset, low byte first as it is sent.
        /// </summary>
        public static byte[] GetBytes(ref byte[] data, int offset, int count)
        {
            return AsBytes(Calculate(data, offset, count), true);
        }

        public static bool Verify(ref byte[] data, int offset, int count, byte[] crc)
        {
            return Same(GetBytes(ref data, offset, count), crc);
        }

        /// <summary>
        /// CRC over the whole array, low byte first when lsbFirst is true, else high byte first.
        /// </summary>
        public static byte[] GetCRC(byte[] data, bool lsbFirst)
        {
            return AsBytes(Calculate(data, 0, data.Length), lsbFirst);
        }

        /// <summary>
        /// crc is taken high byte first.
        /// </summary>
        public static bool Verify(byte[] data, byte[] crc)
        {
            return Same(GetCRC(data, false), crc);
        }
    }
}
