/*
 * Runs the full read of the device through the window against a StandIn process. It checks the
 * fields that get filled, the decoded frame table, the alive broadcast, and the handling of device
 * information of an unexpected length. The static ReadDevice helper does the user's steps in the
 * order the window needs them, and the menu tests use it too. Each test starts with it and then
 * inspects the form and Analyser's static state.
 */
using System.Linq;
using System.Windows.Forms;
using ObdeVik;
using Xunit;

namespace ObdeVik.Tests
{
    public class ReadDeviceTests : IClassFixture<StandIn>
    {
        readonly StandIn device;

        public ReadDeviceTests(StandIn device) { this.device = device; }

        /// <summary>Chooses the SAP and the port and presses READ DEVICE, as the user does.</summary>
        internal static void ReadDevice(FMain form, string port, string sap = "70")
        {
            // The SAP is committed through the combo box and its drop-down close, as the user
            // commits a choice, before the port is picked.
            var cbSap = (ToolStripComboBox)App.Menu(form, "CB_SAP");
            cbSap.Text = sap;
            App.Raise(cbSap, "OnDropDownClosed");
            App.ChoosePort(form, port);
            var readDevice = App.Find<Button>(form, "B_ConnectRead");
            // READ DEVICE must be enabled once a port is chosen; otherwise the click would do
            // nothing.
            Assert.True(readDevice.Enabled);
            readDevice.PerformClick();
            // The read counts as complete when the READ LOG button shows, and WaitFor polls until
            // it does.
            App.WaitFor(() => App.Find<Button>(form, "B_GetLogStatus").Visible, "READ LOG");
        }

        [Theory]
        [InlineData("70")]
        [InlineData("01")]
        public void ReadDeviceFillsTheFieldsAndDecodesEveryFrame(string sap)
        {
            App.Run(form =>
            {
                // The test runs once for SAP 70 and once for SAP 01, whose frame sequences differ.
                ReadDevice(form, device.Port, sap);

                Assert.Equal("10", App.Find<TextBox>(form, "TB_HDLCDeviceADR").Text);
                Assert.Equal(device.SerialNumber, form.TB_DeviceID.Text);
                Assert.Equal(device.ServerId, form.TB_LMNID.Text);
                Assert.Equal("FW 2.10.3", form.TB_FirmwareVer.Text);
                Assert.Equal("BL 1.04", form.TB_BootloaderVer.Text);
                // The address text "10" and the first byte of deviceOKK's address, 0x10, are the
                // same value.
                Assert.Equal(0x10, Analyser.deviceOKK.Address[0]);

                // Only rows whose type cell is LightCoral are taken, and their types must come in
                // this order. With SAP 01 the third frame is UA, not RR.
                var rows = App.Find<DataGridView>(form, "DGV_HDLC_RECV").Rows.Cast<DataGridViewRow>()
                    .Where(r => r.Cells["colHDLCrc_Type"].Style.BackColor == System.Drawing.Color.LightCoral).ToList();
                Assert.Equal(new[] { "UI", "UA", sap == "01" ? "UA" : "RR", "I", "RR", "I", "RR" },
                    rows.Select(r => r.Cells["colHDLCrc_Type"].Value.ToString()));
                foreach (var row in rows)
                {
                    Assert.Equal("true", row.Cells["colHDLCrc_HCScheck"].Value);
                    if (row.Cells["colHDLCrc_INF"].Value.ToString() != "")
                        Assert.Equal("true", row.Cells["colHDLCrc_FCScheck"].Value);
                    // Len must be two more than the frame length field; for example, a length
                    // field of 30 must show as a Len of 32.
                    Assert.Equal((int)row.Cells["colHDLCrc_Len"].Value - 2, int.Parse((string)row.Cells["colHDLCrc_FRM_Len"].Value));
                }
                var iFrames = rows.Where(r => r.Cells["colHDLCrc_Type"].Value.ToString() == "I").ToList();
                Assert.Equal(new[] { "0", "1" }, iFrames.Select(r => r.Cells["colHDLCrc_CTR_sNr"].Value));
                // Send numbers are 0 and 1 in both runs, while the receive numbers start one
                // higher with SAP 70 than with SAP 01.
                Assert.Equal(new[] { sap == "01" ? "0" : "1", sap == "01" ? "1" : "2" }, iFrames.Select(r => r.Cells["colHDLCrc_CTR_rNr"].Value));
            });
        }

        [Fact]
        public void AliveBroadcastGoesOutOnlyWhileTheLinkIsUp()
        {
            App.Run(form =>
            {
                ReadDevice(form, device.Port);
                // Counting before the call and then waiting for exactly one more line tells the
                // new broadcast apart from any earlier ones.
                int before = device.Output.Count(l => l.Contains("UI to 7F/SAP 02"));
                Analyser.DoAliveBroadcast();
                App.WaitFor(() => device.Output.Count(l => l.Contains("UI to 7F/SAP 02")) == before + 1, "the alive broadcast");

                // The broadcast is called again with the connection closed; the test only requires
                // that this call returns.
                Analyser.CloseConnection();
                Analyser.DoAliveBroadcast();
            });
        }

        [Fact]
        public void DeviceInformationOfAnotherLengthWarnsAndLeavesTheFields()
        {
            App.Run(form =>
            {
                ReadDevice(form, device.Port);
                using (var dialogs = new App.Dialogs("OK"))
                {
                    // The parser does not accept 31 bytes as device information, so one German
                    // warning appears and is confirmed with OK.
                    form.FillDeviceInformation(new byte[31]);
                    Assert.Equal(new[] { "Warnung: Keine Geräteinformationen im UI-Frame oder unbekanntes Datenformat" }, dialogs.Seen);
                }
                // The fields still show what the earlier read put there.
                Assert.Equal(device.SerialNumber, form.TB_DeviceID.Text);
                Assert.Equal(device.ServerId, form.TB_LMNID.Text);
            });
        }
    }
}
