/*
 * Main window of a serial HDLC device tool: it shows port and device controls and, in expert mode,
 * a trace text log and a table of decoded HDLC frames. Every sent or received frame enters through
 * PrintSerialToLog. That method strips escapes from the bytes, adds a table row through AddDGVRow
 * and FillExtendedElements, appends a coloured trace line and passes received data to
 * Analyser.Analyse. Button and menu handlers call the static Analyser, and Main.ui is set to this
 * form so other code can reach its public methods. Settings such as SAP byte, block size and
 * expert mode live in static Analyser fields, and changing them re-runs Init. Two timers drive the
 * form: timerAlive repeats a broadcast every 15 seconds, and timerActivation steps the reboot and
 * install progress once activation is confirmed.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using System.Diagnostics;
using System.Text;
using ObdeVik.Properties;

namespace ObdeVik
{
	public class FMain : Form
	{
		/// <summary>
		/// Row limit for the HDLC table: once it holds more than 5000 rows, PrintSerialToLog clears
		/// both the table and the trace before adding the next entry.
		/// </summary>
		private const int iNUM_LINES_TILL_SERIAL_CLEAR = 5000;

		/// <summary>
		/// Separate logbook window, created in the constructor and recreated by PrintLog once it
		/// has been disposed by closing.
		/// </summary>
		public FLog windowLog;

		public void DoProgressBlock() => progressHandling.DoProgress();

		public ToolTip GetToolTip() => toolTip;

		private Timer timerActivation;

		private Timer timerAlive;

		private ProgressHandling progressHandling;

		private Label label1;
		private Button B_ConnectRead;
		private Button B_Reboot;
		private Panel panel4;
		private Label label5;
		private Panel panel3;
		private Panel panel2;
		private Panel panel1;
		private TextBox TB_HDLCDeviceADR;
		private Label label2;
		private RichTextBox RTB_LOG;
		private SplitContainer SC_Parser;
		private GroupBox GB_LogSerial;
		private GroupBox GB_HDLCParser;
		private DataGridView DGV_HDLC_RECV;
		private DataGridViewTextBoxColumn colHDLCrc_index;
		private DataGridViewTextBoxColumn colHDLCrc_timestamp;
		private DataGridViewTextBoxColumn colHDLCrc_Type;
		private DataGridViewTextBoxColumn colHDLCrc_SFLG;
		private DataGridViewTextBoxColumn colHDLCrc_FRM;
		private DataGridViewTextBoxColumn colHDLCrc_DST;
		private DataGridViewTextBoxColumn colHDLCrc_SRC;
		private DataGridViewTextBoxColumn colHDLCrc_CTR;
		private DataGridViewTextBoxColumn colHDLCrc_HCS;
		private DataGridViewTextBoxColumn colHDLCrc_INF;
		private DataGridViewTextBoxColumn colHDLCrc_FCS;
		private DataGridViewTextBoxColumn colHDLCrc_EFLG;
		private DataGridViewTextBoxColumn colHDLCrc_Len;
		private DataGridViewTextBoxColumn colHDLCrc_FRM_type;
		private DataGridViewTextBoxColumn colHDLCrc_FRM_segment;
		private DataGridViewTextBoxColumn colHDLCrc_FRM_Len;
		private DataGridViewTextBoxColumn colHDLCrc_DST_7bit;
		private DataGridViewTextBoxColumn colHDLCrc_DST_content;
		private DataGridViewTextBoxColumn colHDLCrc_SRC_7bit;
		private DataGridViewTextBoxColumn colHDLCrc_SRC_content;
		private DataGridViewTextBoxColumn colHDLCrc_CTR_Bitmuster;
		private DataGridViewTextBoxColumn colHDLCrc_CTR_sNr;
		private DataGridViewTextBoxColumn colHDLCrc_CTR_rNr;
		private DataGridViewTextBoxColumn colHDLCrc_HCScheck;
		private DataGridViewTextBoxColumn colHDLCrc_FCScheck;
		private DataGridViewTextBoxColumn colHDLCrc_INFdetails;
		private Panel P_Body;
		private GroupBox GB_Device;
		private GroupBox GB_Connect;
		private Button B_ChooseAndUpdate;
		private Panel panel5;
		private Button B_SwitchLog;
		private Panel P_Parser;
		private Panel panel10;
		private Label L_Feedback;
		private Button B_Clear;
		private ToolStripMenuItem MenuOptionen;
		private Panel P_Feedback;
		private ProgressBar PBar;
		private Panel panel7;
		private Label L_FileName;
		private Panel panel6;
		public ComboBox CB_COMPort;
		private PictureBox pictureBox1;
		private ToolStripMenuItem MenuDatei;
		private ToolStripMenuItem MenuSpeichern;
		private ToolStripMenuItem MenuDrucken;
		private ToolStripSeparator toolStripSeparator1;
		private ToolStripMenuItem MenuBeenden;
		private ToolStripSeparator toolStripSeparator2;
		private ToolStripMenuItem MenuScreenshot;
		private Button B_GetLogStatus;
		public TextBox TB_FirmwareVer;
		public TextBox TB_BootloaderVer;
		private ToolStripMenuItem MenuSaveTrace;
		private ToolStripMenuItem MenuSaveLog;
		private Button B_Info;
		private ToolTip toolTip;
		private ToolStripMenuItem MenuSaveHDLC;
		private ToolStripMenuItem MenuPrintLogbook;
		private ToolStripMenuItem extrasToolStripMenuItem;
		private ToolStripMenuItem spracheToolStripMenuItem;
		private ToolStripMenuItem MU_LangDE;
		private ToolStripMenuItem MU_LangEN;
		private ToolStripMenuItem helpToolStripMenuItem;
		private ToolStripMenuItem MenuAppInfo;
		private ToolStripMenuItem frameSAPToolStripMenuItem;
		private ToolStripComboBox CB_SAP;
		private ToolStripMenuItem frameSizeToolStripMenuItem;
		private ToolStripComboBox CB_Size;
		private ToolStripMenuItem MenuExpertmode;
		public MenuStrip Menus;
		public TextBox TB_LMNID;
		public TextBox TB_DeviceID;
		public Label LServerID;
		public Label LSerialnumber;
		public Label LFirmwareVer;

		/// <summary>
		/// Set to false in the constructor before the title is built. It decides the window title
		/// and, through EnableButtons, whether B_ChooseAndUpdate is visible.
		/// </summary>
		private bool doShowButtons = true;
		/// <summary>
		/// Shared by MenuSpeichern_Click and the save and screenshot handlers: while _silent is
		/// true they take _stamp instead of a fresh stamp, so every file from one "Save All"
		/// carries the same time.
		/// </summary>
		private string _stamp = "";
		private bool _silent = false;

		private IContainer components = null;

		/// <summary>
		/// Order matters here: the controls must exist before anything touches them, and Analyser
		/// defaults are set before CB_SAP and CB_Size display them. progressHandling must exist
		/// before Init, because Init calls progressHandling.Init.
		/// </summary>
		public FMain()
		{
			this.InitializeComponent();
			ExtControl.DoubleBufferRecursive(this, true);
			this.doShowButtons = false;
			this.Icon = FileIO.CORPORATE_ICON;
			// doShowButtons was just set to false, so the title always takes the second branch
			// here.
			this.Text = doShowButtons ? (FileIO.APP_ATTRIBUTE_TITLE + " V" + FileIO.APP_ATTRIBUTE_VERSION) : "Smarty BZ Update Log Reader V" + FileIO.APP_ATTRIBUTE_VERSION;

			Analyser.BLOCK_SIZE = 1024;
			Analyser.MAX_REPEATS = 8;
			Analyser.SAP_BYTE = 0x70;
			Analyser.IS_EXPERTMODE = false;

			// SAP 0x70 appears as "70" and the block size as "1024", both entries of the designer
			// lists, so the drop-down lists start on those items.
			CB_SAP.Text = ExtByte.AsHex(Analyser.SAP_BYTE);
			CB_Size.Text = Analyser.BLOCK_SIZE.ToString();
			MenuExpertmode.Checked = Analyser.IS_EXPERTMODE;

			Main.ui = this;
			// ProgressHandling receives the feedback label, progress bar and file-name label, and
			// drives them during upload, reboot and install.
			this.progressHandling = new ProgressHandling(ref this.L_Feedback, ref this.PBar, ref this.L_FileName);
			this.timerActivation = new Timer();
			this.timerActivation.Interval = 1000;
			this.timerActivation.Tick += new EventHandler(this.timerActivation_Tick);
			this.timerAlive = new Timer();
			this.timerAlive.Interval = 15000;
			this.timerAlive.Tick += new EventHandler(this.timerAlive_Tick);
			// Only the alive timer starts here; timerActivation waits for
			// ActivationRequestConfirmed.
			this.timerAlive.Start();
			Application.DoEvents();
			this.Init();

			Main.lang = new Language();
			MU_LangDE.Checked = Main.lang.CurrentLanguage == Language.CountryCode.DE;
			MU_LangEN.Checked = Main.lang.CurrentLanguage == Language.CountryCode.EN;

			if (windowLog == null)
				windowLog = new FLog();

			// StartPosition is Manual in the designer, so this X of 100 takes effect while Y is
			// kept.
			this.Location = new Point(100, this.Location.Y);
		}

		/// <summary>
		/// Closes the analyser's connection and halts the activation sequence as the window closes.
		/// </summary>
		private void FMain_FormClosing(object sender, FormClosingEventArgs e)
		{
			Analyser.CloseConnection();
			this.timerActivation.Stop();
		}

		/// <summary>
		/// Resets the form to its unconnected state. The connect button stays disabled until
		/// CB_COMPort_SelectedIndexChanged sees a port, the activation timer is stopped, menus and
		/// body are enabled, the feedback panel is hidden and the action buttons are disabled.
		/// ErrorOccured and the SAP and size handlers save the chosen port before calling this,
		/// because the port list is refreshed, and restore it if it is still listed.
		/// </summary>
		private void Init()
		{
			Transmission.UpdateAvailablePorts(this.CB_COMPort);
			this.B_ConnectRead.Enabled = false;

			this.progressHandling.Init();
			Analyser.Init();
			this.UpdateExpertView();
			this.timerActivation.Stop();
			this.EnDisableUI(true);
			this.EnableButtons(false);
		}

		public void PrintToLog(string text)
		{
			// Text-only entry: bData is null and isSend is true, so no table row is added, the
			// line is blue and nothing is passed to Analyser.
			this.PrintSerialToLog(null, true, text);
		}

		/// <summary>
		/// With bytes, the trace shows the de-escaped hex string and the text argument is ignored;
		/// without bytes, only the text is shown. Every call with isSend false passes bData to
		/// Analyser.Analyse, even when bData is null.
		/// </summary>
		public void PrintSerialToLog(byte[] bData, bool isSend, string text = "")
		{
			if (DGV_HDLC_RECV.Rows.Count > iNUM_LINES_TILL_SERIAL_CLEAR)
				B_Clear_Click(null, null);

			string strT = isSend ? "SEND: " : "RECV: ";
			string ts = ExtDateTime.AsLogTime(DateTime.Now, ":000 ");
			string value = text;
			if (bData != null)
			{
				// The result is treated as hex text, two characters per byte: AddDGVRow slices it
				// by character offsets and reports Length / 2 as the byte count.
				value = HdlcProtocol.RemoveEscapeQuick(bData);
				this.AddDGVRow(ref value, ref ts, !isSend);

				// Scrolls to the newest row only while the parser panel is visible.
				if (this.P_Parser.Visible)
					DGV_HDLC_RECV.FirstDisplayedScrollingRowIndex = DGV_HDLC_RECV.Rows.Count - 1;
			}
			
			RTB_LOG.AppendText(Environment.NewLine);
			// The colour is set before the text is appended, so it applies to the new line: blue
			// for sent, red for received.
			RTB_LOG.SelectionColor = isSend ? Color.Blue : Color.Red;
			RTB_LOG.AppendText(ts + strT + value);
			RTB_LOG.ScrollToCaret();
			if (!isSend)
			{
				Analyser.Analyse(bData);
			}
		}

		/// <summary>
		/// Cuts the hex telegram at fixed character offsets: 0–1 start flag, 2–5 FRM, 6–9 DST,
		/// 10–13 SRC, 14–15 CTR, 16–19 HCS. The CTR byte also decides the Type column through
		/// GetFrameType. Longer than 26 characters means INF plus a 4-character FCS and a
		/// 2-character end flag, so INF is len - 26 characters long. For example, 32 characters
		/// give an INF at 20–25, an FCS at 26–29, a flag at 30–31 and a Length of 16. Telegrams of
		/// 21 to 26 characters get empty INF and FCS, and 20 or fewer add no row.
		/// </summary>
		private void AddDGVRow(ref string telegram, ref string timestamp, bool rx)
		{
			int len = telegram.Length;
			HdlcGlobal.FrameType type = HdlcGlobal.FrameType.NOCOMMAND;
			if (len > 26)
			{
				int INFlen = len - 26;
				string FRMpart = telegram.Substring(14, 2);
				type = HdlcProtocol.GetFrameType(ExtString.HexStringToByte(FRMpart));
				this.DGV_HDLC_RECV.Rows.Add(new object[]
				{
					this.DGV_HDLC_RECV.Rows.Count,
					timestamp,
					type,
					telegram.Substring(0, 2),
					telegram.Substring(2, 4),
					telegram.Substring(6, 4),
					telegram.Substring(10, 4),
					FRMpart,
					telegram.Substring(16, 4),
					telegram.Substring(20, INFlen),
					telegram.Substring(20 + INFlen, 4),
					telegram.Substring(len - 2, 2),
					telegram.Length / 2
				});
			}
			else if (len > 20)
			{
				string FRMpart2 = telegram.Substring(14, 2);
				type = HdlcProtocol.GetFrameType(ExtString.HexStringToByte(FRMpart2));
				this.DGV_HDLC_RECV.Rows.Add(new object[]
				{
					this.DGV_HDLC_RECV.Rows.Count,
					timestamp,
					type,
					telegram.Substring(0, 2),
					telegram.Substring(2, 4),
					telegram.Substring(6, 4),
					telegram.Substring(10, 4),
					FRMpart2,
					telegram.Substring(16, 4),
					"",
					"",
					telegram.Substring(len - 2, 2),
					telegram.Length / 2
				});
			}

			// A telegram that added no row leaves the last row as it is.
			if (len <= 20) return;

			// Marks the direction of the row just added in its Type cell: light coral for
			// received, light blue for sent.
			if (rx) this.DGV_HDLC_RECV.Rows[this.DGV_HDLC_RECV.Rows.Count - 1].Cells[colHDLCrc_Type.Index].Style.BackColor = Color.LightCoral;
			else    this.DGV_HDLC_RECV.Rows[this.DGV_HDLC_RECV.Rows.Count - 1].Cells[colHDLCrc_Type.Index].Style.BackColor = Color.LightBlue;

			// Must follow the Rows.Add above, because FillExtendedElements decodes the cells of
			// the last row, not the telegram text.
			this.FillExtendedElements(ref telegram);
		}

		/// <summary>
		/// Reads the fields back from the last row's cells and fills the derived columns. It
		/// therefore relies on AddDGVRow having just added that row.
		/// </summary>
		private void FillExtendedElements(ref string telegram)
		{
			int indexLastRow = DGV_HDLC_RECV.Rows.Count - 1;
			string strFRM = DGV_HDLC_RECV[colHDLCrc_FRM.Index, indexLastRow].Value.ToString();
			string LastByte = strFRM.Substring(0, 2);
			byte byHigh = ExtString.HexStringToByte(LastByte);
			LastByte = strFRM.Substring(2, 2);
			byte byLow = ExtString.HexStringToByte(LastByte);
			// The frame type is "3" only when bits 7 and 5 of the first FRM byte are both set
			// (mask 0xA0); bit 3 is shown as the segment flag.
			if (((byHigh & 0x80) == 0x80) && ((byHigh & 0x20) == 0x20))
				DGV_HDLC_RECV[colHDLCrc_FRM_type.Index, indexLastRow].Value = "3";
			else
				DGV_HDLC_RECV[colHDLCrc_FRM_type.Index, indexLastRow].Value = "invalid";
			bool bSegment = ((byHigh & 0x08) == 0x08);
			DGV_HDLC_RECV[colHDLCrc_FRM_segment.Index, indexLastRow].Value = bSegment.ToString();
			UInt16 uiFramelength = 0;
			if (bSegment)
				byHigh -= 0xA8;
			else
				byHigh -= 0xA0;
			// The length is what remains of the first byte after removing 0xA0 or 0xA8, times 256,
			// plus the second byte. For example, FRM "A123" gives 1 * 256 + 0x23 = 291.
			uiFramelength = (UInt16) ((byHigh * 256) + byLow);
			DGV_HDLC_RECV[colHDLCrc_FRM_Len.Index, indexLastRow].Value = uiFramelength.ToString();

			strFRM = DGV_HDLC_RECV[colHDLCrc_CTR.Index, indexLastRow].Value.ToString();
			byte byCTR = ExtString.HexStringToByte(strFRM);
			bool bCTR0 = ((byCTR & 0x01) == 0x01);
			bool bCTR1 = ((byCTR & 0x02) == 0x02);
			bool bCTR2 = ((byCTR & 0x04) == 0x04);
			bool bCTR3 = ((byCTR & 0x08) == 0x08);
			bool bCTR4 = ((byCTR & 0x10) == 0x10);
			bool bCTR5 = ((byCTR & 0x20) == 0x20);
			bool bCTR6 = ((byCTR & 0x40) == 0x40);
			bool bCTR7 = ((byCTR & 0x80) == 0x80);
			// Builds the CTR bits from most to least significant, so 0x93 shows as "10010011".
			string bitmuster = (bCTR7 ? "1" : "0");
			bitmuster += (bCTR6 ? "1" : "0");
			bitmuster += (bCTR5 ? "1" : "0");
			bitmuster += (bCTR4 ? "1" : "0");
			bitmuster += (bCTR3 ? "1" : "0");
			bitmuster += (bCTR2 ? "1" : "0");
			bitmuster += (bCTR1 ? "1" : "0");
			bitmuster += (bCTR0 ? "1" : "0");
			DGV_HDLC_RECV[colHDLCrc_CTR_Bitmuster.Index, indexLastRow].Value = bitmuster;
			byte sendNumber;
			byte recvNumber;
			bool setSendNumber;
			bool setRecvNumber;
			// GetSendReceiveNumber reports which sequence numbers apply to this control byte; a
			// number that does not apply leaves its cell empty.
			HdlcProtocol.GetSendReceiveNumber(byCTR, out sendNumber, out recvNumber, out setSendNumber, out setRecvNumber);
			if (setSendNumber)
				DGV_HDLC_RECV[colHDLCrc_CTR_sNr.Index, indexLastRow].Value = sendNumber.ToString();
			else
				DGV_HDLC_RECV[colHDLCrc_CTR_sNr.Index, indexLastRow].Value = "";
			if (setRecvNumber)
				DGV_HDLC_RECV[colHDLCrc_CTR_rNr.Index, indexLastRow].Value = recvNumber.ToString();
			else
				DGV_HDLC_RECV[colHDLCrc_CTR_rNr.Index, indexLastRow].Value = "";

			strFRM = DGV_HDLC_RECV[colHDLCrc_DST.Index, indexLastRow].Value.ToString();
			LastByte = strFRM.Substring(0, 2);
			byHigh = ExtString.HexStringToByte(LastByte);
			LastByte = strFRM.Substring(2, 2);
			byLow = ExtString.HexStringToByte(LastByte);
			// Each address byte is shifted right by one. For example, DST "0203" gives a 7-bit
			// value of 0x01 from the first byte, and 0x01 from the second byte goes to
			// GetFrameContent.
			Int32 uiAddress = byHigh >> 1;
			DGV_HDLC_RECV[colHDLCrc_DST_7bit.Index, indexLastRow].Value = ExtInt.AsHex(uiAddress, false, false, false);
			byLow >>= 1;
			HdlcGlobal.FrameContent e = HdlcProtocol.GetFrameContent(byLow, false);
			DGV_HDLC_RECV[colHDLCrc_DST_content.Index, indexLastRow].Value = e.ToString();

			// SRC is decoded the same way as DST: its first byte gives the 7-bit value and its
			// second the content.
			strFRM = DGV_HDLC_RECV[colHDLCrc_SRC.Index, indexLastRow].Value.ToString();
			LastByte = strFRM.Substring(0, 2);
			byte bySRC_Low = ExtString.HexStringToByte(LastByte);
			LastByte = strFRM.Substring(2, 2);
			byte bySRC_High = ExtString.HexStringToByte(LastByte);
			uiAddress = bySRC_Low >> 1;
			DGV_HDLC_RECV[colHDLCrc_SRC_7bit.Index, indexLastRow].Value = ExtInt.AsHex(uiAddress, false, false, false);
			bySRC_High >>= 1;
			e = HdlcProtocol.GetFrameContent(bySRC_High, false);
			DGV_HDLC_RECV[colHDLCrc_SRC_content.Index, indexLastRow].Value = e.ToString();

			// bData is the whole telegram including the start flag at index 0, which is why both
			// checksums start at index 1.
			byte[] bData = ExtString.HexStringToBytes(telegram, "");

			// The header checksum covers 7 bytes: FRM 2, DST 2, SRC 2, CTR 1. Both bytes must
			// match the HCS cell for "true".
			byte[] hcs = HdlcChecksum.GetBytes(ref bData, 1, 7);
			strFRM = DGV_HDLC_RECV[colHDLCrc_HCS.Index, indexLastRow].Value.ToString();
			LastByte = strFRM.Substring(0, 2);
			if (hcs[0] == ExtString.HexStringToByte(LastByte))
			{
				LastByte = strFRM.Substring(2, 2);
				if (hcs[1] == ExtString.HexStringToByte(LastByte))
				{
					DGV_HDLC_RECV[colHDLCrc_HCScheck.Index, indexLastRow].Value = "true";
				}
				else
				{
					DGV_HDLC_RECV[colHDLCrc_HCScheck.Index, indexLastRow].Value = "false";
				}
			}
			else
			{
				DGV_HDLC_RECV[colHDLCrc_HCScheck.Index, indexLastRow].Value = "false";
			}

			strFRM = DGV_HDLC_RECV[colHDLCrc_FCS.Index, indexLastRow].Value.ToString();
			// Only rows from the long branch have an FCS, so short frames leave the FCS check cell
			// unset.
			if (!string.IsNullOrEmpty(strFRM))
			{
				// Length - 4 leaves out the start flag, the 2 FCS bytes and the end flag. For
				// example, a 16-byte telegram is checked over bytes 1–12, which include HCS and
				// INF.
				hcs = HdlcChecksum.GetBytes(ref bData, 1, bData.Length - 4);
				LastByte = strFRM.Substring(0, 2);
				if (hcs[0] == ExtString.HexStringToByte(LastByte))
				{
					LastByte = strFRM.Substring(2, 2);
					if (hcs[1] == ExtString.HexStringToByte(LastByte))
					{
						DGV_HDLC_RECV[colHDLCrc_FCScheck.Index, indexLastRow].Value = "true";
					}
					else
					{
						DGV_HDLC_RECV[colHDLCrc_FCScheck.Index, indexLastRow].Value = "false";
					}
				}
				else
				{
					DGV_HDLC_RECV[colHDLCrc_FCScheck.Index, indexLastRow].Value = "false";
				}
			}

			// extended INF fields
			try
			{
				// Any exception while turning INF into text is swallowed, leaving the details cell
				// unset.
				strFRM = DGV_HDLC_RECV[colHDLCrc_INF.Index, indexLastRow].Value.ToString();
				byte[] bdata = ExtString.HexStringToBytes(strFRM, "");
				DGV_HDLC_RECV[colHDLCrc_INFdetails.Index, indexLastRow].Value = ExtBytes.AsString1252(bdata);
			}
			catch { }

			return;
		}

		/// <summary>
		/// Accepts only a 32-byte payload; anything else shows a warning in the current language.
		/// Byte 0 is the HDLC address and becomes the new Analyser.deviceOKK together with
		/// SAP_BYTE. The device ID joins byte 3 as a decimal number, bytes 4–6 as UTF-8 text with
		/// newlines and NULs removed, byte 7 through AsHex2, and bytes 8–11 as a UInt32. Bytes
		/// 16–25 fill TB_LMNID as hex.
		/// </summary>
		public void FillDeviceInformation(byte[] bData)
		{
			if (bData != null && bData.Length == 32)
				{
				   Analyser.deviceOKK = new Device(new byte[] { bData[0] }, Analyser.SAP_BYTE);
				this.TB_HDLCDeviceADR.Text = ExtByte.AsHex( bData[0]);

				string value = ExtBytes.AsHex(ExtBytes.SubBytes(bData, 2, 14), true);
				byte[] theCounterSerialNumber = ExtBytes.SubBytes(bData, 8, 4);
				string v = bData[3].ToString();
				string w =  ExtBytes.AsString(ExtBytes.SubBytes(bData, 4, 3), Encoding.UTF8).Replace("\n", "").Replace("\0", "");
				string x = ExtByte.AsHex2(bData[7]);
				string y = ExtBytes.ToUint32(theCounterSerialNumber).ToString();
				this.TB_DeviceID.Text =  v + w + x + y;

				this.TB_LMNID.Text = ExtBytes.AsHex(ExtBytes.SubBytes(bData, 16, 10), true);
			   }
			   else
			{
				 MessageBox.Show(Main.IsDE ? "Keine Geräteinformationen im UI-Frame oder unbekanntes Datenformat" : "No device information in ui frame or unknown data format", Main.IsDE ? "Warnung" : "Warning", MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
			   }
		}


		/// <summary>
		/// Recreates the log window if it was closed, shows it owned by this form, places it
		/// against the form's right edge (X plus client width) and replaces its whole text.
		/// </summary>
		public void PrintLog(string text)
		{
			if (windowLog.IsDisposed)
				windowLog = new FLog();
			if (!windowLog.Visible) 
				windowLog.Show(this);
			windowLog.Location = new Point(this.Location.X + this.ClientSize.Width, this.Location.Y);
			windowLog.RTB_Log.Text = text;
		}

		/// <summary>
		/// Returns true only for Yes; closing the box or choosing No gives false.
		/// </summary>
		public bool AskForActivation()
		{
			return DialogResult.Yes == MessageBox.Show(Main.IsDE 
				? "Firmware Upload verifiziert. Firmware jetzt aktivieren?\n\nHinweis: Das Gerät wird die Verbindung in einer Minute schließen, wenn keine Aktion erfolgt ist." 
				: "Firmware upload verified. Activate firmware now?\n\nHint: Device will close the connection in a minute, if no action was taken.", 
				Main.IsDE ? "Firmware aktivieren?" : "Activate Firmware?", 
				MessageBoxButtons.YesNo, MessageBoxIcon.Question);
		}

		/// <summary>
		/// Locks menus and body, shows the feedback panel and starts the one-second activation
		/// timer that carries the reboot and install phases.
		/// </summary>
		public void ActivationRequestConfirmed()
		{
			this.EnDisableUI(false);
			this.progressHandling.PrepairReboot();
			Application.DoEvents();
			this.timerActivation.Start();
		}

		/// <summary>
		/// The feedback panel is visible exactly while the rest of the UI is disabled.
		/// </summary>
		public void EnDisableUI(bool enable)
		{
			this.Menus.Enabled = enable;
			this.P_Body.Enabled = enable;
			this.P_Feedback.Visible = !enable;
		}

		/// <summary>
		/// The read-log button is shown only while enabled; the upload button's visibility follows
		/// doShowButtons regardless of enable.
		/// </summary>
		public void EnableButtons(bool enable)
		{
			this.B_ChooseAndUpdate.Visible = doShowButtons;
            this.B_ChooseAndUpdate.Enabled = enable;
			this.B_GetLogStatus.Enabled = enable;
			this.B_Reboot.Enabled = enable;
			
			this.B_GetLogStatus.Visible = enable;
		}

		/// <summary>
		/// Waits while still pumping UI messages. For example, 500 loops until the clock passes the
		/// start plus 500 ms, and any value below 1 returns at once.
		/// </summary>
		public void WaitNMilliSeconds(double milliSeconds)
		{
			if (milliSeconds < 1)
				return;

			DateTime oEnd = DateTime.Now.AddMilliseconds(milliSeconds);
			while (DateTime.Now < oEnd)
			{
				Application.DoEvents();
			}
		}

		/// <summary>
		/// After the message, Init resets the UI and the previously chosen port is restored if the
		/// refreshed list still contains it.
		/// </summary>
		public void ErrorOccured(string errorText)
		{
			MessageBox.Show(errorText, 
				Main.IsDE ? "Fehler" : "Error",
				MessageBoxButtons.OK, MessageBoxIcon.Hand);

			string sErhalteneWerte = this.CB_COMPort.Text;
			this.Init();
			if (this.CB_COMPort.Items.Contains(sErhalteneWerte))
				this.CB_COMPort.Text = sErhalteneWerte;
		}

		private void B_Connect_Click(object sender, EventArgs e)
		{
			Analyser.StartConnectSequence();
		}

		/// <summary>
		/// Toggles between trace and HDLC table. Both panels are set, since not every SplitContainer
		/// expands one panel when the other collapses.
		/// </summary>
		private void B_SwitchLog_Click(object sender, EventArgs e)
		{
			bool showTrace = SC_Parser.Panel1Collapsed;
			SC_Parser.Panel1Collapsed = !showTrace;
			SC_Parser.Panel2Collapsed = showTrace;
		}

		/// <summary>
		/// Also called by PrintSerialToLog with null arguments when the row limit is exceeded.
		/// </summary>
		private void B_Clear_Click(object sender, EventArgs e)
		{
			this.DGV_HDLC_RECV.Rows.Clear();
			this.RTB_LOG.Clear();
		}

		/// <summary>
		/// A cancelled or empty file choice does nothing. The alive broadcasts are stopped before
		/// the upload starts, and loadDefault is always true here.
		/// </summary>
		private void B_ChooseAndUpdate_Click(object sender, EventArgs e)
		{
			string sFileName = FileIO.ChooseFile("", "bin", "BIN Dateien|*.bin;*.BIN|Alle Dateien|*.*", "Open File");

			if (!string.IsNullOrEmpty(sFileName))
			{
				bool loadDefault = true;

				timerAlive.Stop();
				this.progressHandling.UploaidngFirmware("application", sFileName);
				Application.DoEvents();
				
				Analyser.StartFWUpload(FileIO.ReadBytes(sFileName), loadDefault);
			}
		}

		private void B_GetLogStatus_Click(object sender, EventArgs e)
		{
			Analyser.ReadLogbook();
		}

		private void B_Reboot_Click(object sender, EventArgs e)
		{
			Analyser.RebootDevice();
		}

		/// <summary>
		/// Stopping before the broadcast and restarting after it measures each 15-second interval
		/// from the end of the previous broadcast.
		/// </summary>
		private void timerAlive_Tick(object sender, EventArgs e)
		{
			this.timerAlive.Stop();
			Analyser.DoAliveBroadcast();
			this.timerAlive.Start();
		}

		/// <summary>
		/// Runs as a step machine once per second. Until the progress is complete it only
		/// increments the progress. When complete in the reboot phase, it sends the reboot and
		/// moves to waiting for install. When complete in the install phase, it resets the UI and
		/// reconnects, and it returns without restarting the timer, which ends the sequence. In
		/// every other case the timer is started again.
		/// </summary>
		private void timerActivation_Tick(object sender, EventArgs e)
		{
			this.timerActivation.Stop();
			if (this.progressHandling.IsComplete)
			{
				if (this.progressHandling.IsInReboot)
				{
					this.B_Reboot_Click(null, null);
					this.progressHandling.WaitForInstall();
					Application.DoEvents();
				}
				else if (this.progressHandling.IsInInstall)
				{
					this.progressHandling.Init();
					this.EnDisableUI(true);
					this.EnableButtons(false);
					Application.DoEvents();
					Analyser.StartConnectSequence();
					return;
				}
			}
			else
			{
				this.progressHandling.IncrementProgress();
			}
			this.timerActivation.Start();
		}

		/// <summary>
		/// The connect button is enabled only while a port is chosen, and any change of port closes
		/// the current connection.
		/// </summary>
		private void CB_COMPort_SelectedIndexChanged(object sender, EventArgs e)
		{
			this.B_ConnectRead.Enabled = !String.IsNullOrEmpty(CB_COMPort.Text);
			Analyser.CloseConnection();
		}

		private void MenuInfo_Click(object sender, EventArgs e)
		{
			using (var fib = new FInfoBox(Resources.Changelog, true))    fib.ShowDialog();
		}

		/// <summary>
		/// One stamp, with colons replaced by dashes for file names, serves all four outputs. Trace
		/// and logbook are saved silently next to FILEPATH_LASTFILE, while the HDLC table still
		/// opens a save dialog, titled with the "Save All" text.
		/// </summary>
		private void MenuSpeichern_Click(object sender, EventArgs e)
		{
			this._stamp = ExtDateTime.AsIsoDate(DateTime.Now).Replace(":","-");
			this._silent = true;
			MenuSaveHDLC_Click(null, null);
			MenuSaveTrace_Click(null, null);
			MenuSaveLog_Click(null, null);
			MenuScreenshot_Click(null, null);
			this._silent = false;
		}


		private void MenuDrucken_Click(object sender, EventArgs e)
		{
			PrintIO.Print(this);
		}

		/// <summary>
		/// Does nothing once the log window has been disposed.
		/// </summary>
		private void MenuPrintLogbook_Click(object sender, EventArgs e)
		{
			if (windowLog == null || windowLog.IsDisposed)
				return;
			
			PrintIO.Print(windowLog);
		}

		private void MenuBeenden_Click(object sender, EventArgs e)
		{
			Application.Exit();
		}


		/// <summary>
		/// Takes a combined screenshot only while the log window exists and is visible; otherwise
		/// only the main form is captured.
		/// </summary>
		private void MenuScreenshot_Click(object sender, EventArgs e)
		{
			string stamp = this._silent ? this._stamp : GetStamp();
			if (windowLog == null || windowLog.IsDisposed  || !windowLog.Visible)
				PrintIO.MakeScreenshot(this, stamp+" Screenshot", this._silent);
			else
				PrintIO.MakeCombinedScreenshot(this, windowLog, stamp + " Screenshot", this._silent);
		}

		private string GetStamp() => ExtDateTime.AsIsoDate(DateTime.Now).Replace(":", "-");

		/// <summary>
		/// Everything in FileIO.FILEPATH_LASTFILE up to and including its last directory separator,
		/// used as the prefix for silent saves.
		/// </summary>
		private string GetPath()
		{ 
			string fn = FileIO.FILEPATH_LASTFILE;
			string delimiter = System.IO.Path.DirectorySeparatorChar.ToString();
			return ExtString.SubstringBackwardTo(fn, delimiter, false);
		}

		private void MenuSaveLog_Click(object sender, EventArgs e)
		{
			if (windowLog == null || windowLog.IsDisposed)
				return;

			// The saved text is RTB_Scan followed by RTB_Log, or an empty string when RTB_Log is
			// hidden.
			string docText = windowLog.RTB_Log.Visible ? windowLog.RTB_Scan.Text + windowLog.RTB_Log.Text : "";
			if (this._silent)
				FileIO.SaveSilent(ExtString.AsBytes(docText, Encoding.UTF8), GetPath() + this._stamp+" Logbook.txt");
			else 
				FileIO.SaveDialog(ExtString.AsBytes(docText, Encoding.UTF8), FileIO.DIR_START, "txt", this.MenuSaveLog.Text, GetStamp()+" Logbook");
		}

		private void MenuSaveTrace_Click(object sender, EventArgs e)
		{
			string docText = this.RTB_LOG.Text;
			if (this._silent)
				FileIO.SaveSilent(ExtString.AsBytes(docText, Encoding.UTF8), GetPath()+this._stamp+" Trace.txt");
			else
				FileIO.SaveDialog(ExtString.AsBytes(docText, Encoding.UTF8), FileIO.DIR_START, "txt", this.MenuSaveTrace.Text, GetStamp()+ " Trace");
		}

		private void MenuSaveHDLC_Click(object sender, EventArgs e)
		{
			// The HDLC table is always saved through a dialog, even in silent mode; only the title
			// and stamp change.
			string docText = this.DGV_HDLC_RECV.ToStringCSV();
			FileIO.SaveDialog(ExtString.AsBytes(docText, Encoding.UTF8), FileIO.DIR_START, "csv", this._silent? this.MenuSpeichern.Text : this.MenuSaveHDLC.Text, (this._silent ? this._stamp : GetStamp())+" HDLC-Frames");
		}

		private void B_Info_Click(object sender, EventArgs e)
		{
			Analyser.IS_EXPERTMODE = !Analyser.IS_EXPERTMODE;
			UpdateExpertView();
		}

		/// <summary>
		/// Expert mode shows the parser panel and raises the height to at least 660, so a height of
		/// 500 becomes 660. Otherwise the form shrinks to its 600 × 285 minimum.
		/// </summary>
		private void UpdateExpertView()
		{
			this.P_Parser.Visible = Analyser.IS_EXPERTMODE;
			if (Analyser.IS_EXPERTMODE)
			{
				this.Size = new Size(this.Size.Width, this.Size.Height < 660 ? 660 : this.Size.Height);
				this.MinimumSize = new Size(600, 660);
			}
			else
			{
				this.MinimumSize = new Size(600, 285);
				this.Size = new Size(MinimumSize.Width, MinimumSize.Height);
			}
		}

		private void MenuAppInfo_Click(object sender, EventArgs e)
		{
			using (FInfoBox fib = new FInfoBox(Resources.Changelog, true)) fib.ShowDialog();
		}

		private void CB_SAP_DropDownClosed(object sender, EventArgs e)
		{
			// The chosen entry is read as a hex byte, so "60" gives 0x60, before Init restarts the
			// analyser with it.
			Analyser.SAP_BYTE = ExtString.HexStringToByte(this.CB_SAP.Text);
			string value = this.CB_COMPort.Text;
			this.Init();
			if (this.CB_COMPort.Items.Contains(value))
				this.CB_COMPort.Text = value;
		}

		private void CB_Size_DropDownClosed(object sender, EventArgs e)
		{
			// The chosen entry is read as a decimal block size, for example "512", before Init
			// runs again.
			Analyser.BLOCK_SIZE = ExtString.AsInt32(this.CB_Size.Text);
			string value = this.CB_COMPort.Text;
			this.Init();
			if (this.CB_COMPort.Items.Contains(value))
				this.CB_COMPort.Text = value;
		}

		private void MenuExpertmode_CheckedChanged(object sender, EventArgs e)
		{
			Analyser.IS_EXPERTMODE = this.MenuExpertmode.Checked;
			UpdateExpertView();
		}

		private void deutschToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Main.lang.ChangeLanguage(Language.CountryCode.DE);
			MenuChangeLanguage(this.MU_LangDE);
		}

		private void englishToolStripMenuItem_Click(object sender, EventArgs e)
		{
			Main.lang.ChangeLanguage(Language.CountryCode.EN);
			MenuChangeLanguage(this.MU_LangEN);
		}

		/// <summary>
		/// Keeps exactly one language item checked and refreshes the progress labels in the new
		/// language.
		/// </summary>
		private void MenuChangeLanguage(ToolStripMenuItem ti)
		{
			this.MU_LangEN.Checked = (ti == this.MU_LangEN);
			this.MU_LangDE.Checked = (ti == this.MU_LangDE);
			this.progressHandling.UpdateLabels();
		}

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
				components.Dispose();
			base.Dispose(disposing);
		}

		/// <summary>
		/// Builds the layout. Many controls carry AccessibleName values in the form
		/// "German|English". The parser panel starts hidden, and the split container starts with
		/// the trace panel collapsed, so B_SwitchLog first reveals the trace in place of the HDLC
		/// table. B_Reboot and the read-log button also start hidden.
		/// </summary>
		private void InitializeComponent()
		{
            components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle10 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle11 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle12 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle13 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle14 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle15 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle16 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle17 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle18 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle19 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle20 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle21 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle22 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle23 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle24 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(FMain));
            this.Menus = new System.Windows.Forms.MenuStrip();
            this.MenuDatei = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSaveLog = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSaveHDLC = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSaveTrace = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuSpeichern = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuScreenshot = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuDrucken = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuPrintLogbook = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.MenuBeenden = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuOptionen = new System.Windows.Forms.ToolStripMenuItem();
            this.frameSAPToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CB_SAP = new System.Windows.Forms.ToolStripComboBox();
            this.frameSizeToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.CB_Size = new System.Windows.Forms.ToolStripComboBox();
            this.MenuExpertmode = new System.Windows.Forms.ToolStripMenuItem();
            this.extrasToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.spracheToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MU_LangDE = new System.Windows.Forms.ToolStripMenuItem();
            this.MU_LangEN = new System.Windows.Forms.ToolStripMenuItem();
            this.helpToolStripMenuItem = new System.Windows.Forms.ToolStripMenuItem();
            this.MenuAppInfo = new System.Windows.Forms.ToolStripMenuItem();
            this.P_Body = new System.Windows.Forms.Panel();
            this.P_Parser = new System.Windows.Forms.Panel();
            this.B_SwitchLog = new System.Windows.Forms.Button();
            this.B_Clear = new System.Windows.Forms.Button();
            this.SC_Parser = new System.Windows.Forms.SplitContainer();
            this.GB_LogSerial = new System.Windows.Forms.GroupBox();
            this.RTB_LOG = new System.Windows.Forms.RichTextBox();
            this.GB_HDLCParser = new System.Windows.Forms.GroupBox();
            this.DGV_HDLC_RECV = new System.Windows.Forms.DataGridView();
            this.colHDLCrc_index = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_timestamp = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_Type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_SFLG = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_FRM = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_DST = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_SRC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_CTR = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_HCS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_INF = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_FCS = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_EFLG = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_Len = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_FRM_type = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_FRM_segment = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_FRM_Len = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_DST_7bit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_DST_content = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_SRC_7bit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_SRC_content = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_CTR_Bitmuster = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_CTR_sNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_CTR_rNr = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_HCScheck = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_FCScheck = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colHDLCrc_INFdetails = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.B_Reboot = new System.Windows.Forms.Button();
            this.B_ChooseAndUpdate = new System.Windows.Forms.Button();
            this.GB_Device = new System.Windows.Forms.GroupBox();
            this.P_Feedback = new System.Windows.Forms.Panel();
            this.panel10 = new System.Windows.Forms.Panel();
            this.panel7 = new System.Windows.Forms.Panel();
            this.L_FileName = new System.Windows.Forms.Label();
            this.panel6 = new System.Windows.Forms.Panel();
            this.L_Feedback = new System.Windows.Forms.Label();
            this.PBar = new System.Windows.Forms.ProgressBar();
            this.panel4 = new System.Windows.Forms.Panel();
            this.TB_BootloaderVer = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.panel5 = new System.Windows.Forms.Panel();
            this.TB_FirmwareVer = new System.Windows.Forms.TextBox();
            this.LFirmwareVer = new System.Windows.Forms.Label();
            this.panel3 = new System.Windows.Forms.Panel();
            this.TB_LMNID = new System.Windows.Forms.TextBox();
            this.LServerID = new System.Windows.Forms.Label();
            this.panel2 = new System.Windows.Forms.Panel();
            this.TB_DeviceID = new System.Windows.Forms.TextBox();
            this.LSerialnumber = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.TB_HDLCDeviceADR = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.GB_Connect = new System.Windows.Forms.GroupBox();
            this.B_GetLogStatus = new System.Windows.Forms.Button();
            this.B_ConnectRead = new System.Windows.Forms.Button();
            this.CB_COMPort = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.pictureBox1 = new System.Windows.Forms.PictureBox();
            this.B_Info = new System.Windows.Forms.Button();
            this.toolTip = new System.Windows.Forms.ToolTip(this.components);
            this.Menus.SuspendLayout();
            this.P_Body.SuspendLayout();
            this.P_Parser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.SC_Parser)).BeginInit();
            this.SC_Parser.Panel1.SuspendLayout();
            this.SC_Parser.Panel2.SuspendLayout();
            this.SC_Parser.SuspendLayout();
            this.GB_LogSerial.SuspendLayout();
            this.GB_HDLCParser.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.DGV_HDLC_RECV)).BeginInit();
            this.GB_Device.SuspendLayout();
            this.P_Feedback.SuspendLayout();
            this.panel10.SuspendLayout();
            this.panel7.SuspendLayout();
            this.panel6.SuspendLayout();
            this.panel4.SuspendLayout();
            this.panel5.SuspendLayout();
            this.panel3.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.GB_Connect.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            // 
            // Menus
            // 
            this.Menus.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuDatei,
            this.MenuOptionen,
            this.extrasToolStripMenuItem,
            this.helpToolStripMenuItem});
            this.Menus.Location = new System.Drawing.Point(0, 0);
            this.Menus.Name = "Menus";
            this.Menus.Size = new System.Drawing.Size(584, 24);
            this.Menus.TabIndex = 17;
            this.Menus.Text = "menuStrip1";
            // 
            // MenuDatei
            // 
            this.MenuDatei.AccessibleName = "Datei|File";
            this.MenuDatei.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuSaveLog,
            this.MenuSaveHDLC,
            this.MenuSaveTrace,
            this.MenuSpeichern,
            this.toolStripSeparator2,
            this.MenuScreenshot,
            this.MenuDrucken,
            this.MenuPrintLogbook,
            this.toolStripSeparator1,
            this.MenuBeenden});
            this.MenuDatei.Name = "MenuDatei";
            this.MenuDatei.Size = new System.Drawing.Size(37, 20);
            this.MenuDatei.Text = "File";
            // 
            // MenuSaveLog
            // 
            this.MenuSaveLog.AccessibleName = "Speichern - Logbuch|Save - Logbook";
            this.MenuSaveLog.Name = "MenuSaveLog";
            this.MenuSaveLog.Size = new System.Drawing.Size(157, 22);
            this.MenuSaveLog.Text = "Save - Logbook";
            this.MenuSaveLog.Click += new System.EventHandler(this.MenuSaveLog_Click);
            // 
            // MenuSaveHDLC
            // 
            this.MenuSaveHDLC.AccessibleName = "Speichern - HDLC|Save - HDLC";
            this.MenuSaveHDLC.Name = "MenuSaveHDLC";
            this.MenuSaveHDLC.Size = new System.Drawing.Size(157, 22);
            this.MenuSaveHDLC.Text = "Save - HDLC";
            this.MenuSaveHDLC.Click += new System.EventHandler(this.MenuSaveHDLC_Click);
            // 
            // MenuSaveTrace
            // 
            this.MenuSaveTrace.AccessibleName = "Speichern - Trace|Save - Trace";
            this.MenuSaveTrace.Name = "MenuSaveTrace";
            this.MenuSaveTrace.Size = new System.Drawing.Size(157, 22);
            this.MenuSaveTrace.Text = "Save - Trace";
            this.MenuSaveTrace.Click += new System.EventHandler(this.MenuSaveTrace_Click);
            // 
            // MenuSpeichern
            // 
            this.MenuSpeichern.AccessibleName = "Speichern - Alles|Save - All";
            this.MenuSpeichern.Name = "MenuSpeichern";
            this.MenuSpeichern.Size = new System.Drawing.Size(157, 22);
            this.MenuSpeichern.Text = "Save - All";
            this.MenuSpeichern.Click += new System.EventHandler(this.MenuSpeichern_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(154, 6);
            // 
            // MenuScreenshot
            // 
            this.MenuScreenshot.AccessibleName = "Screenshot|Screenshot";
            this.MenuScreenshot.Name = "MenuScreenshot";
            this.MenuScreenshot.Size = new System.Drawing.Size(157, 22);
            this.MenuScreenshot.Text = "Screenshot";
            this.MenuScreenshot.Click += new System.EventHandler(this.MenuScreenshot_Click);
            // 
            // MenuDrucken
            // 
            this.MenuDrucken.AccessibleName = "Drucken - App|Print - App";
            this.MenuDrucken.Name = "MenuDrucken";
            this.MenuDrucken.Size = new System.Drawing.Size(157, 22);
            this.MenuDrucken.Text = "Print - App";
            this.MenuDrucken.Click += new System.EventHandler(this.MenuDrucken_Click);
            // 
            // MenuPrintLogbook
            // 
            this.MenuPrintLogbook.AccessibleName = "Drucken - Logbuch|Print - Logbook";
            this.MenuPrintLogbook.Name = "MenuPrintLogbook";
            this.MenuPrintLogbook.Size = new System.Drawing.Size(157, 22);
            this.MenuPrintLogbook.Text = "Print - Logbook";
            this.MenuPrintLogbook.Click += new System.EventHandler(this.MenuPrintLogbook_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(154, 6);
            // 
            // MenuBeenden
            // 
            this.MenuBeenden.AccessibleName = "Beenden|Exit";
            this.MenuBeenden.Name = "MenuBeenden";
            this.MenuBeenden.Size = new System.Drawing.Size(157, 22);
            this.MenuBeenden.Text = "Exit";
            this.MenuBeenden.Click += new System.EventHandler(this.MenuBeenden_Click);
            // 
            // MenuOptionen
            // 
            this.MenuOptionen.AccessibleName = "Optionen|Options";
            this.MenuOptionen.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.frameSAPToolStripMenuItem,
            this.frameSizeToolStripMenuItem,
            this.MenuExpertmode});
            this.MenuOptionen.Name = "MenuOptionen";
            this.MenuOptionen.Size = new System.Drawing.Size(61, 20);
            this.MenuOptionen.Text = "Options";
            // 
            // frameSAPToolStripMenuItem
            // 
            this.frameSAPToolStripMenuItem.AccessibleName = "Frame-SAP|Frame-SAP";
            this.frameSAPToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CB_SAP});
            this.frameSAPToolStripMenuItem.Name = "frameSAPToolStripMenuItem";
            this.frameSAPToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.frameSAPToolStripMenuItem.Text = "Frame-SAP";
            // 
            // CB_SAP
            // 
            this.CB_SAP.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_SAP.Items.AddRange(new object[] {
            "60",
            "70",
            "01"});
            this.CB_SAP.Name = "CB_SAP";
            this.CB_SAP.Size = new System.Drawing.Size(121, 23);
            this.CB_SAP.DropDownClosed += new System.EventHandler(this.CB_SAP_DropDownClosed);
            // 
            // frameSizeToolStripMenuItem
            // 
            this.frameSizeToolStripMenuItem.AccessibleName = "Frame-Größe|Frame-Size";
            this.frameSizeToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.CB_Size});
            this.frameSizeToolStripMenuItem.Name = "frameSizeToolStripMenuItem";
            this.frameSizeToolStripMenuItem.Size = new System.Drawing.Size(138, 22);
            this.frameSizeToolStripMenuItem.Text = "Frame-Size";
            // 
            // CB_Size
            // 
            this.CB_Size.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_Size.Items.AddRange(new object[] {
            "500",
            "512",
            "1000",
            "1024",
            "2000"});
            this.CB_Size.Name = "CB_Size";
            this.CB_Size.Size = new System.Drawing.Size(121, 23);
            this.CB_Size.DropDownClosed += new System.EventHandler(this.CB_Size_DropDownClosed);
            // 
            // MenuExpertmode
            // 
            this.MenuExpertmode.AccessibleName = "Expertenmodus|Expertmode";
            this.MenuExpertmode.CheckOnClick = true;
            this.MenuExpertmode.Name = "MenuExpertmode";
            this.MenuExpertmode.Size = new System.Drawing.Size(138, 22);
            this.MenuExpertmode.Text = "Expertmode";
            this.MenuExpertmode.CheckedChanged += new System.EventHandler(this.MenuExpertmode_CheckedChanged);
            // 
            // extrasToolStripMenuItem
            // 
            this.extrasToolStripMenuItem.AccessibleName = "Extras|Extras";
            this.extrasToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.spracheToolStripMenuItem});
            this.extrasToolStripMenuItem.Name = "extrasToolStripMenuItem";
            this.extrasToolStripMenuItem.Size = new System.Drawing.Size(50, 20);
            this.extrasToolStripMenuItem.Text = "Extras";
            // 
            // spracheToolStripMenuItem
            // 
            this.spracheToolStripMenuItem.AccessibleName = "Sprache|Language";
            this.spracheToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MU_LangDE,
            this.MU_LangEN});
            this.spracheToolStripMenuItem.Name = "spracheToolStripMenuItem";
            this.spracheToolStripMenuItem.Size = new System.Drawing.Size(126, 22);
            this.spracheToolStripMenuItem.Text = "Language";
            // 
            // MU_LangDE
            // 
            this.MU_LangDE.AccessibleName = "Deutsch|German";
            this.MU_LangDE.Name = "MU_LangDE";
            this.MU_LangDE.Size = new System.Drawing.Size(116, 22);
            this.MU_LangDE.Text = "German";
            this.MU_LangDE.Click += new System.EventHandler(this.deutschToolStripMenuItem_Click);
            // 
            // MU_LangEN
            // 
            this.MU_LangEN.AccessibleName = "Englisch|English";
            this.MU_LangEN.Name = "MU_LangEN";
            this.MU_LangEN.Size = new System.Drawing.Size(116, 22);
            this.MU_LangEN.Text = "English";
            this.MU_LangEN.Click += new System.EventHandler(this.englishToolStripMenuItem_Click);
            // 
            // helpToolStripMenuItem
            // 
            this.helpToolStripMenuItem.AccessibleName = "Hilfe|Help";
            this.helpToolStripMenuItem.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.MenuAppInfo});
            this.helpToolStripMenuItem.Name = "helpToolStripMenuItem";
            this.helpToolStripMenuItem.Size = new System.Drawing.Size(44, 20);
            this.helpToolStripMenuItem.Text = "Help";
            // 
            // MenuAppInfo
            // 
            this.MenuAppInfo.Name = "MenuAppInfo";
            this.MenuAppInfo.Size = new System.Drawing.Size(120, 22);
            this.MenuAppInfo.Text = "App Info";
            this.MenuAppInfo.Click += new System.EventHandler(this.MenuAppInfo_Click);
            // 
            // P_Body
            // 
            this.P_Body.BackgroundImage = global::ObdeVik.Properties.Resources.BodyVerlauf;
            this.P_Body.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.P_Body.Controls.Add(this.P_Parser);
            this.P_Body.Controls.Add(this.B_Reboot);
            this.P_Body.Controls.Add(this.B_ChooseAndUpdate);
            this.P_Body.Controls.Add(this.GB_Device);
            this.P_Body.Controls.Add(this.GB_Connect);
            this.P_Body.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P_Body.Location = new System.Drawing.Point(0, 24);
            this.P_Body.Name = "P_Body";
            this.P_Body.Size = new System.Drawing.Size(584, 422);
            this.P_Body.TabIndex = 29;
            // 
            // P_Parser
            // 
            this.P_Parser.BackColor = System.Drawing.Color.Transparent;
            this.P_Parser.Controls.Add(this.B_SwitchLog);
            this.P_Parser.Controls.Add(this.B_Clear);
            this.P_Parser.Controls.Add(this.SC_Parser);
            this.P_Parser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.P_Parser.Location = new System.Drawing.Point(0, 252);
            this.P_Parser.Name = "P_Parser";
            this.P_Parser.Size = new System.Drawing.Size(584, 170);
            this.P_Parser.TabIndex = 28;
            this.P_Parser.Visible = false;
            // 
            // B_SwitchLog
            // 
            this.B_SwitchLog.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.B_SwitchLog.Font = new System.Drawing.Font("Wingdings", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.B_SwitchLog.Location = new System.Drawing.Point(36, 0);
            this.B_SwitchLog.Name = "B_SwitchLog";
            this.B_SwitchLog.Size = new System.Drawing.Size(32, 16);
            this.B_SwitchLog.TabIndex = 28;
            this.B_SwitchLog.Text = "ó";
            this.B_SwitchLog.UseCompatibleTextRendering = true;
            this.B_SwitchLog.UseVisualStyleBackColor = true;
            this.B_SwitchLog.Click += new System.EventHandler(this.B_SwitchLog_Click);
            // 
            // B_Clear
            // 
            this.B_Clear.FlatStyle = System.Windows.Forms.FlatStyle.System;
            this.B_Clear.Font = new System.Drawing.Font("Webdings", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(2)));
            this.B_Clear.Location = new System.Drawing.Point(5, 0);
            this.B_Clear.Name = "B_Clear";
            this.B_Clear.Size = new System.Drawing.Size(32, 16);
            this.B_Clear.TabIndex = 29;
            this.B_Clear.Text = "r";
            this.B_Clear.UseVisualStyleBackColor = true;
            this.B_Clear.Click += new System.EventHandler(this.B_Clear_Click);
            // 
            // SC_Parser
            // 
            this.SC_Parser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.SC_Parser.Location = new System.Drawing.Point(0, 0);
            this.SC_Parser.Name = "SC_Parser";
            // 
            // SC_Parser.Panel1
            // 
            this.SC_Parser.Panel1.Controls.Add(this.GB_LogSerial);
            this.SC_Parser.Panel1Collapsed = true;
            // 
            // SC_Parser.Panel2
            // 
            this.SC_Parser.Panel2.Controls.Add(this.GB_HDLCParser);
            this.SC_Parser.Size = new System.Drawing.Size(584, 170);
            this.SC_Parser.SplitterDistance = 237;
            this.SC_Parser.TabIndex = 27;
            // 
            // GB_LogSerial
            // 
            this.GB_LogSerial.AccessibleName = "";
            this.GB_LogSerial.Controls.Add(this.RTB_LOG);
            this.GB_LogSerial.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GB_LogSerial.Location = new System.Drawing.Point(0, 0);
            this.GB_LogSerial.Name = "GB_LogSerial";
            this.GB_LogSerial.Size = new System.Drawing.Size(237, 100);
            this.GB_LogSerial.TabIndex = 0;
            this.GB_LogSerial.TabStop = false;
            this.GB_LogSerial.Text = "                    Trace";
            // 
            // RTB_LOG
            // 
            this.RTB_LOG.Dock = System.Windows.Forms.DockStyle.Fill;
            this.RTB_LOG.Location = new System.Drawing.Point(3, 16);
            this.RTB_LOG.Name = "RTB_LOG";
            this.RTB_LOG.RightMargin = 1000;
            this.RTB_LOG.Size = new System.Drawing.Size(231, 81);
            this.RTB_LOG.TabIndex = 27;
            this.RTB_LOG.Text = "";
            this.RTB_LOG.WordWrap = false;
            // 
            // GB_HDLCParser
            // 
            this.GB_HDLCParser.Controls.Add(this.DGV_HDLC_RECV);
            this.GB_HDLCParser.Dock = System.Windows.Forms.DockStyle.Fill;
            this.GB_HDLCParser.Location = new System.Drawing.Point(0, 0);
            this.GB_HDLCParser.Name = "GB_HDLCParser";
            this.GB_HDLCParser.Size = new System.Drawing.Size(584, 170);
            this.GB_HDLCParser.TabIndex = 0;
            this.GB_HDLCParser.TabStop = false;
            this.GB_HDLCParser.Text = "                    HDLC";
            // 
            // DGV_HDLC_RECV
            // 
            this.DGV_HDLC_RECV.AllowUserToAddRows = false;
            this.DGV_HDLC_RECV.AllowUserToDeleteRows = false;
            this.DGV_HDLC_RECV.AllowUserToResizeRows = false;
            this.DGV_HDLC_RECV.BackgroundColor = System.Drawing.SystemColors.Control;
            this.DGV_HDLC_RECV.BorderStyle = System.Windows.Forms.BorderStyle.None;
            this.DGV_HDLC_RECV.CellBorderStyle = System.Windows.Forms.DataGridViewCellBorderStyle.None;
            this.DGV_HDLC_RECV.ColumnHeadersBorderStyle = System.Windows.Forms.DataGridViewHeaderBorderStyle.None;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.DGV_HDLC_RECV.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.DGV_HDLC_RECV.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colHDLCrc_index,
            this.colHDLCrc_timestamp,
            this.colHDLCrc_Type,
            this.colHDLCrc_SFLG,
            this.colHDLCrc_FRM,
            this.colHDLCrc_DST,
            this.colHDLCrc_SRC,
            this.colHDLCrc_CTR,
            this.colHDLCrc_HCS,
            this.colHDLCrc_INF,
            this.colHDLCrc_FCS,
            this.colHDLCrc_EFLG,
            this.colHDLCrc_Len,
            this.colHDLCrc_FRM_type,
            this.colHDLCrc_FRM_segment,
            this.colHDLCrc_FRM_Len,
            this.colHDLCrc_DST_7bit,
            this.colHDLCrc_DST_content,
            this.colHDLCrc_SRC_7bit,
            this.colHDLCrc_SRC_content,
            this.colHDLCrc_CTR_Bitmuster,
            this.colHDLCrc_CTR_sNr,
            this.colHDLCrc_CTR_rNr,
            this.colHDLCrc_HCScheck,
            this.colHDLCrc_FCScheck,
            this.colHDLCrc_INFdetails});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.DGV_HDLC_RECV.DefaultCellStyle = dataGridViewCellStyle2;
            this.DGV_HDLC_RECV.Dock = System.Windows.Forms.DockStyle.Fill;
            this.DGV_HDLC_RECV.GridColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.DGV_HDLC_RECV.Location = new System.Drawing.Point(3, 16);
            this.DGV_HDLC_RECV.Name = "DGV_HDLC_RECV";
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            this.DGV_HDLC_RECV.RowHeadersDefaultCellStyle = dataGridViewCellStyle5;
            this.DGV_HDLC_RECV.RowHeadersVisible = false;
            this.DGV_HDLC_RECV.RowTemplate.DefaultCellStyle.SelectionBackColor = System.Drawing.Color.PaleTurquoise;
            this.DGV_HDLC_RECV.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.DGV_HDLC_RECV.ShowEditingIcon = false;
            this.DGV_HDLC_RECV.Size = new System.Drawing.Size(578, 151);
            this.DGV_HDLC_RECV.TabIndex = 21;
            // 
            // colHDLCrc_index
            // 
            this.colHDLCrc_index.HeaderText = "Index";
            this.colHDLCrc_index.Name = "colHDLCrc_index";
            this.colHDLCrc_index.Width = 44;
            // 
            // colHDLCrc_timestamp
            // 
            this.colHDLCrc_timestamp.HeaderText = "Timestamp";
            this.colHDLCrc_timestamp.Name = "colHDLCrc_timestamp";
            this.colHDLCrc_timestamp.Width = 80;
            // 
            // colHDLCrc_Type
            // 
            this.colHDLCrc_Type.HeaderText = "Type";
            this.colHDLCrc_Type.Name = "colHDLCrc_Type";
            this.colHDLCrc_Type.Width = 60;
            // 
            // colHDLCrc_SFLG
            // 
            dataGridViewCellStyle6.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.colHDLCrc_SFLG.DefaultCellStyle = dataGridViewCellStyle6;
            this.colHDLCrc_SFLG.HeaderText = "FLG";
            this.colHDLCrc_SFLG.MaxInputLength = 8;
            this.colHDLCrc_SFLG.Name = "colHDLCrc_SFLG";
            this.colHDLCrc_SFLG.ToolTipText = "Start Flag";
            this.colHDLCrc_SFLG.Width = 35;
            // 
            // colHDLCrc_FRM
            // 
            dataGridViewCellStyle7.BackColor = System.Drawing.Color.LightSteelBlue;
            this.colHDLCrc_FRM.DefaultCellStyle = dataGridViewCellStyle7;
            this.colHDLCrc_FRM.HeaderText = "FRM";
            this.colHDLCrc_FRM.MaxInputLength = 16;
            this.colHDLCrc_FRM.Name = "colHDLCrc_FRM";
            this.colHDLCrc_FRM.ToolTipText = "Frame Format";
            this.colHDLCrc_FRM.Width = 38;
            // 
            // colHDLCrc_DST
            // 
            dataGridViewCellStyle8.BackColor = System.Drawing.Color.LightCyan;
            this.colHDLCrc_DST.DefaultCellStyle = dataGridViewCellStyle8;
            this.colHDLCrc_DST.HeaderText = "DST";
            this.colHDLCrc_DST.MaxInputLength = 16;
            this.colHDLCrc_DST.Name = "colHDLCrc_DST";
            this.colHDLCrc_DST.ToolTipText = "Destination Address (logical Address)";
            this.colHDLCrc_DST.Width = 38;
            // 
            // colHDLCrc_SRC
            // 
            dataGridViewCellStyle9.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.colHDLCrc_SRC.DefaultCellStyle = dataGridViewCellStyle9;
            this.colHDLCrc_SRC.HeaderText = "SRC";
            this.colHDLCrc_SRC.MaxInputLength = 16;
            this.colHDLCrc_SRC.Name = "colHDLCrc_SRC";
            this.colHDLCrc_SRC.ToolTipText = "Source Address (protocol-selector)";
            this.colHDLCrc_SRC.Width = 38;
            // 
            // colHDLCrc_CTR
            // 
            dataGridViewCellStyle10.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(195)))), ((int)(((byte)(152)))));
            this.colHDLCrc_CTR.DefaultCellStyle = dataGridViewCellStyle10;
            this.colHDLCrc_CTR.HeaderText = "CTR";
            this.colHDLCrc_CTR.MaxInputLength = 8;
            this.colHDLCrc_CTR.Name = "colHDLCrc_CTR";
            this.colHDLCrc_CTR.ToolTipText = "Control-Field";
            this.colHDLCrc_CTR.Width = 38;
            // 
            // colHDLCrc_HCS
            // 
            dataGridViewCellStyle11.BackColor = System.Drawing.Color.Moccasin;
            this.colHDLCrc_HCS.DefaultCellStyle = dataGridViewCellStyle11;
            this.colHDLCrc_HCS.HeaderText = "HCS";
            this.colHDLCrc_HCS.MaxInputLength = 16;
            this.colHDLCrc_HCS.Name = "colHDLCrc_HCS";
            this.colHDLCrc_HCS.ToolTipText = "Header CRC";
            this.colHDLCrc_HCS.Width = 38;
            // 
            // colHDLCrc_INF
            // 
            dataGridViewCellStyle12.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(192)))), ((int)(((byte)(255)))), ((int)(((byte)(192)))));
            this.colHDLCrc_INF.DefaultCellStyle = dataGridViewCellStyle12;
            this.colHDLCrc_INF.HeaderText = "INF";
            this.colHDLCrc_INF.MaxInputLength = 16240;
            this.colHDLCrc_INF.Name = "colHDLCrc_INF";
            this.colHDLCrc_INF.ToolTipText = "Information Field";
            this.colHDLCrc_INF.Width = 80;
            // 
            // colHDLCrc_FCS
            // 
            dataGridViewCellStyle13.BackColor = System.Drawing.Color.SandyBrown;
            this.colHDLCrc_FCS.DefaultCellStyle = dataGridViewCellStyle13;
            this.colHDLCrc_FCS.HeaderText = "FCS";
            this.colHDLCrc_FCS.MaxInputLength = 16;
            this.colHDLCrc_FCS.Name = "colHDLCrc_FCS";
            this.colHDLCrc_FCS.ToolTipText = "Information CRC";
            this.colHDLCrc_FCS.Width = 38;
            // 
            // colHDLCrc_EFLG
            // 
            dataGridViewCellStyle14.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(224)))), ((int)(((byte)(224)))), ((int)(((byte)(224)))));
            this.colHDLCrc_EFLG.DefaultCellStyle = dataGridViewCellStyle14;
            this.colHDLCrc_EFLG.HeaderText = "FLG";
            this.colHDLCrc_EFLG.MaxInputLength = 8;
            this.colHDLCrc_EFLG.Name = "colHDLCrc_EFLG";
            this.colHDLCrc_EFLG.ToolTipText = "End Flag";
            this.colHDLCrc_EFLG.Width = 35;
            // 
            // colHDLCrc_Len
            // 
            this.colHDLCrc_Len.HeaderText = "Length";
            this.colHDLCrc_Len.MaxInputLength = 8;
            this.colHDLCrc_Len.Name = "colHDLCrc_Len";
            this.colHDLCrc_Len.ToolTipText = "telegram length";
            this.colHDLCrc_Len.Width = 48;
            // 
            // colHDLCrc_FRM_type
            // 
            dataGridViewCellStyle15.BackColor = System.Drawing.Color.LightSteelBlue;
            this.colHDLCrc_FRM_type.DefaultCellStyle = dataGridViewCellStyle15;
            this.colHDLCrc_FRM_type.HeaderText = "Ftyp";
            this.colHDLCrc_FRM_type.Name = "colHDLCrc_FRM_type";
            this.colHDLCrc_FRM_type.Width = 50;
            // 
            // colHDLCrc_FRM_segment
            // 
            dataGridViewCellStyle16.BackColor = System.Drawing.Color.LightSteelBlue;
            this.colHDLCrc_FRM_segment.DefaultCellStyle = dataGridViewCellStyle16;
            this.colHDLCrc_FRM_segment.HeaderText = "Segment";
            this.colHDLCrc_FRM_segment.Name = "colHDLCrc_FRM_segment";
            this.colHDLCrc_FRM_segment.Width = 52;
            // 
            // colHDLCrc_FRM_Len
            // 
            dataGridViewCellStyle17.BackColor = System.Drawing.Color.LightSteelBlue;
            this.colHDLCrc_FRM_Len.DefaultCellStyle = dataGridViewCellStyle17;
            this.colHDLCrc_FRM_Len.HeaderText = "Flength";
            this.colHDLCrc_FRM_Len.Name = "colHDLCrc_FRM_Len";
            this.colHDLCrc_FRM_Len.Width = 48;
            // 
            // colHDLCrc_DST_7bit
            // 
            dataGridViewCellStyle18.BackColor = System.Drawing.Color.LightCyan;
            this.colHDLCrc_DST_7bit.DefaultCellStyle = dataGridViewCellStyle18;
            this.colHDLCrc_DST_7bit.HeaderText = "7bit dst";
            this.colHDLCrc_DST_7bit.Name = "colHDLCrc_DST_7bit";
            this.colHDLCrc_DST_7bit.Width = 48;
            // 
            // colHDLCrc_DST_content
            // 
            dataGridViewCellStyle19.BackColor = System.Drawing.Color.LightCyan;
            this.colHDLCrc_DST_content.DefaultCellStyle = dataGridViewCellStyle19;
            this.colHDLCrc_DST_content.HeaderText = "Content";
            this.colHDLCrc_DST_content.Name = "colHDLCrc_DST_content";
            this.colHDLCrc_DST_content.Width = 74;
            // 
            // colHDLCrc_SRC_7bit
            // 
            dataGridViewCellStyle20.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.colHDLCrc_SRC_7bit.DefaultCellStyle = dataGridViewCellStyle20;
            this.colHDLCrc_SRC_7bit.HeaderText = "7bit_src";
            this.colHDLCrc_SRC_7bit.Name = "colHDLCrc_SRC_7bit";
            this.colHDLCrc_SRC_7bit.Width = 48;
            // 
            // colHDLCrc_SRC_content
            // 
            dataGridViewCellStyle21.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(150)))), ((int)(((byte)(200)))), ((int)(((byte)(200)))));
            this.colHDLCrc_SRC_content.DefaultCellStyle = dataGridViewCellStyle21;
            this.colHDLCrc_SRC_content.HeaderText = "Content";
            this.colHDLCrc_SRC_content.Name = "colHDLCrc_SRC_content";
            this.colHDLCrc_SRC_content.Width = 74;
            // 
            // colHDLCrc_CTR_Bitmuster
            // 
            dataGridViewCellStyle22.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(195)))), ((int)(((byte)(152)))));
            this.colHDLCrc_CTR_Bitmuster.DefaultCellStyle = dataGridViewCellStyle22;
            this.colHDLCrc_CTR_Bitmuster.HeaderText = "Controlbits";
            this.colHDLCrc_CTR_Bitmuster.Name = "colHDLCrc_CTR_Bitmuster";
            this.colHDLCrc_CTR_Bitmuster.Width = 60;
            // 
            // colHDLCrc_CTR_sNr
            // 
            dataGridViewCellStyle23.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(195)))), ((int)(((byte)(152)))));
            this.colHDLCrc_CTR_sNr.DefaultCellStyle = dataGridViewCellStyle23;
            this.colHDLCrc_CTR_sNr.HeaderText = "SendNr";
            this.colHDLCrc_CTR_sNr.Name = "colHDLCrc_CTR_sNr";
            this.colHDLCrc_CTR_sNr.Width = 48;
            // 
            // colHDLCrc_CTR_rNr
            // 
            dataGridViewCellStyle24.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(152)))), ((int)(((byte)(195)))), ((int)(((byte)(152)))));
            this.colHDLCrc_CTR_rNr.DefaultCellStyle = dataGridViewCellStyle24;
            this.colHDLCrc_CTR_rNr.HeaderText = "RecvNr";
            this.colHDLCrc_CTR_rNr.Name = "colHDLCrc_CTR_rNr";
            this.colHDLCrc_CTR_rNr.Width = 48;
            // 
            // colHDLCrc_HCScheck
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.Color.Moccasin;
            this.colHDLCrc_HCScheck.DefaultCellStyle = dataGridViewCellStyle3;
            this.colHDLCrc_HCScheck.HeaderText = "HCS ok";
            this.colHDLCrc_HCScheck.Name = "colHDLCrc_HCScheck";
            this.colHDLCrc_HCScheck.Width = 48;
            // 
            // colHDLCrc_FCScheck
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.SandyBrown;
            this.colHDLCrc_FCScheck.DefaultCellStyle = dataGridViewCellStyle4;
            this.colHDLCrc_FCScheck.HeaderText = "FCSok";
            this.colHDLCrc_FCScheck.Name = "colHDLCrc_FCScheck";
            this.colHDLCrc_FCScheck.Width = 48;
            // 
            // colHDLCrc_INFdetails
            // 
            this.colHDLCrc_INFdetails.HeaderText = "INF-details";
            this.colHDLCrc_INFdetails.Name = "colHDLCrc_INFdetails";
            this.colHDLCrc_INFdetails.Width = 160;
            // 
            // B_Reboot
            // 
            this.B_Reboot.AccessibleName = "GERÄT NEUSTARTEN|REBOOT DEVICE";
            this.B_Reboot.BackgroundImage = global::ObdeVik.Properties.Resources._234;
            this.B_Reboot.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.B_Reboot.Dock = System.Windows.Forms.DockStyle.Top;
            this.B_Reboot.Location = new System.Drawing.Point(0, 222);
            this.B_Reboot.Name = "B_Reboot";
            this.B_Reboot.Size = new System.Drawing.Size(584, 30);
            this.B_Reboot.TabIndex = 23;
            this.B_Reboot.Text = "REBOOT DEVICE";
            this.B_Reboot.UseVisualStyleBackColor = true;
            this.B_Reboot.Visible = false;
            this.B_Reboot.Click += new System.EventHandler(this.B_Reboot_Click);
            // 
            // B_ChooseAndUpdate
            // 
            this.B_ChooseAndUpdate.AccessibleName = "FIRMWARE UPDATE|UPLOAD FIRMWARE";
            this.B_ChooseAndUpdate.BackgroundImage = global::ObdeVik.Properties.Resources._234;
            this.B_ChooseAndUpdate.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Stretch;
            this.B_ChooseAndUpdate.Dock = System.Windows.Forms.DockStyle.Top;
            this.B_ChooseAndUpdate.Location = new System.Drawing.Point(0, 192);
            this.B_ChooseAndUpdate.Name = "B_ChooseAndUpdate";
            this.B_ChooseAndUpdate.Size = new System.Drawing.Size(584, 30);
            this.B_ChooseAndUpdate.TabIndex = 24;
            this.B_ChooseAndUpdate.Text = "UPLOAD FIRMWARE";
            this.B_ChooseAndUpdate.UseVisualStyleBackColor = true;
            this.B_ChooseAndUpdate.Click += new System.EventHandler(this.B_ChooseAndUpdate_Click);
            // 
            // GB_Device
            // 
            this.GB_Device.BackColor = System.Drawing.Color.Transparent;
            this.GB_Device.Controls.Add(this.P_Feedback);
            this.GB_Device.Controls.Add(this.panel4);
            this.GB_Device.Controls.Add(this.panel5);
            this.GB_Device.Controls.Add(this.panel3);
            this.GB_Device.Controls.Add(this.panel2);
            this.GB_Device.Controls.Add(this.panel1);
            this.GB_Device.Dock = System.Windows.Forms.DockStyle.Top;
            this.GB_Device.Font = new System.Drawing.Font("MS Reference Sans Serif", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.GB_Device.Location = new System.Drawing.Point(0, 40);
            this.GB_Device.Name = "GB_Device";
            this.GB_Device.Size = new System.Drawing.Size(584, 152);
            this.GB_Device.TabIndex = 1;
            this.GB_Device.TabStop = false;
            // 
            // P_Feedback
            // 
            this.P_Feedback.BackColor = System.Drawing.Color.White;
            this.P_Feedback.Controls.Add(this.panel10);
            this.P_Feedback.Controls.Add(this.PBar);
            this.P_Feedback.Location = new System.Drawing.Point(113, 19);
            this.P_Feedback.Name = "P_Feedback";
            this.P_Feedback.Size = new System.Drawing.Size(351, 98);
            this.P_Feedback.TabIndex = 10;
            this.P_Feedback.Visible = false;
            // 
            // panel10
            // 
            this.panel10.Controls.Add(this.panel7);
            this.panel10.Controls.Add(this.panel6);
            this.panel10.Location = new System.Drawing.Point(9, 12);
            this.panel10.Name = "panel10";
            this.panel10.Size = new System.Drawing.Size(330, 52);
            this.panel10.TabIndex = 9;
            // 
            // panel7
            // 
            this.panel7.Controls.Add(this.L_FileName);
            this.panel7.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel7.Location = new System.Drawing.Point(0, 26);
            this.panel7.Name = "panel7";
            this.panel7.Size = new System.Drawing.Size(330, 26);
            this.panel7.TabIndex = 10;
            // 
            // L_FileName
            // 
            this.L_FileName.AutoSize = true;
            this.L_FileName.BackColor = System.Drawing.Color.Transparent;
            this.L_FileName.Dock = System.Windows.Forms.DockStyle.Left;
            this.L_FileName.ForeColor = System.Drawing.Color.Black;
            this.L_FileName.Location = new System.Drawing.Point(0, 0);
            this.L_FileName.Name = "L_FileName";
            this.L_FileName.Size = new System.Drawing.Size(23, 16);
            this.L_FileName.TabIndex = 7;
            this.L_FileName.Text = "...";
            this.L_FileName.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // panel6
            // 
            this.panel6.Controls.Add(this.L_Feedback);
            this.panel6.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(330, 26);
            this.panel6.TabIndex = 9;
            // 
            // L_Feedback
            // 
            this.L_Feedback.AccessibleName = "Firmware Upload läuft...|uploading firmware...";
            this.L_Feedback.AutoSize = true;
            this.L_Feedback.BackColor = System.Drawing.Color.Transparent;
            this.L_Feedback.Dock = System.Windows.Forms.DockStyle.Left;
            this.L_Feedback.ForeColor = System.Drawing.Color.Black;
            this.L_Feedback.Location = new System.Drawing.Point(0, 0);
            this.L_Feedback.Name = "L_Feedback";
            this.L_Feedback.Size = new System.Drawing.Size(146, 16);
            this.L_Feedback.TabIndex = 7;
            this.L_Feedback.Text = "uploading firmware...";
            this.L_Feedback.TextAlign = System.Drawing.ContentAlignment.BottomLeft;
            // 
            // PBar
            // 
            this.PBar.Location = new System.Drawing.Point(9, 66);
            this.PBar.Name = "PBar";
            this.PBar.Size = new System.Drawing.Size(330, 23);
            this.PBar.TabIndex = 0;
            // 
            // panel4
            // 
            this.panel4.Controls.Add(this.TB_BootloaderVer);
            this.panel4.Controls.Add(this.label5);
            this.panel4.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel4.Location = new System.Drawing.Point(3, 119);
            this.panel4.Name = "panel4";
            this.panel4.Size = new System.Drawing.Size(578, 40);
            this.panel4.TabIndex = 3;
            // 
            // TB_BootloaderVer
            // 
            this.TB_BootloaderVer.BackColor = System.Drawing.SystemColors.ControlDark;
            this.TB_BootloaderVer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_BootloaderVer.Dock = System.Windows.Forms.DockStyle.Left;
            this.TB_BootloaderVer.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TB_BootloaderVer.Location = new System.Drawing.Point(120, 0);
            this.TB_BootloaderVer.Name = "TB_BootloaderVer";
            this.TB_BootloaderVer.ReadOnly = true;
            this.TB_BootloaderVer.Size = new System.Drawing.Size(330, 25);
            this.TB_BootloaderVer.TabIndex = 2;
            this.TB_BootloaderVer.Visible = false;
            // 
            // label5
            // 
            this.label5.Dock = System.Windows.Forms.DockStyle.Left;
            this.label5.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label5.Location = new System.Drawing.Point(0, 0);
            this.label5.Name = "label5";
            this.label5.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label5.Size = new System.Drawing.Size(120, 40);
            this.label5.TabIndex = 1;
            this.label5.Text = "BOOTLOADER VER.:";
            this.label5.Visible = false;
            // 
            // panel5
            // 
            this.panel5.Controls.Add(this.TB_FirmwareVer);
            this.panel5.Controls.Add(this.LFirmwareVer);
            this.panel5.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel5.Location = new System.Drawing.Point(3, 94);
            this.panel5.Name = "panel5";
            this.panel5.Size = new System.Drawing.Size(578, 25);
            this.panel5.TabIndex = 25;
            // 
            // TB_FirmwareVer
            // 
            this.TB_FirmwareVer.BackColor = System.Drawing.SystemColors.ControlDark;
            this.TB_FirmwareVer.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_FirmwareVer.Dock = System.Windows.Forms.DockStyle.Left;
            this.TB_FirmwareVer.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TB_FirmwareVer.Location = new System.Drawing.Point(120, 0);
            this.TB_FirmwareVer.Name = "TB_FirmwareVer";
            this.TB_FirmwareVer.ReadOnly = true;
            this.TB_FirmwareVer.Size = new System.Drawing.Size(330, 25);
            this.TB_FirmwareVer.TabIndex = 2;
            // 
            // LFirmwareVer
            // 
            this.LFirmwareVer.Dock = System.Windows.Forms.DockStyle.Left;
            this.LFirmwareVer.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LFirmwareVer.Location = new System.Drawing.Point(0, 0);
            this.LFirmwareVer.Name = "LFirmwareVer";
            this.LFirmwareVer.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.LFirmwareVer.Size = new System.Drawing.Size(120, 25);
            this.LFirmwareVer.TabIndex = 1;
            this.LFirmwareVer.Text = "FIRMWARE VER.";
            // 
            // panel3
            // 
            this.panel3.Controls.Add(this.TB_LMNID);
            this.panel3.Controls.Add(this.LServerID);
            this.panel3.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel3.Location = new System.Drawing.Point(3, 69);
            this.panel3.Name = "panel3";
            this.panel3.Size = new System.Drawing.Size(578, 25);
            this.panel3.TabIndex = 2;
            // 
            // TB_LMNID
            // 
            this.TB_LMNID.BackColor = System.Drawing.SystemColors.ControlDark;
            this.TB_LMNID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_LMNID.Dock = System.Windows.Forms.DockStyle.Left;
            this.TB_LMNID.Font = new System.Drawing.Font("Segoe UI Symbol", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TB_LMNID.Location = new System.Drawing.Point(120, 0);
            this.TB_LMNID.Name = "TB_LMNID";
            this.TB_LMNID.ReadOnly = true;
            this.TB_LMNID.Size = new System.Drawing.Size(330, 25);
            this.TB_LMNID.TabIndex = 2;
            // 
            // LServerID
            // 
            this.LServerID.AccessibleName = "SERVER-ID|SERVER-ID";
            this.LServerID.Dock = System.Windows.Forms.DockStyle.Left;
            this.LServerID.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LServerID.Location = new System.Drawing.Point(0, 0);
            this.LServerID.Name = "LServerID";
            this.LServerID.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.LServerID.Size = new System.Drawing.Size(120, 25);
            this.LServerID.TabIndex = 1;
            this.LServerID.Text = "SERVER-ID";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.TB_DeviceID);
            this.panel2.Controls.Add(this.LSerialnumber);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel2.Location = new System.Drawing.Point(3, 44);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(578, 25);
            this.panel2.TabIndex = 1;
            // 
            // TB_DeviceID
            // 
            this.TB_DeviceID.BackColor = System.Drawing.SystemColors.ControlDark;
            this.TB_DeviceID.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_DeviceID.Dock = System.Windows.Forms.DockStyle.Left;
            this.TB_DeviceID.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TB_DeviceID.Location = new System.Drawing.Point(120, 0);
            this.TB_DeviceID.Name = "TB_DeviceID";
            this.TB_DeviceID.ReadOnly = true;
            this.TB_DeviceID.Size = new System.Drawing.Size(330, 25);
            this.TB_DeviceID.TabIndex = 2;
            // 
            // LSerialnumber
            // 
            this.LSerialnumber.AccessibleName = "SERIENNUMMER|SERIALNUMBER";
            this.LSerialnumber.Dock = System.Windows.Forms.DockStyle.Left;
            this.LSerialnumber.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.LSerialnumber.Location = new System.Drawing.Point(0, 0);
            this.LSerialnumber.Name = "LSerialnumber";
            this.LSerialnumber.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.LSerialnumber.Size = new System.Drawing.Size(120, 25);
            this.LSerialnumber.TabIndex = 1;
            this.LSerialnumber.Text = "SERIALNUMBER";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.TB_HDLCDeviceADR);
            this.panel1.Controls.Add(this.label2);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Top;
            this.panel1.Location = new System.Drawing.Point(3, 19);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(578, 25);
            this.panel1.TabIndex = 0;
            // 
            // TB_HDLCDeviceADR
            // 
            this.TB_HDLCDeviceADR.BackColor = System.Drawing.SystemColors.ControlDark;
            this.TB_HDLCDeviceADR.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.TB_HDLCDeviceADR.Dock = System.Windows.Forms.DockStyle.Left;
            this.TB_HDLCDeviceADR.Font = new System.Drawing.Font("Segoe UI", 9.75F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.TB_HDLCDeviceADR.Location = new System.Drawing.Point(120, 0);
            this.TB_HDLCDeviceADR.Name = "TB_HDLCDeviceADR";
            this.TB_HDLCDeviceADR.ReadOnly = true;
            this.TB_HDLCDeviceADR.Size = new System.Drawing.Size(330, 25);
            this.TB_HDLCDeviceADR.TabIndex = 2;
            // 
            // label2
            // 
            this.label2.AccessibleName = "HDLC ADRESSE|HDLC ADDRESS";
            this.label2.Dock = System.Windows.Forms.DockStyle.Left;
            this.label2.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label2.Location = new System.Drawing.Point(0, 0);
            this.label2.Name = "label2";
            this.label2.Padding = new System.Windows.Forms.Padding(0, 4, 0, 0);
            this.label2.Size = new System.Drawing.Size(120, 25);
            this.label2.TabIndex = 1;
            this.label2.Text = "HDLC ADDRESS";
            // 
            // GB_Connect
            // 
            this.GB_Connect.BackColor = System.Drawing.Color.Transparent;
            this.GB_Connect.Controls.Add(this.B_GetLogStatus);
            this.GB_Connect.Controls.Add(this.B_ConnectRead);
            this.GB_Connect.Controls.Add(this.CB_COMPort);
            this.GB_Connect.Controls.Add(this.label1);
            this.GB_Connect.Dock = System.Windows.Forms.DockStyle.Top;
            this.GB_Connect.Location = new System.Drawing.Point(0, 0);
            this.GB_Connect.Name = "GB_Connect";
            this.GB_Connect.Padding = new System.Windows.Forms.Padding(3, 0, 3, 5);
            this.GB_Connect.Size = new System.Drawing.Size(584, 40);
            this.GB_Connect.TabIndex = 0;
            this.GB_Connect.TabStop = false;
            // 
            // B_GetLogStatus
            // 
            this.B_GetLogStatus.AccessibleName = "LESE LOG|READ LOG";
            this.B_GetLogStatus.BackColor = System.Drawing.SystemColors.Control;
            this.B_GetLogStatus.BackgroundImage = global::ObdeVik.Properties.Resources._234;
            this.B_GetLogStatus.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.B_GetLogStatus.Dock = System.Windows.Forms.DockStyle.Left;
            this.B_GetLogStatus.Enabled = false;
            this.B_GetLogStatus.Location = new System.Drawing.Point(269, 13);
            this.B_GetLogStatus.Name = "B_GetLogStatus";
            this.B_GetLogStatus.Size = new System.Drawing.Size(133, 22);
            this.B_GetLogStatus.TabIndex = 7;
            this.B_GetLogStatus.Text = "READ LOG";
            this.B_GetLogStatus.UseVisualStyleBackColor = true;
            this.B_GetLogStatus.Visible = false;
            this.B_GetLogStatus.Click += new System.EventHandler(this.B_GetLogStatus_Click);
            // 
            // B_ConnectRead
            // 
            this.B_ConnectRead.AccessibleName = "LESE ZÄHLER|READ DEVICE";
            this.B_ConnectRead.BackColor = System.Drawing.SystemColors.Control;
            this.B_ConnectRead.BackgroundImage = global::ObdeVik.Properties.Resources._234;
            this.B_ConnectRead.BackgroundImageLayout = System.Windows.Forms.ImageLayout.None;
            this.B_ConnectRead.Dock = System.Windows.Forms.DockStyle.Left;
            this.B_ConnectRead.Enabled = false;
            this.B_ConnectRead.Location = new System.Drawing.Point(109, 13);
            this.B_ConnectRead.Name = "B_ConnectRead";
            this.B_ConnectRead.Size = new System.Drawing.Size(160, 22);
            this.B_ConnectRead.TabIndex = 5;
            this.B_ConnectRead.Text = "READ DEVICE";
            this.B_ConnectRead.UseVisualStyleBackColor = true;
            this.B_ConnectRead.Click += new System.EventHandler(this.B_Connect_Click);
            // 
            // CB_COMPort
            // 
            this.CB_COMPort.AutoCompleteSource = System.Windows.Forms.AutoCompleteSource.ListItems;
            this.CB_COMPort.Dock = System.Windows.Forms.DockStyle.Left;
            this.CB_COMPort.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.CB_COMPort.FormattingEnabled = true;
            this.CB_COMPort.Location = new System.Drawing.Point(43, 13);
            this.CB_COMPort.Name = "CB_COMPort";
            this.CB_COMPort.Size = new System.Drawing.Size(66, 21);
            this.CB_COMPort.TabIndex = 6;
            this.CB_COMPort.SelectedIndexChanged += new System.EventHandler(this.CB_COMPort_SelectedIndexChanged);
            // 
            // label1
            // 
            this.label1.Dock = System.Windows.Forms.DockStyle.Left;
            this.label1.Font = new System.Drawing.Font("Segoe UI", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.label1.Location = new System.Drawing.Point(3, 13);
            this.label1.Name = "label1";
            this.label1.Padding = new System.Windows.Forms.Padding(0, 0, 0, 2);
            this.label1.Size = new System.Drawing.Size(40, 22);
            this.label1.TabIndex = 1;
            this.label1.Text = "PORT:";
            this.label1.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // pictureBox1
            // 
            this.pictureBox1.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.pictureBox1.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(250)))), ((int)(((byte)(250)))), ((int)(((byte)(250)))));
            this.pictureBox1.Image = global::ObdeVik.Properties.Resources.Telvolorlogo;
            this.pictureBox1.Location = new System.Drawing.Point(449, 0);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new System.Drawing.Size(135, 24);
            this.pictureBox1.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.pictureBox1.TabIndex = 30;
            this.pictureBox1.TabStop = false;
            // 
            // B_Info
            // 
            this.B_Info.AccessibleDescription = "Expertenmodus Ein/Aus. Zeigt zusätzliche Informationen ein|Show additional infos. T" +
    "oggle expert-mode.";
            this.B_Info.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.B_Info.BackColor = System.Drawing.SystemColors.Control;
            this.B_Info.BackgroundImage = global::ObdeVik.Properties.Resources._234;
            this.B_Info.FlatAppearance.BorderColor = System.Drawing.Color.DimGray;
            this.B_Info.Font = new System.Drawing.Font("Webdings", 11F);
            this.B_Info.ForeColor = System.Drawing.Color.Black;
            this.B_Info.Location = new System.Drawing.Point(425, 2);
            this.B_Info.Name = "B_Info";
            this.B_Info.Padding = new System.Windows.Forms.Padding(0, 0, 1, 0);
            this.B_Info.Size = new System.Drawing.Size(21, 21);
            this.B_Info.TabIndex = 31;
            this.B_Info.Text = "i";
            this.toolTip.SetToolTip(this.B_Info, "Show additional infos. Toggle expert-mode.");
            this.B_Info.UseCompatibleTextRendering = true;
            this.B_Info.UseVisualStyleBackColor = false;
            this.B_Info.Click += new System.EventHandler(this.B_Info_Click);
            // 
            // FMain
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(584, 446);
            this.Controls.Add(this.B_Info);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.P_Body);
            this.Controls.Add(this.Menus);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MinimumSize = new System.Drawing.Size(600, 285);
            this.Name = "FMain";
            this.StartPosition = System.Windows.Forms.FormStartPosition.Manual;
            this.Text = "Smarty BZ Update Tool";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.FMain_FormClosing);
            this.Menus.ResumeLayout(false);
            this.Menus.PerformLayout();
            this.P_Body.ResumeLayout(false);
            this.P_Parser.ResumeLayout(false);
            this.SC_Parser.Panel1.ResumeLayout(false);
            this.SC_Parser.Panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.SC_Parser)).EndInit();
            this.SC_Parser.ResumeLayout(false);
            this.GB_LogSerial.ResumeLayout(false);
            this.GB_HDLCParser.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.DGV_HDLC_RECV)).EndInit();
            this.GB_Device.ResumeLayout(false);
            this.P_Feedback.ResumeLayout(false);
            this.panel10.ResumeLayout(false);
            this.panel7.ResumeLayout(false);
            this.panel7.PerformLayout();
            this.panel6.ResumeLayout(false);
            this.panel6.PerformLayout();
            this.panel4.ResumeLayout(false);
            this.panel4.PerformLayout();
            this.panel5.ResumeLayout(false);
            this.panel5.PerformLayout();
            this.panel3.ResumeLayout(false);
            this.panel3.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.GB_Connect.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

		}
	}
}
