/*
 * Starts the DeviceStandIn program as a separate dotnet process on a given port, collects its
 * standard output line by line, and exposes values it prints, such as the serial number and server
 * id, for tests to compare against. The constructor blocks until the process has printed its LOG
 * ENTRIES line, so a fixture is handed over only once that line exists. Dispose stops the process.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Threading;

namespace ObdeVik.Tests
{
    /// <summary>The device stand-in from stubs/, started on a port name of the tests' own.</summary>
    public class StandIn : IDisposable
    {
        readonly Process process;
        readonly List<string> output = new List<string>();

        public string Port { get; }

        /// <summary>
        /// xUnit uses this parameterless constructor for the class fixture; it opens /dev/ttyUSB42
        /// with 3 log entries.
        /// </summary>
        public StandIn() : this("/dev/ttyUSB42", 3) { }

        internal StandIn(string port, int entries)
        {
            Port = port;
            string dir = AppDomain.CurrentDomain.BaseDirectory;
            // Walks up from the test binaries' folder until it finds one that holds stubs, so the
            // path does not depend on how deep the build output sits.
            while (!Directory.Exists(Path.Combine(dir, "stubs")))
                dir = Path.GetDirectoryName(dir);
            string dll = Path.Combine(dir, "stubs", "DeviceStandIn", "bin", "Debug", "net10.0", "DeviceStandIn.dll");
            process = Process.Start(new ProcessStartInfo("dotnet", $"\"{dll}\" {port} {entries}")
            {
                UseShellExecute = false,
                RedirectStandardOutput = true,
            });
            // Output arrives on a reader thread, which is why the list is locked. A null Data
            // marks the end of the stream and is not stored.
            process.OutputDataReceived += (s, e) => { if (e.Data != null) lock (output) output.Add(e.Data); };
            process.BeginOutputReadLine();
            var end = DateTime.Now.AddSeconds(30);
            // Polls every 20 ms for up to 30 s. If the process exits or time runs out, the
            // exception carries all the output printed so far.
            while (Value("LOG ENTRIES ") == null)
            {
                if (process.HasExited || DateTime.Now > end)
                    throw new InvalidOperationException("the device stand-in did not start: " + string.Join("\n", Output));
                Thread.Sleep(20);
            }
        }

        /// <summary>
        /// Returns a copy, so callers can search it while new lines keep arriving.
        /// </summary>
        public string[] Output { get { lock (output) return output.ToArray(); } }

        /// <summary>The rest of the first line the stand-in printed that starts with prefix.</summary>
        public string Value(string prefix) => Output.FirstOrDefault(l => l.StartsWith(prefix))?.Substring(prefix.Length);

        public string PublicKey => Value("PUBLIC-KEY ");
        public string SerialNumber => Value("SERIALNUMBER ");
        public string ServerId => Value("SERVER-ID ");
        public string Qr => Value("QR ");

        [DllImport("libc")]
        static extern int kill(int pid, int signal);

        public void Dispose()
        {
            // Signal 15 (SIGTERM) lets the process end on its own; it is killed outright only if
            // it has not exited within 5 s.
            kill(process.Id, 15);
            if (!process.WaitForExit(5000))
                process.Kill();
        }
    }
}
