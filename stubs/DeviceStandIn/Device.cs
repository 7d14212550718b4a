// Stand-in for the metering device: answers the program's frames as the device does, from what
// the program sends and expects (Analyser, ELogbook, FMain.FillDeviceInformation).
using System.Security.Cryptography;
using System.Text;

namespace DeviceStandIn;

sealed class Device
{
    const byte ACK = 0xFE, ERR = 0xFF;
    const string BootloaderVersion = "BL 1.04", FirmwareVersion = "FW 2.10.3";

    public readonly byte Address = 0x10;
    public readonly string SerialNumber;
    public readonly byte[] ServerId = [0x0A, 0x01, 0x4F, 0x42, 0x56, 0x00, 0x01, 0x23, 0x45, 0x67];
    readonly byte[] deviceInfo = new byte[32];
    readonly ECDsa key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
    readonly byte[] publicKey;
    readonly List<byte[]> entries = [];

    bool connected;
    int sendNumber, receiveNumber;
    byte[] pending;

    int blockSize, blockCount, imageLength, nextBlock;
    MemoryStream image;

    public Device(int entryCount)
    {
        // Serial number: one digit, three letters, one hex byte, then a big-endian number of 8 digits.
        deviceInfo[0] = Address;
        deviceInfo[3] = 1;
        Encoding.ASCII.GetBytes("OBV").CopyTo(deviceInfo, 4);
        deviceInfo[7] = 0x0A;
        BigEndian(12345678, 4).CopyTo(deviceInfo, 8);
        ServerId.CopyTo(deviceInfo, 16);
        SerialNumber = "1OBV0A12345678";

        var q = key.ExportParameters(false).Q;
        publicKey = [.. q.X, .. q.Y];

        for (int i = 0; i < entryCount; i++)
        {
            var entry = new List<byte>();
            entry.AddRange(BitConverter.GetBytes((uint)(3600 * (i + 1))));         // seconds index
            entry.Add((byte)(1 + i % 3));                                           // event type
            entry.AddRange(BitConverter.GetBytes((ulong)(1234567 + 1000 * i)));    // 1.8.0 in 1/1000 Wh
            entry.AddRange(BitConverter.GetBytes((ulong)(765432109 + 500 * i)));   // 2.8.0 in 1/1000 Wh
            entry.AddRange(Encoding.ASCII.GetBytes(FirmwareVersion.PadRight(10, '\0')));
            entry.AddRange(BitConverter.GetBytes(Crc32([.. entry])));
            entries.Add([.. entry]);
        }
    }

    public string PublicKeyHex => Convert.ToHexString(publicKey);
    public string QrText => "{AA" + SerialNumber + "AB" + Convert.ToHexString(ServerId) + "AC" + PublicKeyHex + "}";

    /// <summary>The frame to send back, or null for none.</summary>
    public byte[] Handle(Frame f)
    {
        if (!f.HcsOk || (f.Info != null && !f.FcsOk))
            return Ignore("frame with a wrong HCS or FCS");

        if (f.DstAddress == 0x7F)
        {
            if (f.Kind == Kind.UI && f.DstSap == 1)
                return Reply(f, 0x13, deviceInfo, "UI device info");
            if (f.Kind == Kind.UI && f.DstSap == 2)
                return null;
            return Ignore("broadcast that is not a UI frame to SAP 1 or 2");
        }
        if (f.DstAddress != Address)
            return Ignore($"frame for address {f.DstAddress:X2}");

        switch (f.Kind)
        {
            case Kind.SNRM:
                connected = true;
                sendNumber = receiveNumber = 0;
                // On SAP 01 the program sends a second SNRM instead of asking for the bootloader version.
                pending = f.DstSap == 0x01 ? Answer(0x11, null) : null;
                return Reply(f, 0x73, null, "UA");
            case Kind.I when connected:
                receiveNumber = (receiveNumber + 1) % 8;
                if (!Frame.TryReadBlock(f.Info, out byte function, out byte[] data))
                {
                    Console.WriteLine("     data block with a wrong length or CRC");
                    pending = Frame.Block(ERR, null);
                }
                else if (function == 0x17)
                {
                    Console.WriteLine("REBOOT: link dropped, waiting for a new broadcast");
                    connected = false;
                    pending = null;
                    return null;
                }
                else
                    pending = Answer(function, data);
                return Reply(f, (byte)(0x11 | receiveNumber << 5), null, "RR");
            case Kind.RR when connected:
                if (pending == null)
                    return Reply(f, (byte)(0x11 | receiveNumber << 5), null, "RR");
                byte[] answer = pending;
                pending = null;
                byte control = (byte)(0x10 | receiveNumber << 5 | sendNumber << 1);
                sendNumber = (sendNumber + 1) % 8;
                return Reply(f, control, answer, $"I func=0x{answer[2]:X2}");
            case Kind.I:
            case Kind.RR:
                return Reply(f, 0x1F, null, "DM");
            default:
                return Ignore($"{f.Kind} frame");
        }
    }

