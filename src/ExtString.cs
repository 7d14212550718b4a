/*
 * Extension and helper methods that turn strings into other values and back: hex and Base64 to
 * bytes, ISO text to dates and numbers, code page 1252 bytes, PEM blocks, key=value dictionaries,
 * GZip data, colors and fonts, with lenient number parsing that yields 0 or false on bad input.
 * The substring helpers build on each other, because the counted overloads, SubstringSeparate and
 * InsertInto all go through SubstringFrom and SubstringTo, so any change to what those return when
 * the marker is absent reaches every caller. Hex parsing reports bad input in a message box.
 * ShowDialog and Show build a window through CreateForm, which wires shared key handlers that
 * close it. AsString for Color and Font writes the '|'-separated form that AsColor and ToFont read
 * back.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text;
using System.Windows.Forms;

namespace ObdeVik
{
	public static class ExtString
	{
		public static bool IsParameterString (this string value)
		{
			// True only when the text is non-empty and contains both the character with code 2 and
			// the character with code 3, anywhere and in any order.
			return !value.IsNullOrEmpty () && value.IndexOf ((char) 2) >= 0 &&
			       value.IndexOf ((char) 3) >= 0;
		}

		// ToString entspricht dem .Net Wert.
		public static string Enumname (object currentEnum)
		{
			// For a value that has no member name of its own, such as a combination of flags,
			// Enum.GetName returns null.
			return Enum.GetName (currentEnum.GetType (), currentEnum);
		}

		//#############################################################################################

		public static int HexStringToInt32 (this string hexString)
		{
			if (string.IsNullOrEmpty (hexString))
				return 0;

			var value = 0;
			try {
				// Base 16 accepts an optional 0x prefix and up to eight digits, read as a signed
				// value, so 'FFFFFFFF' gives -1; a format or overflow error shows the exception
				// text in a message box and leaves 0.
				value = Convert.ToInt32 (hexString, 16);
			} catch (Exception ex) {
				MessageBox.Show (ex.ToString ());
			}

			return value;
		}

		public static byte HexStringToByte (this string hexString)
		{
			// Unlike HexStringToInt32 there is no guard here, so invalid or out-of-range text such
			// as '1FF' throws from Convert.ToByte.
			return Convert.ToByte (hexString, 16);
		}

		public static byte[] HexStringToBytes (this string hexString, string splitter = "")
		{
			if (hexString == null)
				return null;

			// The splitter is removed before pairing, so 'AB-CD' with '-' becomes 'ABCD'.
			var tt = string.IsNullOrEmpty (splitter) ? hexString : hexString.Replace (splitter, "");
			if (string.IsNullOrEmpty (tt))
				return new byte[0];

			// Two characters make one byte, and an odd trailing character is dropped, so 'ABC'
			// gives the single byte 0xAB.
			var ret = new byte[tt.Length / 2];
			var len = ret.Length;

			var pos = 0;
			for (var i = 0; i < len; i++) {
				pos = i * 2;
				try {
					// A pair that is not hex becomes 0 and a message box names it, then parsing
					// goes on, so the result always has the full length.
					ret[i] = byte.Parse (tt.Substring (pos, 2), NumberStyles.HexNumber);
				} catch {
					ret[i] = 0;
					MessageBox.Show ($"Format Exception: angegebener Wert ist kein HexByte ({tt.Substring (pos, 2)})");
				}
			}

			return ret;
		}

		public static string SubstringFrom (this string text, string from, int occuranceCount)
		{
			var ret = text;
			// Each pass drops everything through the next marker: 'a.b.c' with '.' and count 2
			// gives 'c'.
			for (var i = 0; i < occuranceCount; i++)
				ret = ret.SubstringFrom (from);

			return ret;
		}

		public static string SubstringTo (this string text, string to, int occuranceCount)
		{
			var ret = text;
			var s = "";
			// Each pass appends the piece up to and including the next marker: 'a.b.c' with '.'
			// and count 2 gives 'a.b.'.
			for (var i = 0; i < occuranceCount; i++) {
				s += ret.SubstringTo (to, false);
				ret = ret.SubstringFrom (to);
			}

			return s;
		}

		//#############################################################################################
		//Substring:

		public static string SubstringFrom (this string text, string startFrom, bool withoutIt = true)
		{
			if (text.IsNullOrEmpty ())
				return "";
			if (startFrom.IsNullOrEmpty ())
				return text;

			// A marker that is not found returns the whole text, not an empty string.
			var pos = text.IndexOf (startFrom);
			if (!string.IsNullOrEmpty (startFrom) && pos >= 0) {
				// With withoutIt the text after the first occurrence is returned, so 'key=val'
				// with '=' gives 'val', or '=val' when withoutIt is false.
				if (withoutIt)
					return text.Substring (pos + startFrom.Length);
				return text.Substring (pos);
			}

			return text;
		}

		public static string SubstringBackwardFrom (this string text, string startFrom, bool withoutIt = true)
		{
			if (text.IsNullOrEmpty ())
				return "";
			if (startFrom.IsNullOrEmpty ())
				return text;

			// Anchored on the last occurrence, so 'a/b/c' with '/' gives 'c'.
			var pos = text.LastIndexOf (startFrom);
			if (!string.IsNullOrEmpty (startFrom) && pos >= 0) {
				if (withoutIt)
					return text.Substring (pos + startFrom.Length);
				return text.Substring (pos);
			}

			return text;
		}

		/// <summary>
		/// substring nach vorne bis zum suchbegriff
		/// </summary>
		/// <param name="text"></param>
		/// <param name="endOn"></param>
		/// <returns></returns>
		public static string SubstringTo (this string text, string endOn, bool withoutIt = true)
		{
			if (text.IsNullOrEmpty ())
				return "";
			if (endOn.IsNullOrEmpty ())
				return text;

			var pos = text.IndexOf (endOn);
			if (!string.IsNullOrEmpty (endOn) && pos >= 0) {
				// The part before the first occurrence: 'key=val' with '=' gives 'key', or 'key='
				// when withoutIt is false.
				if (withoutIt)
					return text.Substring (0, pos);
				return text.Substring (0, pos + endOn.Length);
			}

			return text;
		}

		public static string SubstringBackwardTo (this string text, string endOn, bool withoutIt = true)
		{
			if (text.IsNullOrEmpty ())
				return "";
			if (endOn.IsNullOrEmpty ())
				return text;

			// Anchored on the last occurrence, so 'a/b/c' with '/' gives 'a/b'.
			var pos = text.LastIndexOf (endOn);
			if (!string.IsNullOrEmpty (endOn) && pos >= 0) {
				if (withoutIt)
					return text.Substring (0, pos);
				return text.Substring (0, pos + endOn.Length);
			}

			return text;
		}


		/// <summary>
		/// nach Anzahl Zeichen teilen
		/// </summary>
		/// <param name="text"></param>
		/// <param name="length"></param>
		/// <returns></returns>
		public static string SubstringSeparate (ref string text, int length)
		{
			if (text.IsNullOrEmpty ())
				return "";

			// Cuts off the first length characters and removes them from the caller's variable
			// through ref; a length past the end throws from Substring.
			var ret = text.Substring (0, length);
			text = SubstringFrom (text, ret);

			return ret;
		}

		public static string SubstringSeparate (ref string text, int start, int length)
		{
			if (text.IsNullOrEmpty ())
				return "";

			var ret = text.Substring (start, length);
			// The caller's text keeps only what follows the first occurrence of the cut piece, so
			// the characters before start go too: 'abcdef' with start 2 and length 2 returns 'cd'
			// and leaves 'ef'.
			text = SubstringFrom (text, ret);

			return ret;
		}

		public static string InsertInto (this string text, string findFirst, string insertThis)
		{
			// Inserts right after the first occurrence of findFirst: 'a=b' with '=' and 'X' gives
			// 'a=Xb'.
			return text.SubstringTo (findFirst, false) + insertThis + text.SubstringFrom (findFirst);
		}

		/// <summary>
		/// DateTime 2020-02-08T01:30:24.000Z
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static DateTime IsoDateStringToDateTime (this string text)
		{
			if (text == null)
				return DateTime.MinValue;

			// The T and the Z become spaces, so TryParse reads the value as plain time with no UTC
			// conversion, using the current culture's rules.
			var str = text.Replace ('T', ' ')
							.Replace ('Z', ' ');

			// Null or unparseable text gives DateTime.MinValue, which the two callers below treat
			// as failure and turn into 0.
			if (DateTime.TryParse (str, out var dt))
				return dt;

			return DateTime.MinValue;
		}

		public static double IsoDateStringToDouble (this string text)
		{
			var dt = text.IsoDateStringToDateTime ();
			if (dt == DateTime.MinValue)
				return 0;

			// OLE Automation date: whole days with the time of day as the fraction.
			return dt.ToOADate ();
		}

		public static long IsoDateStringToLong (this string text)
		{
			var dt = text.IsoDateStringToDateTime ();
			if (dt == DateTime.MinValue)
				return 0;

			// ToFileTime treats the unspecified kind as local time, converts it to UTC
			// 100-nanosecond ticks, and throws for a date before the file-time epoch.
			return dt.ToFileTime ();
		}

		public static string RemoveTimezone (string isodate)
		{
			if (isodate == null)
				return null;

			var tt = "";

			// A '+' after the first character cuts the text there. A '-' counts only past index
			// 10, so the hyphens at 4 and 7 in 'yyyy-MM-dd' stay while an offset such as '-05:00'
			// is cut off.
			var position = isodate.LastIndexOf ("+");
			var position2 = isodate.LastIndexOf ("-");

			if (position > 0)
				tt = isodate.Substring (0, position);
			else if (position2 > 0 && position2 > 10)
				tt = isodate.Substring (0, position2);
			else
				tt = isodate;

			return tt;
		}

		/// <summary>
		/// wenn isoDate wird in double gewandelt
		/// 2017-10-14T12:52:42.0386593Z
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static double AsDouble (this string text)
		{
			if (text == null)
				return 0;

			var tt = text;
			// A plain negative number such as '-3' passes through RemoveTimezone unchanged,
			// because its '-' is at index 0.
			if (tt.Contains ("+") || tt.Contains ("-"))
				tt = RemoveTimezone (text);

			// A T or a Z marks an ISO date, returned as an OLE Automation date; any other text is
			// parsed as a number in the current culture, giving 0 on failure.
			if (tt.Contains ("T") || tt.Contains ("Z"))
				return tt.IsoDateStringToDouble ();

			double.TryParse (tt, out var test);
			return test;
		}

		public static string RemoveCRLFTAB (this string text)
		{
			var ret = new StringBuilder (text);
			ret.Replace ("\n", "");
			ret.Replace ("\r", "");
			ret.Replace ("\t", "");
			return ret.ToString ();
		}

		public static string RemoveEscapes (this string text)
		{
			var ret = new StringBuilder (text);
			ret.Replace (((char) 0x00).ToString (), "");
			return ret.ToString ();
		}

		public static string ReplaceUmlaute (this string text)
		{
			// Only the lowercase umlauts are replaced; uppercase letters stay as they are.
			var ret = new StringBuilder (text);
			ret.Replace ("ä", "ae");
			ret.Replace ("ö", "oe");
			ret.Replace ("ü", "ue");
			ret.Replace ("ß", "ss");
			return ret.ToString ();
		}

		public static string Reverse (this string text)
		{
			if (text == null)
				return null;

			// Reverses UTF-16 code units one by one.
			var arr = text.ToCharArray ();
			Array.Reverse (arr);

			return new string (arr);
		}

		/// <summary>
		/// Encoding: 20180207 GetEncoding(1252)
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static byte[] AsBytes (this string text, Encoding enc)
		{
			if (text == null)
				return null;

			// A null encoding falls back to Encoding.Default, whose code page depends on the
			// runtime and the system.
			if (enc == null)
				return Encoding.Default.GetBytes (text);

			return enc.GetBytes (text);
		}

		public static byte[] AsBytes1252 (this string text)
		{
			// Code page 1252 uses one byte per character; characters outside it become '?'.
			return text.AsBytes (Encoding.GetEncoding (1252));
		}

		/// <summary>
		/// Encoding: 20180207 GetEncoding(1252)
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string AsBase64 (this string text, Encoding enc)
		{
			var bytes = text.AsBytes (enc);
			// Null text makes AsBytes return null, and Convert.ToBase64String throws on null.
			return Convert.ToBase64String (bytes);
		}

		public static byte[] Base64ToBytes (this string base64)
		{
			var base64Bytes = new byte[0];
			// Null, empty and malformed Base64 all give an empty array.
			if (!string.IsNullOrEmpty (base64))
				try {
					base64Bytes = Convert.FromBase64String (base64);
				} catch {
					// ignore
				}

			return base64Bytes;
		}

		public static string Base64ToHexString (this string base64)
		{
			// BitConverter writes uppercase pairs joined by '-', such as 'AB-CD', which
			// HexStringToBytes reads back with splitter '-'.
			return BitConverter.ToString (base64.Base64ToBytes ());
		}

		/// <summary>
		/// Encoding: 20180207 GetEncoding(1252)
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string Base64ToString (this string base64, Encoding enc)
		{
			if (base64 == null)
				return null;

			if (enc == null)
				return Encoding.Default.GetString (base64.Base64ToBytes ());

			return enc.GetString (base64.Base64ToBytes ());
		}

		public static string Base64ToString1252 (this string base64)
		{
			var enc = Encoding.GetEncoding (1252);
			// Unlike Base64ToString, null input here gives an empty string, because Base64ToBytes
			// returns an empty array.
			return enc.GetString (base64.Base64ToBytes ());
		}

		public static string AsPem (this string base64, string keyword = "CERTIFICATE")
		{
			if (base64 == null)
				return null;

			// Newlines are dropped and the text is wrapped at 64 characters; the newline goes
			// before each block, so the header stands on its own line and the footer starts on a
			// new one.
			var txt = base64.Replace ("\n", "");
			var laenge = txt.Length;
			var b = new StringBuilder ();
			b.Append ("-----BEGIN ");
			b.Append (keyword);
			b.Append ("-----");

			for (var i = 0; i < laenge; i++) {
				if (i % 64 == 0)
					b.Append ("\n");

				b.Append (txt[i]);
			}

			b.Append ("\n-----END ");
			b.Append (keyword);
			b.Append ("-----\n");

			return b.ToString ();
		}

		public static string Base64FromPem (this string pemText)
		{
			if (string.IsNullOrEmpty (pemText))
				return pemText;

			// The search starts at index 1 to skip the header's opening dashes and find its
			// closing ones; adding 5 steps past them. The next dashes open the END line, so the
			// body lies between. Text without these markers gives an empty string.
			var start = pemText.IndexOf ("-----", 1);
			start = start + 5;
			var end = pemText.IndexOf ("-----", start);
			var ret = "";
			if (start > 0 && end > 0 && start < end) {
				ret = pemText.Substring (start, end - start);
			}

			ret = ret.Replace ("\n", "");
			ret = ret.Replace ("\r", "");
			return ret;
		}

		public static string ShowDialog (this string text, string title = "", bool closeOnEnter = false, bool password = false)
		{
			var form = CreateForm (text, title, closeOnEnter, password);
			var tt = "";
			using (form) {
				form.ShowDialog ();
				// Controls[0] is the text box or rich text box CreateForm adds first, so the text
				// is read after the dialog closes and before the form is disposed.
				tt = form.Controls[0].Text;
			}

			return tt;
		}

		public static void Show (this string text, string title = "", bool closeOnEnter = false)
		{
			var form = CreateForm (text, title, closeOnEnter);
			// Modeless: this returns at once, and the form is not disposed here and its text is
			// not read back.
			form.Show ();
		}

		static Form CreateForm (string text, string title, bool closeOnEnter = false, bool password = false)
		{
			var form = new Form ();
			form.StartPosition = FormStartPosition.CenterScreen;
			form.FormBorderStyle = FormBorderStyle.FixedToolWindow;
			// Password mode gives a small masked TextBox with an OK button set as AcceptButton;
			// otherwise a 640 by 640 RichTextBox closes on Enter only when closeOnEnter is set.
			if (password)
				form.Size = new Size (200, 80);
			else
				form.Size = new Size (640, 640);

			form.Text = title;
			form.KeyPreview = true;
			// KeyPreview lets the form see Escape before the focused control, so Escape closes
			// every form built here.
			form.KeyDown += FormESC_KeyDown;

			if (password) {
				var tt = new TextBox ();
				tt.Dock = DockStyle.Fill;
				tt.UseSystemPasswordChar = true;
				tt.KeyDown += RTB_KeyDown;

				form.Controls.Add (tt);
				tt.Text = text;

				var btn = new Button ();
				btn.Text = "OK";
				btn.Dock = DockStyle.Bottom;
				btn.DialogResult = DialogResult.OK;
				form.Controls.Add (btn);
				form.AcceptButton = btn;
			}
			else {
				var rb = new RichTextBox ();
				rb.Dock = DockStyle.Fill;
				if (closeOnEnter)
					rb.KeyDown += RTB_KeyDown;

				form.Controls.Add (rb);
				rb.Text = text;
			}

			form.TopMost = true;
			form.BringToFront ();
			return form;
		}

		private static void FormESC_KeyDown (object sender, KeyEventArgs e)
		{
			if (e.KeyCode == Keys.Escape)
				((Form) sender).Close ();
		}

		private static void RTB_KeyDown (object sender, KeyEventArgs e)
		{
			// Both handled controls sit directly on the form, so Parent is the Form to close; the
			// password TextBox always gets this handler, so Enter closes it too.
			if (sender == null || ((Control) sender).Parent == null)
				return;

			if (e.KeyCode == Keys.Return || e.KeyCode == Keys.Escape) // esc geht ueber formESC
				((Form) ((Control) sender).Parent).Close ();
		}

		// LD dist2.l
		public static int Similar (this string s, string t)
		{
			// Levenshtein edit distance, the fewest single-character insertions, deletions or
			// substitutions: 'kitten' and 'sitting' give 3. An empty side gives the other side's
			// length.
			if (string.IsNullOrEmpty (s)) {
				if (string.IsNullOrEmpty (t))
					return 0;

				return t.Length;
			}

			if (string.IsNullOrEmpty (t))
				return s.Length;

			var n = s.Length;
			var m = t.Length;
			// d[i, j] is the distance between the first i characters of s and the first j of t;
			// row and column 0 count deleting or inserting everything.
			var d = new int[n + 1, m + 1];

			for (var i = 0; i <= n; d[i, 0] = i++) {
			}

			for (var j = 1; j <= m; d[0, j] = j++) {
			}

			for (var i = 1; i <= n; i++)
			for (var j = 1; j <= m; j++) {
				var cost = t[j - 1] == s[i - 1] ? 0 : 1;
				var vMinus1 = d[i - 1, j] + 1;
				var vMinus = d[i, j - 1] + 1;
				var vMinus12 = d[i - 1, j - 1] + cost;
				// The cheapest of deletion, insertion and substitution, where a match costs
				// nothing; memory grows with n times m.
				d[i, j] = Math.Min (Math.Min (vMinus1, vMinus), vMinus12);
			}

			return d[n, m];
		}

		public static bool IsValidUshort (this string input)
		{
			return ushort.TryParse (input, out _);
		}

		public static bool IsValidInt32 (this string input)
		{
			return int.TryParse (input, out _);
		}

		public static int AsInt32 (this string input)
		{
			// Null, non-numeric or out-of-range text gives 0, which looks the same as a real 0.
			int.TryParse (input, out var test);
			return test;
		}

		public static List<string> ExtractList (this string text, string musterAnfang, string musterEnde)
		{
			var liste = new List<string> ();
			if (text == null)
				return liste;

			var startPosFind = -1;
			var takeNextToken = 0;
			while ((startPosFind = text.IndexOf (musterAnfang, takeNextToken)) != -1) {
				// The item starts one character after the start marker's position: 'a[x]b[y]' with
				// '[' and ']' gives 'x' and 'y', and an unclosed marker ends the scan.
				startPosFind++;
				takeNextToken = text.IndexOf (musterEnde, startPosFind);
				if (takeNextToken == -1)
					break;

				liste.Add (text.Substring (startPosFind, takeNextToken - startPosFind));
				takeNextToken++;
				startPosFind = takeNextToken;
			}

			return liste;
		}

		public static List<string> ExtractList (this string text, string startOfList, string endOfList, char separator, bool addEmpty = true)
		{
			var liste = new List<string> ();
			if (text == null)
				return liste;

			// The empty first entry comes before the items, so 'x(a,b)' with '(' ')' ',' gives '',
			// 'a', 'b'.
			if (addEmpty)
				liste.Add ("");

			var startPosFind = text.IndexOf (startOfList);
			if (startPosFind >= 0) {
				// One character after the start marker is kept, and the end marker is searched
				// after it, so only the first list is read.
				var tt = text.Substring (startPosFind + 1);
				var endPosFind = tt.IndexOf (endOfList);
				if (endPosFind >= 0) {
					tt = tt.Substring (0, endPosFind);
					var tts = tt.Split (separator);
					foreach (var t in tts)
						liste.Add (t);
				}
			}

			return liste;
		}

		/// <summary>
		/// 20180502 new 175:4;{	x=64 y=103 w=1400 h=10;    ...
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static Dictionary<string, string> ToDictionary (this string text)
		{
			var kvp = new Dictionary<string, string> ();
			if (text == null)
				return kvp;

			// erst innere Werte
			var lcurs = text.Split ('{');
			foreach (var lcur in lcurs) {
				var kvValues = lcur.Split (',', ' ');
				AppendToDictionary (kvValues, kvp);
			}

			// dann aeussere
			var kvValues1 = text.Split (',');
			AppendToDictionary (kvValues1, kvp);
			return kvp;
		}

		private static void AppendToDictionary (string[] split, Dictionary<string, string> dic)
		{
			foreach (var s in split) {
				// Pieces without '=' are ignored. Parts at even index are keys, cut to their last
				// word once brackets become spaces; the next part, with brackets blanked and
				// trimmed, is the value, so 'p(k=3)' gives k to 3.
				var vc = s.Split ('=');
				var vi = 0;
				if (vc.Length > 1) {
					foreach (var v in vc) {
						if (vi % 2 == 0) {
							var tt = v.Replace ('(', ' ').Replace (')', ' ')
											.Replace ('}', ' ').Replace ('{', ' ');
							var pos = tt.LastIndexOf (' ');
							if (pos > 0)
								tt = tt.Substring (pos);

							tt = tt.Trim ();
							if (!dic.ContainsKey (tt)) {
								var val = vc.Length > vi + 1 ? vc[vi + 1] : "";
								val = val.Replace ('(', ' ').Replace (')', ' ')
											.Replace ('}', ' ').Replace ('{', ' ');
								dic.Add (tt, val.Trim ());
							}
						}

						vi++;
					}
				}
			}
		}

		public static string DeflateGzip (this string text)
		{
			var ms = new MemoryStream ();
			// The text is encoded as code page 1252, compressed, and the bytes turned back into a
			// string through AsString1252; InflateGzip goes the same way in reverse.
			var gs = new GZipStream (ms, CompressionMode.Compress);
			var buff = text.AsBytes1252 ();
			gs.Write (buff, 0, buff.Length);
			gs.Flush ();
			// Closing the GZipStream writes the last block and the trailer, so ToArray has to come
			// after it.
			gs.Close ();
			var b = ms.ToArray ();
			ms.Close ();
			return b.AsString1252 ();
		}

		public static string InflateGzip (this string text)
		{
			var src = text.AsBytes1252 ();
			var ms = new MemoryStream (src);
			var gs = new GZipStream (ms, CompressionMode.Decompress);

			var b = new byte[] { };
			var outms = new MemoryStream ();
			var buf = new byte[1024];

			while (true) {
				// Reads 1024-byte chunks until Read returns 0 at the end of the stream.
				var len = gs.Read (buf, 0, buf.Length);
				outms.Write (buf, 0, len);
				if (len == 0)
					break;
			}

			outms.Flush ();
			gs.Close ();
			b = outms.ToArray ();
			outms.Close ();

			ms.Close ();

			return b.AsString1252 ();
		}

		/// <summary>
		/// bei null wird null zurueckgegeben
		/// </summary>
		/// <param name="text"></param>
		/// <returns></returns>
		public static string RemoveCharsFromTo (this string text, char minChar, char maxChar, List<char> lToSkip)
		{
			if (text == null)
				return null;

			if (lToSkip == null)
				lToSkip = new List<char> ();

			var len = text.Length;
			var b = new StringBuilder ();

			// A character is kept only when it lies in the inclusive range minChar to maxChar and
			// is not in lToSkip; ' ' to '~' keeps printable ASCII.
			for (var i = 0; i < len; i++)
				if (!lToSkip.Contains (text[i]) && text[i] >= minChar && text[i] <= maxChar) 
					b.Append (text[i]);

			return b.ToString ();
		}

		public static Color AsColor (this string color)
		{
			if (color == null)
				return Color.Black;

			var tt = color.Split ('|');
			if (tt.Length >= 3) {
				var a = tt[0];
				var r = tt[1];
				var g = tt[2];

				// The parts are red, green and blue in that order, as AsString(Color) writes them.
				// Alpha is 255, int.Parse throws on non-numeric parts, and Color.FromArgb throws
				// outside 0 to 255.
				var r1 = int.Parse (a);
				var g1 = int.Parse (r);
				var b1 = int.Parse (g);

				var ret = Color.FromArgb (r1, g1, b1);
				return ret;
			}

			return Color.Black;
		}

		public static string AsString (this Color color)
		{
			// Alpha is not written, so a translucent color comes back opaque.
			var r = color.R.ToString ();
			var g = color.G.ToString ();
			var b = color.B.ToString ();

			return r + "|" + g + "|" + b;
		}

		/// <summary>
		/// name|size|style
		/// </summary>
		/// <param name="font"></param>
		/// <returns></returns>
		public static Font ToFont (this string font)
		{
			if (font == null)
				return null;

			var tt = font.Split ('|');
			if (tt.Length >= 3) {
				var a = tt[0];
				var r = tt[1];
				var g = tt[2];

				// Size is parsed in the current culture, the same culture AsString(Font) writes it
				// in.
				var r1 = float.Parse (r);

				FontStyle style;
				if (g == "Bold")
					style = FontStyle.Bold;
				else if (g == "Italic")
					style = FontStyle.Italic;
				else if (g == "Regular")
					style = FontStyle.Regular;
				else if (g == "Strikeout")
					style = FontStyle.Strikeout;
				else if (g == "Underline")
					style = FontStyle.Underline;
				// Combined styles, written as "Bold, Italic", are read as flags; other text gives Bold.
				else if (!Enum.TryParse (g, out style))
					style = FontStyle.Bold;

				var ret = new Font (a, r1, style);
				return ret;
			}

			return null;
		}

		/// <summary>
		/// name|size|style
		/// </summary>
		/// <param name="font"></param>
		/// <returns></returns>
		public static string AsString (this Font font)
		{
			if (font == null)
				return null;

			var name = font.Name;
			var size = font.Size.ToString ();
			var style = font.Style.ToString ();

			var ret = name + "|" + size + "|" + style;
			return ret;
		}

		/// <summary>
		/// ToBoolean ist im RENVOVEL nicht global sondern ist nur noch bei Convert vorhanden
		/// </summary>
		/// <param name="s"></param>
		/// <returns></returns>
		public static bool AsBool (this string s)
		{
			// bool.TryParse accepts only true or false in any case, with surrounding whitespace;
			// anything else gives false.
			bool.TryParse (s, out var ret);
			return ret;
		}

		public static long AsLong (this string s)
		{
			long.TryParse (s, out var ret);
			return ret;
		}

		public static int AsInt (this string s)
		{
			int.TryParse (s, out var ret);
			return ret;
		}

		public static uint AsUInt32 (this string s)
		{
			uint.TryParse (s, out var ret);
			return ret;
		}

		public static List<string> CSVStringToList (this string s, bool skipEmpty = true, bool uniqueOnly = true)
		{
			var ret = new List<string> ();
			if (!string.IsNullOrEmpty (s)) {
				var tt = s.Split (';');
				foreach (var item in tt) {
					// && binds tighter than ||, so empty items are skipped under skipEmpty and
					// repeats under uniqueOnly: 'a;;b;a' gives 'a', 'b' by default.
					if (skipEmpty && string.IsNullOrEmpty (item) || (uniqueOnly && ret.Contains (item)))
						continue;
					ret.Add (item);
				}
			}

			return ret;
		}

		public static string HexStringToBinary (this string s)
		{
			// Each character becomes four bits: 'A3' gives '10100011', and a non-hex character
			// throws from Convert.ToInt32.
			var binary =
					string.Join (string.Empty,
					             s.Select (c => Convert.ToString (Convert.ToInt32 (c.ToString (), 16), 2)
					                              .PadLeft (4, '0')));
			return binary;
		}

		public static List<string> AsList (this string s, string separator)
		{
			// Empty entries are kept: 'a,,b' with ',' gives 'a', '', 'b'.
			var tt = s.Split (new string[] { separator }, StringSplitOptions.None);
			return tt.AsEnumerable ().ToList ();
		}

		public static List<string> AsList (
				this string s,
				string separator,
				Func<string, string> action,
				StringSplitOptions options = StringSplitOptions.RemoveEmptyEntries)
		{
			// Empty entries are dropped by default before action runs on each piece.
			var tt = s.Split (new string[] { separator }, options);
			var l = tt.AsEnumerable ();
			return l.Select (x => action (x))
					   .ToList ();
		}

		/// <summary>
		/// 20200120
		/// </summary>
		/// <param name="s"></param>
		/// <param name="splitter"></param>
		/// <returns></returns>
		public static string[] SplitNo (this string s, string splitter)
		{
			return s.Split (new string[] { splitter }, StringSplitOptions.None);
		}

		public static string Separate (this string s, string separator, int leftLength = -1)
		{
			if (s.IsNullOrEmpty ())
				return s;

			// A negative length splits at the integer half, so 'abcde' gives 'ab', the separator,
			// then 'cde'; a length past the end puts the separator last.
			leftLength = (leftLength < 0)
					? s.Length / 2
					: (leftLength > s.Length)
							? s.Length
							: leftLength;

			return s.Substring (0, leftLength) + separator + s.Substring (leftLength);
		}

		public static string First (this string s, int len)
		{
			// At most len characters; a negative len throws from Substring.
			return s.IsNullOrEmpty () ? s : s.Substring (0, len > s.Length ? s.Length : len);
		}
	}
}
