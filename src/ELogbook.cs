/*
 * Decodes a meter's logbook readout into German or English text and checks its two signatures.
 * ParseLogBookStatus comes first: it clears all shared properties, reads the status block and
 * verifies it against Analyser.bChallenge. ParseLogBookEntries may then run once per block of
 * entries, and it keeps counting and collecting raw entries across calls. VerifyEntriesSignature
 * checks everything collected against the stored entry signature and public key.
 * ExtractBarcodeInfo compares a scanned key with that same stored key.
 */
using System;
using static ObdeVik.Main;

namespace ObdeVik
{
	public static class ELogbook
	{
		public static ushort iTotalEntries { get; private set; }
		/// <summary>
		/// Running number of entries decoded since the last status parse; zero also tells
		/// ParseLogBookEntries to print the section heading.
		/// </summary>
		public static ushort iCurrentEntry { get; private set; }
		#region ui

		/// <summary>
		/// Grows by 35 bytes per decoded entry and is reset only by ParseLogBookStatus, so entry
		/// blocks from several reads are verified as one.
		/// </summary>
		public static byte[] bAllEntries { get; private set; } /// wird nur verwendet um die signatur der einträge zu prüfen
		public static byte[] bLogSignature { get; private set; }
		public static byte[] bPublicKey { get; private set; }
		public static byte[] bStatusSignature { get; private set; }

		public static string ParseLogBookStatus(byte[] bData)
		{
			// State is reset before any check, so a null or short block leaves empty arrays and
			// zero counts for later calls.
			iCurrentEntry = 0;
			iTotalEntries = 0;
			bAllEntries = new byte[0];
			bLogSignature = new byte[0];
			bPublicKey = new byte[0];
			bStatusSignature = new byte[0];

			if(bData == null)
				return IsDE ? "keine Daten für Logbuch-Status" : "no data for logbook status";

			// The sum is 198 bytes, and the last field read below ends exactly there.
			if(bData.Length < 2 + 3 + 64 + 1 + 64 + 64) /// verwendete Stelle + 3 + 64 + 1 + 64 + 64
				return IsDE ? "Fehler - unerwartete Inhalts-Länge" : "Error - unexpected content length";

			var header_length = BitConverter.ToUInt16(bData.SubBytes(0, 2).ReverseBytes(),0);
			// The count at bytes 3..4 is read in machine byte order, unlike the reversed lengths;
			// byte 2 is not read.
			iTotalEntries = BitConverter.ToUInt16(bData.SubBytes(3, 2),0);

			// Layout: 5..68 entry signature, 69 full flag, 70..133 public key, 134..197 status
			// signature.
			bLogSignature = bData.SubBytes(5, 64);

			var bIsFull = bData[69];
			bPublicKey = bData.SubBytes(70, 64);
			bStatusSignature = bData.SubBytes(134, 64);

			var tLOGBOOKSTATUS = IsDE ? "LOGBUCH STATUS" : "LOGBOOK STATUS";
			var tNUMLOGENTRIES = IsDE ? "\nAnzahl Logbucheinträge: " : "\nNumber of log entries: ";
			var tIS_FULL = IsDE ? "\nLogbuch voll: " : "\nLogbook full: ";
			var tYES = IsDE ? "JA" : "YES";
			var tNO = IsDE ? "NEIN" : "NO";
			var tSIGNATURE_LOGENTRIES = IsDE ? "\n\nSignatur-Bytes für Logbucheinträge: " : "\n\nSignature bytes for log entries: ";
            var tSIGNATURE_LOGSTATUS = IsDE ? "\n\nSignatur-Bytes für Logbuchstatus: " : "\n\nSignature bytes for log status: ";

            var tPUBLIC_KEY = "\nPUBLIC-KEY: ";
			var tPcName = "PC-Name: " + Environment.MachineName;
			tPcName += (IsDE ? "\nBenutzer: " : "\nUser: ") + Environment.UserName;
			tPcName += (IsDE ? "\nAuslesezeit: " : "\nReadout time: ") + DateTime.Now.AsIsoDate();

			tPcName += "\n";
			tPcName += "\n" + ui.LSerialnumber.Text + ": " + ui.TB_DeviceID.Text;
			tPcName += "\n" + ui.LServerID.Text + ": " + ui.TB_LMNID.Text;
			tPcName += tPUBLIC_KEY + bPublicKey.AsHex(true);
			tPcName += "\n" + ui.LFirmwareVer.Text + ": " + ui.TB_FirmwareVer.Text;

			tPcName += "\n\n---" + tLOGBOOKSTATUS + "-------------------------------------------------------";

			tPcName += tNUMLOGENTRIES + iTotalEntries.ToString();
			// 0x00 and 0x01 map to NO and YES; any other value is printed as hex.
			tPcName += tIS_FULL + ( bIsFull == 0x00 ? tNO : bIsFull == 0x01 ? tYES : bIsFull.AsHex() );
			// Kept in a field instead of this text; VerifyEntriesSignature prints it later.
			entrysignatureline = tSIGNATURE_LOGENTRIES + bLogSignature.AsHex(true);
            tPcName += tSIGNATURE_LOGSTATUS + bStatusSignature.AsHex(true);

            // Signed data is the challenge plus the 131 bytes 3..133 (count, entry signature, full
            // flag, key); the status signature is excluded.
            var data = Analyser.bChallenge.AppendBytes(bData.SubBytes(3, 2 + 64 + 1 + 64));
			var signatureOK = Crypto.VerifyDataSignature(data, bStatusSignature, bPublicKey, out string errorMsg);

            if(!errorMsg.IsNullOrEmpty())
			{
				tPcName += IsDE ? "Fehler bei Signaturprüfung ===>" : "Error occured on signature verification ===>";
				tPcName += "\nsig-bytes=" + data.AsHex(true);
				tPcName += errorMsg;
				tPcName += "\n<===";
			}

            var tVERIFYSIGNSTATUS = IsDE ? "\nPrüfung Statussignatur: " : "\nVerify status signature: ";
            tPcName += tVERIFYSIGNSTATUS + (signatureOK ? "OK" : "NOK");
            tPcName += "\n\n";

            return tPcName;
		}

