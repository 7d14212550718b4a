/*
 * Formats one byte as uppercase hex: AsHex is unpadded (10 gives "A") and AsHex2 always gives two
 * digits ("0A").
 */
namespace ObdeVik
{
    public static class ExtByte
    {
        public static string AsHex(this byte number)
        {
            return number.ToString("X");
        }

        public static string AsHex2(this byte number)
        {
            return number.ToString("X2");
        }
    }
}
