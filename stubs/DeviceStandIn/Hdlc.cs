// Stand-in for the metering device: its own HDLC frame and checksum code, written from what the
// program sends and expects. It shares no code with src/, so it checks the program's frames on
// its own.
namespace DeviceStandIn;

enum Kind { I, RR, RNR, SNRM, UA, UI, DM, DISC, Other }

sealed class Frame
{
    public byte DstAddress, DstSap, SrcAddress, SrcSap, Control;
    public byte[] Info;
    public bool HcsOk, FcsOk;

    public Kind Kind =>
        (Control & 0x01) == 0 ? Kind.I :
        (Control & 0x0F) == 0x01 ? Kind.RR :
        (Control & 0x0F) == 0x05 ? Kind.RNR :
        (Control & 0xEF) switch { 0x83 => Kind.SNRM, 0x63 => Kind.UA, 0x03 => Kind.UI, 0x0F => Kind.DM, 0x43 => Kind.DISC, _ => Kind.Other };

    /// <summary>Length of a whole frame, flags included, from the format field after the flag.</summary>
    public static int TotalLength(byte format0, byte format1) => (((format0 & 0x07) << 8) | format1) + 2;

    /// <summary>Parses an unescaped frame from flag to flag; null when the address fields are not one address byte and one SAP byte each.</summary>
    public static Frame Parse(byte[] raw)
    {
        if (raw.Length < 11 || (raw[3] & 1) != 0 || (raw[4] & 1) != 1 || (raw[5] & 1) != 0 || (raw[6] & 1) != 1)
            return null;
        var f = new Frame
        {
            DstAddress = (byte)(raw[3] >> 1), DstSap = (byte)(raw[4] >> 1),
            SrcAddress = (byte)(raw[5] >> 1), SrcSap = (byte)(raw[6] >> 1),
            Control = raw[7],
        };
        ushort hcs = Crc16(raw, 1, 7);
        f.HcsOk = raw[8] == (byte)hcs && raw[9] == (byte)(hcs >> 8);
        int infoLength = raw.Length - 13;
        if (infoLength > 0)
        {
            f.Info = raw[10..(10 + infoLength)];
            ushort fcs = Crc16(raw, 1, raw.Length - 4);
            f.FcsOk = raw[^3] == (byte)fcs && raw[^2] == (byte)(fcs >> 8);
        }
        return f;
    }

    /// <summary>Builds a frame with 1-byte addresses and escapes 7E and 7D between the flags.</summary>
    public static byte[] Build(byte dstAddress, byte dstSap, byte srcAddress, byte srcSap, byte control, byte[] info)
    {
        int infoLength = info?.Length ?? 0;
        var raw = new List<byte> { 0x7E, 0, 0, (byte)(dstAddress << 1), (byte)((dstSap << 1) | 1), (byte)(srcAddress << 1), (byte)((srcSap << 1) | 1), control };
        int length = infoLength > 0 ? 11 + infoLength : 9;
        raw[1] = (byte)(0xA0 | (length >> 8));
        raw[2] = (byte)length;
        ushort hcs = Crc16(raw.ToArray(), 1, 7);
        raw.Add((byte)hcs); raw.Add((byte)(hcs >> 8));
        if (infoLength > 0)
        {
            raw.AddRange(info);
            ushort fcs = Crc16(raw.ToArray(), 1, raw.Count - 1);
            raw.Add((byte)fcs); raw.Add((byte)(fcs >> 8));
        }
        var escaped = new List<byte> { 0x7E };
        foreach (byte b in raw.Skip(1))
        {
            if (b == 0x7E || b == 0x7D) { escaped.Add(0x7D); escaped.Add((byte)(b ^ 0x20)); }
            else escaped.Add(b);
        }
        escaped.Add(0x7E);
        return escaped.ToArray();
    }

    /// <summary>CRC-16/X.25 over count bytes from offset.</summary>
    public static ushort Crc16(byte[] data, int offset, int count)
    {
        ushort crc = 0xFFFF;
        for (int i = offset; i < offset + count; i++)
        {
            crc ^= data[i];
            for (int k = 0; k < 8; k++)
                crc = (crc & 1) != 0 ? (ushort)((crc >> 1) ^ 0x8408) : (ushort)(crc >> 1);
        }
        return (ushort)~crc;
    }

    /// <summary>Data block: 2-byte big-endian length (3 + data), function, data, CRC low byte first.</summary>
    public static byte[] Block(byte function, byte[] data)
    {
        data ??= [];
        int length = 3 + data.Length;
        var block = new List<byte> { (byte)(length >> 8), (byte)length, function };
        block.AddRange(data);
        ushort crc = Crc16(block.ToArray(), 0, block.Count);
        block.Add((byte)crc); block.Add((byte)(crc >> 8));
        return block.ToArray();
    }

    /// <summary>Function and data of a block whose length field and CRC check out, else false.</summary>
    public static bool TryReadBlock(byte[] block, out byte function, out byte[] data)
    {
        function = 0; data = null;
        if (block == null || block.Length < 5 || ((block[0] << 8) | block[1]) != block.Length - 2)
            return false;
        ushort crc = Crc16(block, 0, block.Length - 2);
        if (block[^2] != (byte)crc || block[^1] != (byte)(crc >> 8))
            return false;
        function = block[2];
        data = block[3..^2];
        return true;
    }
}
