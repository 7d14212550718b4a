/*
 * Drives a status label, a file label and a progress bar through a firmware update: upload in
 * percent, then reboot (maximum 10) and install wait (maximum 50), both stepped by
 * IncrementProgress. IsInReboot and IsInInstall compare the label with the current texts.
 * UpdateLabels should therefore not run in the middle of a phase.
 */
using static ObdeVik.Main;
using System.Windows.Forms;

namespace ObdeVik
{
	public class ProgressHandling
	{
		#region Textes
		string sUPLOADING = "uploading ";
		string sFIRMWARE = " firmware...";
		string sREBOOT = "preparing device reboot...";
		string sWAITINGINSTALL = "waiting for installation...";
		#endregion

		public bool IsInReboot => l.Text == sREBOOT;
		public bool IsInInstall => l.Text == sWAITINGINSTALL;
		public bool IsComplete => bar.Value == bar.Maximum;

		Label l;
		Label lFile;
		ProgressBar bar;

		const int iSECS_TILL_REBOOT = 10;
		const int iSECS_AFTER_REBOOT = 50;

		public ProgressHandling(ref Label _l, ref ProgressBar _bar, ref Label _lFile)
		{
			l = _l;
			bar = _bar;
			lFile = _lFile;
		}
		
		public void UpdateLabels()
		{
			sUPLOADING = IsDE ? "Lade " : "uploading ";
			sFIRMWARE = IsDE ? " Firmware..." : " firmware...";
			sREBOOT = IsDE ? "Führe Geräte-Neustart aus..." : "preparing device reboot...";
			sWAITINGINSTALL = IsDE ? "Warte auf Installation..." : "waiting for installation...";
		}

		public void Init()
		{
			l.Text = "";
			bar.Value = 0;
			bar.Maximum = 100;
		}

		public void PrepairReboot()
		{
			l.Text = sREBOOT;
			bar.Value = 0;
			bar.Maximum = iSECS_TILL_REBOOT;
		}

		public void WaitForInstall()
		{
			l.Text = sWAITINGINSTALL;
			bar.Value = 0;
			bar.Maximum = iSECS_AFTER_REBOOT;
		}

		public void UploaidngFirmware(string type, string filePath)
		{
			l.Text = sUPLOADING + type + sFIRMWARE;
			lFile.Text = FileIO.ExtractFileName(filePath);
			bar.Value = 0;
			bar.Maximum = 100;
		}

		public string test = "";
		float part() => (float)Analyser.iNumActualBlock / (float)Analyser.iBlockCount;
		int percent(float p) => (int)(p * 100);

		public void IncrementProgress() => bar.Value++;

		public void DoProgress()
		{
			if(Analyser.iNumActualBlock < 0) /// rebooting
				bar.Value = bar.Minimum;
			else
			{
				// Example: block 37 of 200 gives 0.185, cast to 18 percent; values above the
				// maximum are clamped.
				var tmp = percent(part());

				test += "\n" + tmp.ToString();

				if(tmp > bar.Maximum)
					bar.Value = bar.Maximum;
				else
					bar.Value = tmp;
			}

			// Processes pending window messages so the bar repaints before control returns to the
			// caller.
			Application.DoEvents();
		}
	}
}
