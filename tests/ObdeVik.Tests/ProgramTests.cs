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
            byte[] data = Encoding.ASCII.GetBytes("123456789");
            Assert.Equal(new byte[] { 0x90, 0x6E }, HdlcChecksum.GetCRC(data, false));
            Assert.Equal(new byte[] { 0x6E, 0x90 }, HdlcChecksum.GetCRC(data, true));
            byte[] framed = new byte[] { 0x7E }.Concat(data).ToArray();
            Assert.Equal(new byte[] { 0x6E, 0x90 }, HdlcChecksum.GetBytes(ref framed, 1, 9));
            Assert.True(HdlcChecksum.Verify(data, new byte[] { 0x90, 0x6E }));
            Assert.False(HdlcChecksum.Verify(data, new byte[] { 0x6E, 0x90 }));
        }

        [Fact]
        public void IFrameWithDataBlockParsesBackAndDetectsAChangedByte()
        {
            byte[] block = HdlcFrame.CreateDataBlock(0x14, new byte[] { 0x00, 0x01, 0x7E, 0x7D, 0x42 });
            Assert.Equal(new byte[] { 0x00, 0x08, 0x14 }, block.Take(3).ToArray());
            Assert.True(HdlcProtocol.CreateSingleFrame(HdlcGlobal.FrameType.I, block, true, false, 2, 3,
                new byte[] { 0x10 }, 0x70, new byte[] { 0x01 }, 0x70, out byte[] frame));

            var parsed = new HdlcObject(frame);
            Assert.True(parsed.Valid);
            Assert.Equal(HdlcGlobal.FrameType.I, parsed.FrameType);
            Assert.Equal(block, parsed.InfoField);
            Assert.Equal(2, parsed.NumberSend);
            Assert.Equal(3, parsed.NumberReceive);

            frame[12] ^= 0x01;
            Assert.False(new HdlcObject(frame).Valid);
        }

        [Fact]
        public void SaveSilentWritesOnlyIntoAnExistingFolder()
        {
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
                    FileIO.SaveSilent(new byte[] { 1 }, missing);
                });
                Assert.Equal(new byte[] { 1, 2, 3 }, File.ReadAllBytes(file));
                Assert.False(File.Exists(missing));
            }
            finally { Directory.Delete(dir, true); }
        }

        [Fact]
        public void MainWindowOpensAsProgramOpensIt()
        {
            string title = null, readDevice = null, menuFile = null;
            bool enabled = true;
            App.RunProgram(form =>
            {
                title = form.Text;
                readDevice = App.Find<Button>(form, "B_ConnectRead").Text;
                enabled = App.Find<Button>(form, "B_ConnectRead").Enabled;
                menuFile = form.Menus.Items[0].Text;
            });
            Assert.Equal("Smarty BZ Update Log Reader V1.0.0.0", title);
            Assert.Equal("LESE ZÄHLER", readDevice);
            Assert.Equal("Datei", menuFile);
            Assert.False(enabled);
        }
    }
}
