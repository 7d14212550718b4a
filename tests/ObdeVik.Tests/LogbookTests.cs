using System.Linq;
using System.Windows.Forms;
using ObdeVik;
using Xunit;

namespace ObdeVik.Tests
{
    /// <summary>
    /// IClassFixture makes xUnit create one StandIn for all tests of this class and pass it to the
    /// constructor, so they share its port; the tests expect it to hold three entries.
    /// </summary>
    public class LogbookTests : IClassFixture<StandIn>
    {
        readonly StandIn device;

        public LogbookTests(StandIn device) { this.device = device; }

        /// <summary>READ DEVICE, then READ LOG, until the logbook window holds the log.</summary>
        static FLog ReadLog(FMain form, string port)
        {
            ReadDeviceTests.ReadDevice(form, port);
            App.Find<Button>(form, "B_GetLogStatus").PerformClick();
            // WaitFor pumps messages while it polls, so the program's work on this thread goes on;
            // after 10 seconds it fails the test.
            App.WaitFor(() => form.windowLog.Visible && form.windowLog.RTB_Log.Text.Contains("Prüfung Statussignatur"), "the log");
            return form.windowLog;
        }

        static void Scan(FLog log, string text)
        {
            // Setting the text stands in for the scanner's input; the window's reaction is awaited
            // through the key-check line in RTB_Scan.
            log.TB_Scan.Text = text;
            App.WaitFor(() => log.RTB_Scan.Text.Contains("Prüfung des öffentlichen Schlüssels"), "the key check");
        }

        [Fact]
        public void ReadLogListsEveryEntryAndTypingTheKeyShowsIt()
        {
            App.Run(form =>
            {
                var log = ReadLog(form, device.Port);
                // Until a key has been scanned the log text stays hidden; the tests show it only
                // after a matching key or after Continue.
                Assert.False(log.RTB_Log.Visible);
                string text = log.RTB_Log.Text;
                Assert.Contains("SERIENNUMMER: " + device.SerialNumber, text);
                Assert.Contains("PUBLIC-KEY: " + device.PublicKey, text);
                Assert.Contains("Anzahl Logbucheinträge: 3", text);
                for (int i = 0; i < 3; i++)
                    Assert.Contains($"\n{i + 1}  Sekundenindex {3600 * (i + 1)} s  Event-Typ {1 + i % 3}"
                        + $"  Register_1.8.0 {(1234567 + 1000 * i) / 1000.0} Wh  Register_2.8.0 {(765432109 + 500 * i) / 1000.0} Wh"
                        + "  Version FW 2.10.3  CRC 0x", text);
                Assert.Contains("Prüfung Eintragssignatur", text);

                Scan(log, device.PublicKey);
                Assert.Contains("Prüfung des öffentlichen Schlüssels: OK", log.RTB_Scan.Text);
                Assert.True(log.RTB_Log.Visible);
            });
        }

        [Fact]
        public void WrongKeyKeepsTheLogHiddenUntilSkip()
        {
            App.Run(form =>
            {
                var log = ReadLog(form, device.Port);
                // The key has 128 hex digits; keeping the first 127 and ending in 1 where it ended
                // in 0, else in 0, gives a key of the same length that differs.
                string wrongKey = device.PublicKey.Substring(0, 127) + (device.PublicKey.EndsWith("0") ? "1" : "0");
                Scan(log, wrongKey);
                Assert.Contains("Prüfung des öffentlichen Schlüssels: NOK", log.RTB_Scan.Text);
                Assert.False(log.RTB_Log.Visible);

                // Clear empties the scan box and hides the scan result, so the second scan starts
                // afresh.
                log.B_Clear.PerformClick();
                Assert.Equal("", log.TB_Scan.Text);
                Assert.False(log.RTB_Scan.Visible);

                Scan(log, wrongKey);
                // Continue skips the failed key check and shows the log anyway.
                App.Find<Button>(log, "B_Continue").PerformClick();
                Assert.Contains("Prüfung des öffentlichen Schlüssels: übersprungen", log.RTB_Scan.Text);
                Assert.True(log.RTB_Log.Visible);
            });
        }

        [Fact]
        public void QrTextWithAnotherSerialNumberIsHighlighted()
        {
            App.Run(form =>
            {
                var log = ReadLog(form, device.Port);
                string other = "9" + device.SerialNumber.Substring(1);
                // Only the serial number after "AA" is replaced, so server ID and key still match
                // and the key check passes while the serial numbers differ.
                Scan(log, device.Qr.Replace("AA" + device.SerialNumber, "AA" + other));
                // Mono's RichTextBox keeps no highlight colours, so the mismatch is checked in the texts.
                Assert.Contains("SERIENNUMMER: " + other, log.RTB_Scan.Text);
                Assert.Contains("SERIENNUMMER: " + device.SerialNumber, log.RTB_Log.Text);
                Assert.Contains("SERVER-ID: " + device.ServerId, log.RTB_Scan.Text);
                Assert.Contains("Prüfung des öffentlichen Schlüssels: OK", log.RTB_Scan.Text);
                Assert.True(log.RTB_Log.Visible);

                // A word that is also an RTF control word leaves the markup and so the text as it is
                // (Mono's RichTextBox adds a line break to the end whenever Rtf is set).
                string text = log.RTB_Scan.Text.TrimEnd('\n');
                log.RTB_Scan.HighlightText("par", System.Drawing.Color.OrangeRed, false);
                Assert.Equal(text, log.RTB_Scan.Text.TrimEnd('\n'));
            });
        }

        [Fact]
        public void LogbookWithoutEntriesIsPrintedWithoutEntryRequests()
        {
            using (var empty = new StandIn("/dev/ttyUSB43", 0))
            {
                App.Run(form =>
                {
                    var log = ReadLog(form, empty.Port);
                    Assert.Contains("Anzahl Logbucheinträge: 0", log.RTB_Log.Text);
                    Assert.DoesNotContain("LOGBUCH EINTRÄGE", log.RTB_Log.Text);
                });
                Assert.Contains(empty.Output, l => l.Contains("func=0x1C"));
                Assert.DoesNotContain(empty.Output, l => l.Contains("func=0x1D"));
            }
        }

        [Fact]
        public void ShortOrOverlongLogbookDataIsReported()
        {
            App.Run(form =>
            {
                Assert.Equal("keine Daten für Logbuch-Status", ELogbook.ParseLogBookStatus(null));
                Assert.Equal("Fehler - unerwartete Inhalts-Länge", ELogbook.ParseLogBookStatus(new byte[197]));
                // Here 37 zero bytes yield no valid entry.
                Assert.Equal("Fehler - keine gültigen Einträge in Logbucheinträgen", ELogbook.ParseLogBookEntries(new byte[37]));
                byte[] overlong = new byte[40];
                // The array holds 40 bytes while byte 1 is set to 41, and the parser reports this
                // as an invalid length of the entries.
                overlong[1] = 41;
                Assert.Equal("Fehler - ungültige Länge der Logbucheinträge", ELogbook.ParseLogBookEntries(overlong));
            });
        }
    }
}