		private static string entrysignatureline = "";

		public static string ParseLogBookEntries(byte[] bData)
		{
			if(bData == null)
				return IsDE ? "keine Daten für Logbucheinträge" : "no data for logbook entries";

			// 38 bytes is the 3-byte header plus one 35-byte entry.
			if(bData.Length < 38)
				return IsDE ? "Fehler - keine gültigen Einträge in Logbucheinträgen" : "Error - no valid entries in logbook entries";

			// Reversed before conversion, so on a little-endian machine the length is big-endian;
			// it includes the 3-byte header and may not exceed the array.
			var data_length = BitConverter.ToUInt16(bData.SubBytes(0, 2).ReverseBytes(), 0);
			if(data_length > bData.Length)
				return IsDE ? "Fehler - ungültige Länge der Logbucheinträge" : "Error - invalid length for log entries";

			var tData = "";

			data_length -= 3;
			// Example: length 73 gives 70 / 35 = 2 entries at offsets 3 and 38; a leftover shorter
			// than 35 bytes is ignored.
			var num_Entries = data_length / 35;
			var his = 0;
			var i = 3;

			var tLOGBOOKENTRIES = IsDE ? "LOGBUCH EINTRÄGE" : "LOGBOOK ENTRIES";
			if(iCurrentEntry == 0)
				tData += "\n---" + tLOGBOOKENTRIES + "-------------------------------------------------------";

			// The body runs before the count is checked, so at least one entry is read even when
			// num_Entries is 0.
			do
			{
				var entry_data = bData.SubBytes(i, 35);
				bAllEntries = bAllEntries.AppendBytes(entry_data); /// wird nur verwendet um die signatur der einträge zu prüfen
				i += 35;

				his++;              /// number of entries
				iCurrentEntry++;    /// gesamt-zählweise der eingetragenen Werte

				// Entry layout: 0..3 seconds index, 4 event type, 5..12 and 13..20 the registers,
				// 21..30 version text, 31 onward CRC.
				var DataType_00 = new byte[4] { entry_data[0], entry_data[1], entry_data[2], entry_data[3] };
				var DataType_01 = entry_data[4];
				var DataType_02 = new byte[8] { entry_data[5], entry_data[6], entry_data[7], entry_data[8], entry_data[9], entry_data[10], entry_data[11], entry_data[12] };
				var DataType_03 = new byte[8] { entry_data[13], entry_data[14], entry_data[15], entry_data[16], entry_data[17], entry_data[18], entry_data[19], entry_data[20] };
				var DataType_04 = new byte[10] { entry_data[21], entry_data[22], entry_data[23], entry_data[24], entry_data[25], entry_data[26], entry_data[27], entry_data[28], entry_data[29], entry_data[30] };
				var DataType_05 = entry_data.SubBytes(31, 0);

				var CRC = BitConverter.ToInt32(DataType_05, 0);
				// Registers are raw 64-bit counts divided by 1000 before being shown with the unit
				// "Wh", in double precision so that large counts keep all their digits.
				var energie_1 = BitConverter.ToUInt64(DataType_02, 0) / (double)1000;
				var energie_2 = BitConverter.ToUInt64(DataType_03, 0) / (double)1000;
				var data = DataType_04.AsString1252().RemoveEscapes();
				data = data.IsNullOrEmpty() ? "n.A." : data;

				tData += "\n" + iCurrentEntry.ToString();

				var tSECINDEX = IsDE ? "  Sekundenindex " : "  Seconds index ";
				var tEVENT = IsDE ? "  Event-Typ " : " Event type ";

				tData += tSECINDEX + BitConverter.ToUInt32(DataType_00, 0).ToString() + " s";
				tData += tEVENT + DataType_01.ToString();

				var tREG_1 = IsDE ? "  Register_1.8.0 " : "  Register_1.8.0 ";
				var tREG_2 = IsDE ? "  Register_2.8.0 " : "  Register_2.8.0 ";

				tData += tREG_1 + energie_1.ToString() + " Wh";
				tData += tREG_2 + energie_2.ToString() + " Wh";
				tData += "  Version " + data;
				tData += "  CRC 0x" + CRC.ToString("x4");
			}
			while(his < num_Entries);

			return tData;
		}

