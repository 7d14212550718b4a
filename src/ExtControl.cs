/*
 * Windows Forms helpers: a dictionary lookup with a default, export of a DataGridView or a whole
 * control tree to semicolon-separated text, word highlighting in a RichTextBox by rewriting its
 * RTF, and recursive walks over child controls. These walks set double buffering, font or fore
 * color, or find a control by tag, name, type or focus. ToCSVString hides empty columns only for
 * the export and then restores every column's visibility. HighlightText rebuilds the RTF colour
 * table before inserting highlight marks that refer to it.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Drawing.Text;
using System.Text;
using System.Text.RegularExpressions;
using System.Linq;
using System.Reflection;
using System.Media;

namespace ObdeVik
{
    public static class ExtControl
    {
        /// <summary>
        /// A null dictionary, a null key or a missing key all give default(TValue), such as 0 for
        /// int or null for a reference type.
        /// </summary>
        public static TValue GetValue<TKey, TValue>(this Dictionary<TKey, TValue> dic, TKey key) 
        {
            if (dic != null && key != null && dic.ContainsKey(key)) return dic[key];
            return default(TValue);
        }
        public static void ShowHideEmptyColumns(this DataGridView dgv, bool hide)
        {
            if (dgv == null)
                return;
            foreach (DataGridViewColumn c in dgv.Columns)
            {
                // With hide set, a column is hidden first and shown again at the first row whose
                // value has non-empty text, so a column that is empty in every row stays hidden.
                if (hide)
                {
                    c.Visible = false;
                    foreach (DataGridViewRow r in dgv.Rows)
                    {
                        var dd = dgv[c.Index, r.Index].Value;
                        if (dd != null && !string.IsNullOrEmpty(dd.ToString()))
                        {
                            c.Visible = true;
                            break;
                        }
                    }
                }
                else
                {
                    c.Visible = true;
                }
            }
        }
        /// <summary>
        /// Returns a CVS string representing our DataGridView
        /// </summary>
        public static string ToCSVString(this DataGridView dgv, bool keyIsToolTip = true, bool hideEmpty = true)
        {
            if (dgv == null)
                return null;
            // Visibility is saved by column index before ShowHideEmptyColumns changes it. When
            // hideEmpty is false, that call shows every column, so columns hidden beforehand are
            // exported too.
            var visible = dgv.Columns.Cast<DataGridViewColumn>().Select(c => c.Visible).ToList();
            ShowHideEmptyColumns(dgv, hideEmpty);
            var sb = new StringBuilder();
            foreach (DataGridViewColumn c in dgv.Columns)
            {
                if (c.Visible)
                {
                    // The header row uses each column's tooltip text as its key, or its header
                    // text when keyIsToolTip is false.
                    if (keyIsToolTip)
                        sb.Append(dgv.Columns[c.Index].ToolTipText);
                    else
                        sb.Append(dgv.Columns[c.Index].HeaderText);
                    sb.Append(";");
                }
            }
            sb.Append("\r\n");
            object o;
            // The placeholder row for new entries is left out when AllowUserToAddRows is set: with
            // 5 rows, rowCount is 4 and rows 0 to 3 are written.
            int rowCount = dgv.AllowUserToAddRows ? dgv.Rows.Count - 1 : dgv.Rows.Count;
            foreach (DataGridViewRow r in dgv.Rows)
            {
                //skip newRow
                if (r.Index == rowCount)
                    break;
                foreach (DataGridViewColumn c in dgv.Columns)
                {
                    if (c.Visible)
                    {
                        o = dgv[c.Index, r.Index].Value;
                        if (o != null)
                        {
                            // Line breaks and tabs are removed and semicolons become commas, so a
                            // cell cannot split a record or a field. A null cell still gets its
                            // ";" as an empty field.
                            var s = ExtString.RemoveCRLFTAB(o.ToString());
                            if(s.Contains(';'))
                                s = s.Replace(';', ',');
                            sb.Append(s);
                        }
                        sb.Append(";");
                    }
                }
                sb.Append("\r\n");
            }
            // Every column gets back the visibility it had before the call.
            foreach (DataGridViewColumn c in dgv.Columns)
                c.Visible = visible[c.Index];
            return sb.ToString();
        }

        public static void StopSelection(this RichTextBox myRtb)
        {
            if (myRtb == null)
                return;
            // The selection is reset to black on white at the start, so text typed next does not
            // take on a highlight colour.
            myRtb.SelectionStart = 0;
            myRtb.SelectionLength = 0;
            myRtb.SelectionColor = Color.Black;
            myRtb.SelectionBackColor = Color.White;
        }

        private static void ChangeColortable(this RichTextBox myRtb, ref StringBuilder sb, Color color, bool singleMark = true)
        {
            if (myRtb == null)
                return;
            // In this table index 1 is black, 2 is white and 3 is the requested colour, which is
            // why single marks use \highlight3.
            string colorTable = @"{\colortbl ;\red0\green0\blue0;\red255\green255\blue255;" +
                                @"\red" + color.R + @"\green" + color.G + @"\blue" + color.B + ";}\r\n";
            if (!singleMark)
            {
                // For multiple marks the existing colour table text is found and the new colour
                // entry is appended to it inside sb.
                var ss = myRtb.Rtf.SubstringFrom(@"{\colortbl", false).SubstringTo(";}", true);
                sb = sb.Replace(ss, ss + @";\red" + color.R + @"\green" + color.G + @"\blue" + color.B);
            }
            else
            {
                // Positions taken from myRtb.Rtf are valid in sb because sb is still an unchanged
                // copy of it. The line between the first two CRLFs is dropped only when "viewkind"
                // appears after the second CRLF; otherwise the table is just inserted at the first
                // CRLF.
                int from = myRtb.Rtf.IndexOf("\r\n");
                if (from >= 0)
                {
                    var to = myRtb.Rtf.IndexOf("\r\n", from + 1);
                    var c = myRtb.Rtf.IndexOf("viewkind");
                    if (c > to && to != -1)
                    {
                        sb.Remove(from, to - from);
                    }
                    sb.Insert(from, colorTable);
                }
            }
        }

        public static string HighlightText(this RichTextBox myRtb, string word, Color color, bool singleMark = true)
        {
            if (myRtb == null || string.IsNullOrEmpty(word))
                return myRtb?.Rtf;

            // Only the last matching test decides: any RTF containing "highlight4" gives 5
            // whatever else it contains, and RTF with no highlight gives 1.
            var nr = myRtb.Rtf.Contains("highlight1") ? 2 : 1;
            nr = myRtb.Rtf.Contains("highlight2") ? 3 : nr;
            nr = myRtb.Rtf.Contains("highlight3") ? 4 : nr;
            nr = myRtb.Rtf.Contains("highlight4") ? 5 : nr;
            nr = myRtb.Rtf.Contains("highlight5") ? 6 : nr;
            myRtb.SuspendLayout();

            var sb = new StringBuilder(myRtb.Rtf);
            ChangeColortable(myRtb, ref sb, color, singleMark);
            string mark;
            if (singleMark)
            {
                mark = @"\highlight3 " + word + @"\highlight0 ";
            }
            else
            {
                mark = @"\highlight" + nr + @" " + word + @"\highlight0 ";
            }
            // Every occurrence of word in the text is wrapped. Only the body from \pard on is
            // searched, and its control words and symbols are passed over whole, so the markup
            // (header, font names, control words) is never rewritten.
            int body = Math.Max(0, sb.ToString().IndexOf(@"\pard"));
            // A backslash sequence matches the first alternative and is returned unchanged, and
            // only a plain match equal to word is wrapped. For word "ab", "\pard ab\par" becomes
            // "\pard \highlight3 ab\highlight0 \par". Without \pard, Math.Max makes the whole text
            // the search range.
            string marked = Regex.Replace(sb.ToString(body, sb.Length - body), @"\\([a-z]+-?\d* ?|'[0-9a-fA-F]{2}|.)|" + Regex.Escape(word),
                m => m.Value == word ? mark : m.Value, RegexOptions.Singleline);
            sb.Remove(body, sb.Length - body).Append(marked);

            // Writing Rtf back replaces the box content, and the same string is returned to the
            // caller.
            myRtb.Rtf = sb.ToString();
            myRtb.StopSelection();
            myRtb.ResumeLayout();
            return sb.ToString();
        }
        
        public static void LeaveAndUpdate(this NumericUpDown nud)
        {
            // The value is read before UpButton and written back after it, so the step up leaves
            // no lasting change to the value.
            var dd = nud.Value;
            nud.UpButton();
            nud.Value = dd;
        }

        public static void DragEnterHelper(DragEventArgs e)
        {
            // Only dragged files are accepted, as a copy; any other data is refused.
            if (e.Data.GetDataPresent(DataFormats.FileDrop))
                e.Effect = DragDropEffects.Copy;
            else
                e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Set the DoubleBuffered property of a Control.
        /// </summary>
        public static void DoubleBufferedControl(this Control con, bool setting)
        {
            if(con==null)
                return;
            // DoubleBuffered is not public, so it is set by reflection on the control's runtime
            // type.
            con.GetType().GetProperty(
                "DoubleBuffered",
                BindingFlags.NonPublic | BindingFlags.Instance
            ).SetValue(con, setting, null);
        }

        public static void DoubleBufferRecursive(this Control con, bool setting)
        {
            if (con == null)
                return;
            DoubleBufferedControl(con, setting);
            // The setting reaches con first and then every descendant, depth first.
            foreach (Control c in con.Controls)
                DoubleBufferRecursive(c, setting);
        }
        /// <summary>
        /// all controls have visible=false while refreshing, prevent onscreen labels
        /// </summary>
        public static void SetFontControl(this Control con, Font f)
        {
            if (con == null)
                return;
            con.Visible = false;
            Application.DoEvents();
            // SetFontInControl has no null check of its own; this caller checks con, and the
            // children it walks come from Controls.
            con.SetFontInControl(f);
            con.Visible = true;
        }

        /// <summary>
        /// Also updates the font size and row height of a DataGridView.
        /// </summary>
        private static void SetFontInControl(this Control con, Font f)
        {
            con.Font = f;
            foreach (Control c in con.Controls)
            {
                SetFontInControl(c, f);
            }
            // The type test is exact, so classes derived from DataGridView get only the plain
            // font. Row height is 2.4 times the font size, so a 10-point font gives rows 24 high.
            if (con.GetType() == typeof(DataGridView))
            {
                var dgv = (DataGridView)con;
                dgv.DefaultCellStyle.Font = f;
                dgv.RowsDefaultCellStyle.Font = f;
                dgv.RowTemplate.Height = (int)(f.Size * 2.4);
                dgv.RowTemplate.MinimumHeight = (int)(f.Size * 2.4);
                dgv.Update();
                Application.DoEvents();
            }
        }
        /// <summary>
        /// Set the font of the control and its child controls.
        /// </summary>
        public static void SetFont(this Control con, Font f)
        {
            if (con == null)
                return;
            con.Font = f;
            foreach (Control c in con.Controls)
                SetFont(c, f);
        }
        /// <summary>
        /// Set the fore color of the control and its child controls.
        /// </summary>
        public static void SetForeColor(this Control con, Color col)
        {
            if (con == null)
                return;
            con.ForeColor = col;
            foreach (Control c in con.Controls)
                SetForeColor(c, col);
        }
        public static Control GetControlByTag(this Control con, string tag)
        {
            Control c=null;
            if (con == null)
                return c;
            foreach (Control cs in con.Controls)
            {
                // Only direct children are searched, matching on Tag.ToString; the first match
                // wins, and null is returned when there is none.
                if (cs.Tag != null && cs.Tag.ToString()==tag)
                {
                    c = cs;
                    break;
                }
            }
            return c;
        }
        public static List<T> GetControlList<T>(this Control con) where T : Control
        {
            var l = new List<T>();
            Type type = typeof(T);
            GetControlByType(con, type, ref l);
            return l;
        }
        public static void GetControlByType<T>(this Control con, Type type, ref List<T> l) where T: Control
        {
            if (con == null)
                return;
            // A control whose exact type matches is added and its own children are not searched.
            // The Contains check keeps a control from being listed twice.
            if (con.GetType() == type && !l.Contains((T)con))
            {
                l.Add((T)con);
            }
            else
            {
                foreach (Control c in con.Controls)
                    GetControlByType(c, type, ref l);
            }
        }

        public static Control GetControlByName(this Control con, string name)
        {
            if (con == null)
                return null;
            // The control itself is checked before its children, and the first match found depth
            // first is returned.
            if (con.Name == name)
                return con;
            foreach (Control c in con.Controls)
            {
                var res = GetControlByName(c, name);
                if (res != null)
                    return res;
            }
            return null;
        }
        public static Control GetControlByTagRecursive(this Control con, string tag, Type type = null)
        {
            if (con == null)
                return null;
            // Tags are compared through ToString, so a null tag matches controls whose Tag is
            // null. When type is given it must be the exact runtime type.
            if (con.Tag?.ToString() == tag && (type == null || type == con.GetType()))
                return con;
            foreach (Control c in con.Controls)
            {
                var res = GetControlByTagRecursive(c, tag, type);
                if (res != null)
                    return res;
            }
            return null;
        }
        public static Control GetControlByType(this Control con, Type type, bool byBaseType=false)
        {
            if (con == null)
                return null;
            Control c = null;
            foreach (Control cs in con.Controls)
            {
                // With byBaseType only the immediate base type is compared, so a class derived
                // directly from Button is found when type is Button. Matches in a subtree are
                // returned before later siblings are checked.
                Type t = byBaseType ? cs.GetType().BaseType : cs.GetType();
                if (t == type)
                {
                    c = cs;
                    break;
                }
                if (cs.Controls.Count > 0)
                {
                    c = cs.GetControlByType(type, byBaseType);
                    if (c != null)
                    {
                        t = byBaseType ? c.GetType().BaseType : c.GetType();
                        if (t == type)
                        {
                            break;
                        }
                    }
                }
            }
            return c;
        }
        public static string ToStringCSV(this Control con)
        {
            if (con == null)
                return null;
            var sb = new StringBuilder();
            if (con.GetType() == typeof(DataGridView))
            {
                // A grid is exported with header texts and empty columns left out. Other tagged
                // controls except Panels give a "tag;value;" line, with check boxes written as
                // "true" or "false".
                sb.Append(ToCSVString((DataGridView)con, false));
            }
            else if (con.Tag != null && con.GetType() != typeof(Panel))
            {
                sb.Append(con.Tag.ToString());
                sb.Append(";");
                if (con.GetType() == typeof(CheckBox))
                    sb.Append(((CheckBox)con).Checked.ToString().ToLower());
                else
                    sb.Append(con.Text);
                sb.Append(";\r\n");
            }
            // Children are always visited, so controls inside an untagged Panel or inside a grid
            // are exported as well.
            foreach (Control c in con.Controls)
            {
                sb.Append(c.ToStringCSV());
            }
            return sb.ToString();
        }

        public static Control GetFocused(this Control con)
        {
            if (con == null)
                return null;
            // The first focused control found depth first is returned, starting with con itself.
            if (con.Focused)
                return con;
            foreach (Control c in con.Controls)
            {
                var res = c.GetFocused();
                if (res != null)
                    return res;
            }
            return null;
        }
    }
}
