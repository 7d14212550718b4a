/*
 * Runs firmware uploads from the window against a StandIn process and checks what the device saw
 * and how the window recovers afterwards. It covers a full upload through activation and reboot, a
 * declined activation, and an empty image. Dialogs answers the activation question. WaitFor polls
 * the process output or the window state, because StartFWUpload returns before the upload ends.
 */
using System;
using System.Linq;
using System.Security.Cryptography;
using System.Windows.Forms;
using ObdeVik;
using Xunit;

namespace ObdeVik.Tests
{
    public class UploadTests : IClassFixture<StandIn>
    {
        readonly StandIn device;

        public UploadTests(StandIn device) { this.device = device; }

        static byte[] Image(int length)
        {
            var image = new byte[length];
            // Seeding Random with the length makes each image repeatable: the same length always
            // gives the same bytes.
            new Random(length).NextBytes(image);
            return image;
        }

        /// <summary>
        /// Answers only the dialog titled "Firmware aktivieren?"; any other dialog gets null.
        /// </summary>
        static Func<Form, string> Activate(string answer) => dialog => dialog.Text == "Firmware aktivieren?" ? answer : null;

        [Fact]
        public void UploadGoesThroughEveryBlockToActivationAndReboot()
        {
            // The image is two full default blocks plus 452 bytes, and the device must log three
            // func=0x14 blocks for it.
            byte[] image = Image(2 * Analyser.DEFAULT_BLOCK_SIZE + 452);
            // Upper-case hex without dashes, the form the device prints in its ACTIVATE line.
            string sha256 = BitConverter.ToString(SHA256.Create().ComputeHash(image)).Replace("-", "");
            App.Run(form =>
            {
                App.ChoosePort(form, device.Port);
                using (var dialogs = new App.Dialogs(Activate("Yes")))
                {
                    Analyser.StartFWUpload(image, true);
                    App.WaitFor(() => device.Output.Contains($"ACTIVATE size={image.Length} sha256={sha256}"), "the activation", 30000);
                    Assert.True(App.Find<Panel>(form, "P_Feedback").Visible);
                    App.WaitFor(() => device.Output.Any(l => l.StartsWith("REBOOT")), "the reboot request", 20000);
                    // The activation question is the only dialog shown during the whole upload.
                    Assert.Single(dialogs.Seen);
                }
                Assert.Equal(3, device.Output.Count(l => l.Contains("func=0x14")));
            });
        }

        [Fact]
        public void DecliningTheActivationEnablesTheWindowAgain()
        {
            App.Run(form =>
            {
                App.ChoosePort(form, device.Port);
                using (var dialogs = new App.Dialogs(Activate("No")))
                {
                    Analyser.StartFWUpload(Image(100), true);
                    // The menus are disabled as soon as the upload starts and enabled again once
                    // the activation is declined.
                    Assert.False(form.Menus.Enabled);
                    App.WaitFor(() => dialogs.Seen.Count == 1 && form.Menus.Enabled, "the activation question");
                }
                Assert.True(App.Find<Panel>(form, "P_Body").Enabled);
                Assert.False(App.Find<Panel>(form, "P_Feedback").Visible);
            });
        }

        [Fact]
        public void EmptyImageIsRefusedAndTheWindowKeepsThePort()
        {
            App.Run(form =>
            {
                App.ChoosePort(form, device.Port);
                using (var dialogs = new App.Dialogs("OK"))
                {
                    // An empty image makes the upload fail with the device not answering with ACK,
                    // reported in one message.
                    Analyser.StartFWUpload(new byte[0], true);
                    App.WaitFor(() => dialogs.Seen.Count == 1, "the error message");
                    Assert.Equal("Fehler: Fehler - Gerät antwortet nicht mit ACK", dialogs.Seen[0]);
                }
                // After the failure the port, READ DEVICE and the menus all stay usable.
                Assert.Equal(device.Port, form.CB_COMPort.Text);
                Assert.True(App.Find<Button>(form, "B_ConnectRead").Enabled);
                Assert.True(form.Menus.Enabled);
            });
        }
    }
}