		public static string VerifyEntriesSignature()
		{
			var tData = "";

			// Entries are checked in the order they were appended since the last status parse.
			var signatureOK = Crypto.VerifyDataSignature(bAllEntries, bLogSignature, bPublicKey, out string errorMsg);

			if(!errorMsg.IsNullOrEmpty())
			{
				tData += IsDE ? "Fehler bei Signaturprüfung ===>" : "Error occured on signature verification ===>";
				tData += "\nsig-bytes=" + bAllEntries.AsHex(true);
				tData += errorMsg;
				tData += "\n<===";
			}

			var tVERIFYSIGNENTRSTATUS = IsDE ? "\nPrüfung Eintragssignatur: " : "\nVerify log entries signature: ";
			// Empty until a status block passes the length check; an early return keeps the
			// previous line.
			tData += entrysignatureline;
			tData += tVERIFYSIGNENTRSTATUS + ( signatureOK ? "OK" : "NOK");
			return tData;
		}
		#endregion

		/// <summary>
		/// Text in braces is read as a barcode: 14 characters follow AA (serial), 20 follow
		/// serial+AB (LMN), 128 follow LMN+AC (key). Prepending the previous value ties each marker
		/// to its field. Any other text is taken as the key itself.
		/// </summary>
		public static string ExtractBarcodeInfo(string val, out bool isValidPubKey) /// returns PubKeyFormatted, isValid
		{
			var tPubKey = "";
			isValidPubKey = false;
			try
			{
				string s_pubkey = "";
				if(val.StartsWith("{") && val.EndsWith("}"))
				{
                    /// Serialnumber
                    var s_serial = val.SubstringFrom("AA", true).Substring(0, 14);

					/// LMN
                    var s_lmn = val.SubstringFrom(s_serial + "AB", true).Substring(0, 20);

                    /// Pubkey
                    s_pubkey = val.SubstringFrom(s_lmn + "AC", true).Substring(0,128);

					tPubKey = ui.LSerialnumber.Text + ": " + s_serial;
					tPubKey += "\n" + ui.LServerID.Text + ": " + s_lmn;
                    tPubKey += "\n";
				}
				else
					s_pubkey = val;

				// Exact, case-sensitive match with the hex form of the key from the last status
				// parse.
				isValidPubKey = s_pubkey == bPublicKey.AsHex(true);

				tPubKey += "PUBLIC-KEY: " + s_pubkey;
				tPubKey += "\n\nPUBLIC-KEY" + (IsDE ? " (mit Trennzeichen): " : " (with separators): ");
				tPubKey += FormatPublicKey(s_pubkey);
				tPubKey += "\n";
			}
			catch
			{
			}

			// An exception, such as a too-short barcode or a key not divisible into 4-character
			// blocks, returns the text built so far with isValidPubKey as last set.
			return tPubKey;
		}

		/// <summary>
		/// Splits the key into space-separated 4-character blocks, starting a line every 8 blocks,
		/// or 7 when it contains .P; B and D become lowercase. Example: 128 characters give 32
		/// blocks on 4 lines. Empty text or a length not divisible by 4 makes Substring throw.
		/// </summary>
		static string FormatPublicKey(string _pubkey )
		{   
			string tmp;
			var pubkey = _pubkey;
			bool bmeter = pubkey.Contains(".P");

			string pubkey_print = "";
			int blocksPerLine = bmeter ? 7 : 8;
			int cnt = 0;
			do
			{
				if(cnt == 0)
					pubkey_print += "\n";

				tmp = pubkey.Substring(0, 4);
				pubkey = pubkey.Substring(4);
				pubkey_print += tmp.Replace("B", "b").Replace("D", "d");
				pubkey_print += " ";

				cnt = (cnt + 1) % blocksPerLine;
			}
			while(!pubkey.IsNullOrEmpty());

			return pubkey_print;
		}
	}
}