    byte[] Answer(byte function, byte[] data)
    {
        switch (function)
        {
            case 0x11:
                return Frame.Block(0x11, Encoding.ASCII.GetBytes(BootloaderVersion));
            case 0x12:
                return Frame.Block(0x12, Encoding.ASCII.GetBytes(FirmwareVersion));
            case 0x1C when data.Length == 4:
                return Frame.Block(0x1C, LogbookStatus(data));
            case 0x1D when data.Length == 2 && ((data[0] << 8) | data[1]) < entries.Count:
                return Frame.Block(0x1D, entries[(data[0] << 8) | data[1]]);
            case 0x13 when data.Length >= 8:
                blockSize = (data[0] << 8) | data[1];
                blockCount = (data[2] << 8) | data[3];
                imageLength = (data[4] << 24) | (data[5] << 16) | (data[6] << 8) | data[7];
                nextBlock = 0;
                image = new MemoryStream();
                Console.WriteLine($"     upload: block size {blockSize}, {blockCount} blocks, {imageLength} bytes");
                // A device refuses an empty image.
                return Frame.Block(imageLength > 0 ? ACK : ERR, null);
            case 0x14 when image != null && data.Length >= 2:
                int index = (data[0] << 8) | data[1];
                int expected = index < blockCount - 1 ? blockSize : imageLength - blockSize * (blockCount - 1);
                if (index != nextBlock || index >= blockCount || data.Length - 2 != expected)
                    return Frame.Block(ERR, null);
                image.Write(data, 2, data.Length - 2);
                nextBlock++;
                return Frame.Block(ACK, null);
            case 0x15 when image != null:
                return Frame.Block(image.Length == imageLength && nextBlock == blockCount ? ACK : ERR, null);
            case 0x16 when image != null && image.Length == imageLength:
                Console.WriteLine($"ACTIVATE size={image.Length} sha256={Convert.ToHexString(SHA256.HashData(image.ToArray()))}");
                return Frame.Block(ACK, null);
            default:
                return Frame.Block(ERR, null);
        }
    }

    /// <summary>Entry count (little-endian), entries signature, full flag, public key, status signature over the challenge and the bytes before it.</summary>
    byte[] LogbookStatus(byte[] challenge)
    {
        byte[] signed = [.. BitConverter.GetBytes((ushort)entries.Count),
                         .. key.SignData(entries.SelectMany(e => e).ToArray(), HashAlgorithmName.SHA256),
                         0x00,
                         .. publicKey];
        return [.. signed, .. key.SignData([.. challenge, .. signed], HashAlgorithmName.SHA256)];
    }

    byte[] Reply(Frame f, byte control, byte[] info, string text)
    {
        Console.WriteLine($"SEND {text}");
        return Frame.Build(f.SrcAddress, f.SrcSap, Address, f.DstSap, control, info);
    }

    static byte[] Ignore(string why)
    {
        Console.WriteLine($"     ignored: {why}");
        return null;
    }

    static byte[] BigEndian(uint value, int count) =>
        Enumerable.Range(0, count).Select(i => (byte)(value >> (8 * (count - 1 - i)))).ToArray();

    static uint Crc32(byte[] data)
    {
        uint crc = 0xFFFFFFFF;
        foreach (byte b in data)
        {
            crc ^= b;
            for (int k = 0; k < 8; k++)
                crc = (crc & 1) != 0 ? (crc >> 1) ^ 0xEDB88320 : crc >> 1;
        }
        return ~crc;
    }
}
