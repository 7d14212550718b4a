/*
 * Checks the program's building blocks without a device: the CRC-16/X.25 checksum, building and
 * parsing HDLC frames, byte escaping, the hex and font text helpers, silent saving and reading of
 * files, and the main window as the program's own start opens it. Most tests call static helpers
 * directly. The file and window tests go through App.Run or App.RunProgram, because those paths
 * depend on the running program.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using ObdeVik;
using Xunit;

namespace ObdeVik.Tests
{
    public class ProgramTests
    {
        [Fact]
        public void ChecksumIsCrc16X25()
        {
            // "123456789" is the usual check input for CRC-16/X.25, whose check value is 0x906E.
            // The bool picks the byte order: false gives 90 6E and true gives 6E 90.
            byte[] data = Encoding.ASCII.GetBytes("123456789");
            Assert.Equal(new byte[] { 0x90, 0x6E }, HdlcChecksum.GetCRC(data, false));
            Assert.Equal(new byte[] { 0x6E, 0x90 }, HdlcChecksum.GetCRC(data, true));
            byte[] framed = new byte[] { 0x7E }.Concat(data).ToArray();
            // GetBytes takes an offset and a length into the buffer, here 1 and 9 to skip the
            // leading 0x7E, and returns the same CRC with the low byte first.
            Assert.Equal(new byte[] { 0x6E, 0x90 }, HdlcChecksum.GetBytes(ref framed, 1, 9));
            // Verify expects the high byte first, so the swapped pair fails.
            Assert.True(HdlcChecksum.Verify(data, new byte[] { 0x90, 0x6E }));
            Assert.False(HdlcChecksum.Verify(data, new byte[] { 0x6E, 0x90 }));
        }

        [Fact]
        public void IFrameWithDataBlockParsesBackAndDetectsAChangedByte()
        {
            // The payload holds 0x7E and 0x7D, the HDLC flag and escape values, so the round trip
            // through the frame has to carry both.
            byte[] block = HdlcFrame.CreateDataBlock(0x14, new byte[] { 0x00, 0x01, 0x7E, 0x7D, 0x42 });
            // The block starts with a big-endian length of 8, which is three more than the five
            // payload bytes, followed by the function code 0x14.
            Assert.Equal(new byte[] { 0x00, 0x08, 0x14 }, block.Take(3).ToArray());
            // Send number 2 and receive number 3 differ, so if the parser mixed the two up it
            // would show in the parsed object.
            Assert.True(HdlcProtocol.CreateSingleFrame(HdlcGlobal.FrameType.I, block, true, false, 2, 3,
                new byte[] { 0x10 }, 0x70, new byte[] { 0x01 }, 0x70, out byte[] frame));

            var parsed = new HdlcObject(frame);
            Assert.True(parsed.Valid);
            Assert.Equal(HdlcGlobal.FrameType.I, parsed.FrameType);
            Assert.Equal(block, parsed.InfoField);
            Assert.Equal(2, parsed.NumberSend);
            Assert.Equal(3, parsed.NumberReceive);
            Assert.True(parsed.PFBit);

            // Flipping a single bit of one frame byte must make the parsed object invalid, so the
            // checksums are really checked.
            frame[12] ^= 0x01;
            Assert.False(new HdlcObject(frame).Valid);
        }

        /// <summary>
        /// Builds a frame with both sequence numbers 0 and the same addresses and SAPs as above,
        /// and fails the test if CreateSingleFrame reports false.
        /// </summary>
        static byte[] Frame(HdlcGlobal.FrameType type, byte[] info)
        {
            Assert.True(HdlcProtocol.CreateSingleFrame(type, info, true, false, 0, 0,
                new byte[] { 0x10 }, 0x70, new byte[] { 0x01 }, 0x70, out byte[] frame));
            return frame;
        }

        [Fact]
        public void FramesAtTheEdgesOfTheFormatAreParsedRight()
        {
            // An odd length byte (9) is not taken for the end of an address field.
            byte[] rr = Frame(HdlcGlobal.FrameType.RR, null);
            Assert.Equal(0x09, rr[2]);
            // GetControlByte has to skip the format and address bytes and land on rr[7], even
            // though rr[2] has its lowest bit set.
            Assert.True(HdlcProtocol.GetControlByte(rr, out byte control));
            Assert.Equal(rr[7], control);

            // A parameter group of length zero.
            var empty = new HdlcObject(Frame(HdlcGlobal.FrameType.I, new byte[] { 0x81, 0xF0, 0x00 }));
            Assert.True(empty.Valid);
            Assert.Equal(new byte[] { 0x81, 0xF0, 0x00 }, empty.InfoField);
        }

        [Fact]
        public void AnEscapePairInTheLastTwoBytesIsUndone()
        {
            byte[] data = { 1, 2, 3, 4, 5, 6, 7, 8, 0x7E };
            Assert.True(HdlcProtocol.ApplyEscapeSequence(data, false, false, out byte[] escaped));
            // 0x7E is the last byte, so its escape pair 7D 5E (0x7E with bit 5 flipped) ends the
            // buffer. Escaping and unescaping must both handle a pair at the very end.
            Assert.Equal(new byte[] { 1, 2, 3, 4, 5, 6, 7, 8, 0x7D, 0x5E }, escaped);
            Assert.True(HdlcProtocol.RemoveEscapeSequence(escaped, false, false, out byte[] back));
            Assert.Equal(data, back);
        }

        [Fact]
        public void HexAndFontTextFollowTheirParameters()
        {
            // The bool chooses the order: true prints the high byte first, and false reverses the
            // bytes.
            Assert.Equal("12-34", ExtInt.AsHex(0x1234, true));
            Assert.Equal("34-12", ExtInt.AsHex(0x1234, false));
            Assert.Equal("12-34-56-78", ExtInt.AsHex(0x12345678, true));

            var font = new Font(FontFamily.GenericSansSerif, 10, FontStyle.Bold | FontStyle.Italic);
            // Turning the font into text and back must keep combined style flags, not just one of
            // them.
            Assert.Equal(FontStyle.Bold | FontStyle.Italic, font.AsString().ToFont().Style);
        }

        [Fact]
        public void SaveSilentWritesOnlyIntoAnExistingFolder()
        {
            // A random folder under the temp path keeps runs apart; the finally block deletes it
            // with everything in it.
            string dir = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());
            Directory.CreateDirectory(dir);
            try
            {
                string file = Path.Combine(dir, "a.txt");
                string missing = Path.Combine(dir, "missing", "b.txt");
                // FileIO reads the entry assembly, which only the program's start sets.
                App.Run(form =>
                {
                    FileIO.SaveSilent(new byte[] { 1, 2, 3 }, file);
                    // This target lies in a subfolder that does not exist, and the test later
                    // requires that no file appears there.
                    FileIO.SaveSilent(new byte[] { 1 }, missing);
                    // Reading a missing file reports it and gives nothing.
                    using (var dialogs = new App.Dialogs("OK"))
                    {
                        // Dialogs answers each message box with OK and records it. Read gives null
                        // and ReadUTF gives an empty string, with one message each, so two are
                        // seen.
                        Assert.Null(FileIO.Read(missing));
                        Assert.Equal("", FileIO.ReadUTF(missing));
                        Assert.Equal(2, dialogs.Seen.Count);
                    }
                });
                // The first file is checked after App.Run returns and must hold exactly the three
                // bytes written.
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(file));
                Assert.False(File.Exists(missing));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void MainWindowOpensAsProgramOpensIt()
        {
            string title = null, readDevice = null, menuFile = null;
            // enabled starts as true, so the final Assert.False also proves the callback ran.
            bool enabled = true;
            App.RunProgram(form =>
            {
                title = form.Text;
                readDevice = App.Find<Button>(form, "B_ConnectRead").Text;
                enabled = App.Find<Button>(form, "B_ConnectRead").Enabled;
                menuFile = form.Menus.Items[0].Text;
            });
            // The title carries the version, and the form opens in German with READ DEVICE
            // disabled.
            Assert.Equal("Smarty BZ Update Log Reader V1.0.0.0", title);
            Assert.Equal("LESE ZÄHLER", readDevice);
            Assert.Equal("Datei", menuFile);
            Assert.False(enabled);
        }
    }
}
