/*
 * Lets the user scan or type a meter QR code, evaluates it and shows the result above the log.
 * Each text change in TB_Scan starts a 100 ms timer. A tick re-arms the timer until the text stays
 * the same between two ticks, then passes the settled text to TryEvaluateScanned. That method
 * builds a report, highlights the key check and any mismatch with RTB_Log, and decides whether
 * RTB_Log is shown. B_Clear_Click resets the scan state, and B_Continue_Click re-evaluates with
 * the key check skipped.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ObdeVik
{
    public partial class FLog : Form // Event Log
    {
        /// <summary>
        /// Holds the text seen at the last tick, so the next tick can tell whether input is still
        /// arriving. It is reset to empty on clear.
        /// </summary>
        private string scanned = "";

        // init
        public FLog()
        {
            InitializeComponent();
            // Must exist before B_Clear_Click runs below, because clearing TB_Scan raises
            // TextChanged, which starts this timer.
            timerScanDone = new Timer()
            {
                Interval = 100
            };
            timerScanDone.Tick += timerScanDone_Tick;

            Main.lang.UpdateControlText(this); // setup translations
            // Starts in the cleared state: scan output and log hidden, input focused. The tick
            // this triggers finds both texts empty and evaluates nothing.
            this.B_Clear_Click(null, null);
        }

        // Embedded Methods
        private void timerScanDone_Tick(object sender, EventArgs e)
        {
            timerScanDone.Stop(); // to give the text box time to finish onload on large string input
            // Example: a scanner enters "{abc}" before the first tick. That tick stores "{abc}"
            // and re-arms, and the next tick sees no change and evaluates it.
            if (!scanned.Equals(TB_Scan.Text)) // if the text is not repeated after the timer
            {
                scanned = TB_Scan.Text;
                timerScanDone.Start(); // text might not be set yet after scanning with timer, so wait again before the next tick
            }
            else if (!scanned.IsNullOrEmpty())
            {
                TryEvaluateScanned(scanned);
            }
        }


        private void TB_Scan_TextChanged(object sender, EventArgs e)
        {
            timerScanDone.Start(); // start timer when the text changes
        }


        private void B_Clear_Click(object sender, EventArgs e)
        {
            RTB_Scan.Text = "";
            RTB_Scan.Visible = false;
            RTB_Scan.Size = new System.Drawing.Size(RTB_Scan.Width, 230);
            TB_Scan.Text = "";
            scanned = "";
            TB_Scan.Focus();
            RTB_Log.Visible = false;
        }


        /// <summary>
        /// Stops the timer first, so a pending tick cannot evaluate the same text again.
        /// </summary>
        private void TryEvaluateScanned(string scanned, bool skipPublicKeyCheck = false)
        {
            this.timerScanDone.Stop();

            // get info from scanned string
            string output = ELogbook.ExtractBarcodeInfo(scanned, out bool valid);

            string validKeyResult = valid ? "OK" : "NOK";
            // When skipping, a failed check reads as skipped, but the highlight below still uses
            // valid, so it is shown orange red.
            if (skipPublicKeyCheck && validKeyResult == "NOK") validKeyResult = Main.IsDE ? "übersprungen":"skipped";
            string publicKeyResult = (Main.IsDE ? "Prüfung des öffentlichen Schlüssels: " : "Verification of public key: ") + validKeyResult;
            output += publicKeyResult + "\n";

            // Input wrapped in braces counts as scanner data. It is appended whole and gets a 230
            // px output box; otherwise the box is 150 px.
            bool pDataFound = scanned.StartsWith("{") && scanned.EndsWith("}");
            if (pDataFound)
            {
                // add the scanner data
                output += (Main.IsDE? "\nScannerdaten: ":"\nScanner data: ") + scanned + "\n\n";
                RTB_Scan.Size = new System.Drawing.Size(RTB_Scan.Width, 230);
            }
            else
            {
                output += "\n";
                RTB_Scan.Size = new System.Drawing.Size(RTB_Scan.Width, 150);
            }

            // show extracted info
            RTB_Scan.Text = output;
            RTB_Scan.Visible =  !RTB_Scan.Text.IsNullOrEmpty();

            RTB_Scan.HighlightText(validKeyResult, (valid) ? System.Drawing.Color.LightGreen : System.Drawing.Color.OrangeRed);

            // also want to highlight the info that is not matching though:
            // serial number 
            string keySerialNum = Main.ui.LSerialnumber.Text;
            // For each label, takes the line text after it from both the scan output and the log,
            // so differing values can be marked.
            string scannedSerialNum = RTB_Scan.Text.SubstringFrom(keySerialNum).SubstringTo("\n");
            string usedSerialNum = RTB_Log.Text.SubstringFrom(keySerialNum).SubstringTo("\n");

            string serverKey = Main.ui.LServerID.Text; // server ID
            string scannedServer = RTB_Scan.Text.SubstringFrom(serverKey).SubstringTo("\n");
            string usedServer = RTB_Log.Text.SubstringFrom(serverKey).SubstringTo("\n");

            string publicKeyKey = "PUBLIC-KEY"; // public key
            string scannedPubKey = RTB_Scan.Text.SubstringFrom(publicKeyKey).SubstringTo("\n");
            string usedPubKey = RTB_Log.Text.SubstringFrom(publicKeyKey).SubstringTo("\n");

            bool serialMatch = scannedSerialNum.Equals(usedSerialNum);
            bool serverMatch = scannedServer.Equals(usedServer);
            bool pubKeyMatch = scannedPubKey.Equals(usedPubKey);

            // A value that begins with PUBLIC-KEY is left unhighlighted.
            if (!serialMatch && !scannedSerialNum.StartsWith("PUBLIC-KEY"))
            {
                RTB_Scan.HighlightText(scannedSerialNum, System.Drawing.Color.OrangeRed, false);
            }
            if (!serverMatch && !scannedServer.StartsWith("PUBLIC-KEY"))
            {
                RTB_Scan.HighlightText(scannedServer, System.Drawing.Color.OrangeRed, false);
            }
            if (!skipPublicKeyCheck && !pubKeyMatch)
            {
                RTB_Scan.HighlightText(scannedPubKey, System.Drawing.Color.OrangeRed, false);
            }

            // The log stays hidden only when the key check ran and failed. Skipping or passing
            // shows it.
            if (skipPublicKeyCheck && valid) DoShowLog();
            else if (!skipPublicKeyCheck && !valid) RTB_Log.Visible = false;
            else DoShowLog();

        }


        private void B_Continue_Click(object sender, EventArgs e)
        {
            // Hiding this row also hides B_Clear and the input box. Re-evaluation uses the last
            // settled text, which is empty if nothing settled.
            panel5.Visible = false;
            TryEvaluateScanned(scanned, true);
        }


        // helper methods
        private void DoShowLog()
        {
            RTB_Log.Visible = true;
            RTB_Scan.Visible = (RTB_Scan.Text.IsNullOrEmpty()) ? false : true;
            RTB_Log.BringToFront();
        }

    }
}
