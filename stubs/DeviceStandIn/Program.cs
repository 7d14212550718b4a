// Stand-in for the metering device at the other end of the serial cable: not part of the
// program. It opens a pseudo-terminal, links its other end as a serial port name in /dev, and
// answers the program's HDLC frames as the device does (device info, versions, signed logbook,
// firmware upload). Run as root: DeviceStandIn [port, default /dev/ttyUSB0] [log entries, default 3]
using System.Runtime.InteropServices;
using DeviceStandIn;

string port = args.Length > 0 ? args[0] : "/dev/ttyUSB0";
int entryCount = args.Length > 1 ? int.Parse(args[1]) : 3;

int master = Native.posix_openpt(Native.O_RDWR | Native.O_NOCTTY);
if (master < 0 || Native.grantpt(master) != 0 || Native.unlockpt(master) != 0)
{
    Console.Error.WriteLine("no pseudo-terminal: " + Marshal.GetLastPInvokeErrorMessage());
    return 1;
}
string slavePath = Marshal.PtrToStringAnsi(Native.ptsname(master));
// The stand-in keeps the slave end open in raw mode, so it keeps serving while the program
// closes and reopens the port.
int slave = Native.open(slavePath, Native.O_RDWR | Native.O_NOCTTY);
var termios = new byte[256];
Native.tcgetattr(slave, termios);
Native.cfmakeraw(termios);
Native.tcsetattr(slave, 0, termios);

var link = new FileInfo(port);
if (link.Exists && link.LinkTarget == null)
{
    Console.Error.WriteLine($"{port} exists and is not a link");
    return 1;
}
if (link.LinkTarget != null)
    link.Delete();
File.CreateSymbolicLink(port, slavePath);
void RemoveLink() { if (new FileInfo(port).LinkTarget == slavePath) File.Delete(port); }
AppDomain.CurrentDomain.ProcessExit += (_, _) => RemoveLink();
using var sigterm = PosixSignalRegistration.Create(PosixSignal.SIGTERM, _ => RemoveLink());
using var sigint = PosixSignalRegistration.Create(PosixSignal.SIGINT, _ => RemoveLink());
using var sighup = PosixSignalRegistration.Create(PosixSignal.SIGHUP, _ => RemoveLink());

var device = new Device(entryCount);
Console.WriteLine($"PORT {port} -> {slavePath}");
Console.WriteLine($"SERIALNUMBER {device.SerialNumber}");
Console.WriteLine($"SERVER-ID {Convert.ToHexString(device.ServerId)}");
Console.WriteLine($"PUBLIC-KEY {device.PublicKeyHex}");
Console.WriteLine($"QR {device.QrText}");
Console.WriteLine($"LOG ENTRIES {entryCount}");

var buffer = new List<byte>();
var chunk = new byte[4096];
while (true)
{
    int n = Native.read(master, chunk, chunk.Length);
    if (n <= 0)
    {
        Thread.Sleep(20);
        continue;
    }
    buffer.AddRange(chunk.Take(n));
    // Frames are read by the length in their format field: the program sends them unescaped.
    while (buffer.Count > 0)
    {
        if (buffer[0] != 0x7E || (buffer.Count > 1 && (buffer[1] & 0xA0) != 0xA0))
        {
            buffer.RemoveAt(0);
            continue;
        }
        if (buffer.Count < 3)
            break;
        int length = Frame.TotalLength(buffer[1], buffer[2]);
        if (buffer.Count < length)
            break;
        byte[] raw = buffer.Take(length).ToArray();
        buffer.RemoveRange(0, raw.Length);
        var frame = raw[^1] == 0x7E ? Frame.Parse(raw) : null;
        if (frame == null)
        {
            Console.WriteLine($"RECV unreadable frame {Convert.ToHexString(raw)}");
            continue;
        }
        string function = Frame.TryReadBlock(frame.Info, out byte f, out _) ? $" func=0x{f:X2}" : "";
        Console.WriteLine($"RECV {frame.Kind} to {frame.DstAddress:X2}/SAP {frame.DstSap:X2}{function}");
        byte[] reply = device.Handle(frame);
        if (reply != null)
            Native.write(master, reply, reply.Length);
    }
}

static class Native
{
    public const int O_RDWR = 2, O_NOCTTY = 0x100;
    [DllImport("libc", SetLastError = true)] public static extern int posix_openpt(int flags);
    [DllImport("libc", SetLastError = true)] public static extern int grantpt(int fd);
    [DllImport("libc", SetLastError = true)] public static extern int unlockpt(int fd);
    [DllImport("libc")] public static extern IntPtr ptsname(int fd);
    [DllImport("libc", SetLastError = true)] public static extern int open(string path, int flags);
    [DllImport("libc", SetLastError = true)] public static extern int read(int fd, byte[] buffer, nint count);
    [DllImport("libc", SetLastError = true)] public static extern int write(int fd, byte[] buffer, nint count);
    [DllImport("libc")] public static extern int tcgetattr(int fd, byte[] termios);
    [DllImport("libc")] public static extern int tcsetattr(int fd, int action, byte[] termios);
    [DllImport("libc")] public static extern void cfmakeraw(byte[] termios);
}
