/*
 * Drives the main window's menu items and buttons through App helpers and checks what each one
 * changes: the language of the main and log windows, the SAP and block size settings after a
 * device read, the expert-mode layout, and the info dialog. Each test runs its checks inside an
 * App.Run callback on the form. One StandIn process serves all tests of the class as the device on
 * its port.
 */
using System.Drawing;
using System.Windows.Forms;
using ObdeVik;
using Xunit;

namespace ObdeVik.Tests
{
    public class MenuTests : IClassFixture<StandIn>
    {
        readonly StandIn device;

        /// <summary>
        /// xUnit builds the StandIn once for the class and hands the same instance to each test's
        /// constructor; only its Port is used here.
        /// </summary>
        public MenuTests(StandIn device) { this.device = device; }

        [Fact]
        public void LanguageSwitchesBothWindowsAndTheMenus()
        {
            App.Run(form =>
            {
                var label = App.Find<Label>(form, "label2");
                var logLabel = App.Find<Label>(form.windowLog, "label1");
                // The form opens in German, so these texts are the starting point the switch is
                // measured against.
                Assert.Equal("HDLC ADRESSE", label.Text);
                Assert.StartsWith("Bitte den QR-Code", logLabel.Text);

                ((ToolStripMenuItem)App.Menu(form, "MU_LangEN")).PerformClick();
                // One click on MU_LangEN must retranslate the menu bar, the form's own controls
                // and the separate log window at once.
                Assert.Equal("File", form.Menus.Items[0].Text);
                Assert.Equal("Save - Logbook", App.Menu(form, "MenuSaveLog").Text);
                Assert.Equal("HDLC ADDRESS", label.Text);
                Assert.Equal("READ DEVICE", App.Find<Button>(form, "B_ConnectRead").Text);
                Assert.Equal("Please scan the meter QR-code into the yellow field below or type the public key in manually.", logLabel.Text);
                Assert.True(((ToolStripMenuItem)App.Menu(form, "MU_LangEN")).Checked);

                ((ToolStripMenuItem)App.Menu(form, "MU_LangDE")).PerformClick();
                Assert.Equal("Datei", form.Menus.Items[0].Text);
                Assert.Equal("HDLC ADRESSE", label.Text);
                Assert.StartsWith("Bitte den QR-Code", logLabel.Text);
                // Switching back to German clears the English check mark, so the two language
                // items are not left checked together.
                Assert.False(((ToolStripMenuItem)App.Menu(form, "MU_LangEN")).Checked);
            });
        }

        [Fact]
        public void FrameSapAndSizeReinitialiseAndKeepThePort()
        {
            App.Run(form =>
            {
                // The device is read first so that deviceOKK and the READ LOG button are set, and
                // the SAP change can be seen to reset them.
                ReadDeviceTests.ReadDevice(form, device.Port);

                var cbSap = (ToolStripComboBox)App.Menu(form, "CB_SAP");
                // Setting Text alone changes nothing; the new value is taken only when
                // OnDropDownClosed runs, as when the user closes the list.
                cbSap.Text = "60";
                App.Raise(cbSap, "OnDropDownClosed");
                // The text is read as hex: "60" becomes 0x60, that is 96, in both SAP_BYTE and the
                // master device's Sap.
                Assert.Equal(0x60, Analyser.SAP_BYTE);
                Assert.Equal(0x60, Analyser.deviceMaster.Sap);
                // A new SAP discards the earlier device read and hides READ LOG, but keeps the
                // chosen port and leaves READ DEVICE enabled.
                Assert.Null(Analyser.deviceOKK);
                Assert.False(App.Find<Button>(form, "B_GetLogStatus").Visible);
                Assert.Equal(device.Port, form.CB_COMPort.Text);
                Assert.True(App.Find<Button>(form, "B_ConnectRead").Enabled);

                var cbSize = (ToolStripComboBox)App.Menu(form, "CB_Size");
                cbSize.Text = "512";
                App.Raise(cbSize, "OnDropDownClosed");
                // Unlike the SAP, the size text is read as decimal: "512" gives 512.
                Assert.Equal(512, Analyser.BLOCK_SIZE);
                Assert.Equal(device.Port, form.CB_COMPort.Text);
            });
        }

        [Fact]
        public void ExpertModeShowsTraceAndTableAndGrowsTheWindow()
        {
            App.Run(form =>
            {
                var parser = App.Find<Panel>(form, "P_Parser");
                var split = App.Find<SplitContainer>(form, "SC_Parser");
                // The parser panel stays hidden until expert mode is switched on.
                Assert.False(parser.Visible);

                ((ToolStripMenuItem)App.Menu(form, "MenuExpertmode")).PerformClick();
                Assert.True(parser.Visible);
                // Expert mode raises the minimum size to 600×660 and makes the window at least
                // that tall. It opens with the split's first panel collapsed and its second panel
                // shown.
                Assert.True(form.Height >= 660);
                Assert.Equal(new Size(600, 660), form.MinimumSize);
                Assert.True(split.Panel1Collapsed);
                Assert.False(split.Panel2Collapsed);

                var switchLog = App.Find<Button>(form, "B_SwitchLog");
                // B_SwitchLog swaps which half of the split is collapsed, so two clicks return to
                // the starting layout.
                switchLog.PerformClick();
                Assert.False(split.Panel1Collapsed);
                Assert.True(split.Panel2Collapsed);
                switchLog.PerformClick();
                Assert.True(split.Panel1Collapsed);
                Assert.False(split.Panel2Collapsed);

                // A received telegram too short for a row adds none and leaves the grid alone.
                form.PrintSerialToLog(new byte[] { 0x7E, 0x01, 0x7E }, false);
                Assert.Empty(App.Find<DataGridView>(form, "DGV_HDLC_RECV").Rows);
                // The log still records the three bytes, written as one hex run with no
                // separators.
                Assert.EndsWith("RECV: 7E017E", App.Find<RichTextBox>(form, "RTB_LOG").Text);

                form.PrintToLog("text");
                // B_Clear empties both the text log and the received-frame grid.
                App.Find<Button>(form, "B_Clear").PerformClick();
                Assert.Equal("", App.Find<RichTextBox>(form, "RTB_LOG").Text);
                Assert.Empty(App.Find<DataGridView>(form, "DGV_HDLC_RECV").Rows);

                // B_Info leaves expert mode: the parser panel is hidden and the window goes back
                // to exactly 600×285.
                App.Find<Button>(form, "B_Info").PerformClick();
                Assert.False(parser.Visible);
                Assert.Equal(new Size(600, 285), form.Size);
            });
        }

        [Fact]
        public void AppInfoShowsTitleVersionAndChangelog()
        {
            App.Run(form =>
            {
                string title = null, version = null, changelog = null;
                // The callback runs while the info box is open and copies out its title, version
                // label and changelog text, so they can be checked after the box is gone.
                using (new App.Dialogs(box =>
                {
                    title = box.Text;
                    version = App.Find<Label>(box, "L_Version").Text;
                    changelog = App.Find<TextBox>(box, "TB_ChangeLog").Text;
                    return null;
                }))
                {
                    App.Menu(form, "MenuAppInfo").PerformClick();
                }
                Assert.Equal("ObdeVik Info", title);
                Assert.Equal("Version 1.0.0.0", version);
                Assert.StartsWith("1.0.0.0", changelog);
            });
        }
    }
}
