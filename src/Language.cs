/*
 * Switches the interface between German and English by walking the main form, the optional log
 * window, the menu items and tree nodes. Each item holds both texts as German|English in its
 * accessible name, accessible description or tag. ChangeLanguage rewrites every item from the
 * current language. The constructor applies German at once.
 */
using System.Windows.Forms;
using System.Collections.Generic;
using System;

namespace ObdeVik
{
	public class Language
	{
		/// <summary>
		/// The field initializer runs on construction, so Main.ui must already be set.
		/// </summary>
		private ToolTip toolTip = Main.ui.GetToolTip();

		public enum CountryCode
		{
			DE = 0,
			EN
		}

		public enum Label
		{
			SEQUENCE_DONE
		}

		public static Dictionary<Label, string> dicDE = new Dictionary<Label, string>()
		{
			{ Label.SEQUENCE_DONE, " Sequenz abgeschlossen" },
		};

		public static Dictionary<Label, string> dicEN = new Dictionary<Label, string>()
		{
			{ Label.SEQUENCE_DONE, " sequence done" },
		};

		public Language()
		{
			// Setting German here means the form text is rewritten as soon as this object exists.
			CurrentLanguage = CountryCode.DE;
			ChangeLanguage(CurrentLanguage);
		}

		public bool IsDE => CurrentLanguage == CountryCode.DE;
		public CountryCode CurrentLanguage { get; private set; }

		public string Get(Label label) => 
			IsDE ? dicDE.GetValue(label) : dicEN.GetValue(label);

		#region Update

		public void ChangeLanguage(CountryCode code)
		{
			CurrentLanguage = code;
			UpdateControlText(Main.ui);
			UpdateMenu();
			UpdateCMS();
			// The log window is updated only while it exists.
			if(Main.ui.windowLog != null)
				UpdateControlText(Main.ui.windowLog);
		}

		/// <summary>
		/// Recursive over child controls. Text before "|" is German and text after it is English; a
		/// literal "\n" becomes a line break. A tooltip with no "|" is parsed as a Label number and
		/// looked up through Get, which works before Main.lang is set.
		/// </summary>
		public void UpdateControlText(Control c)
		{
			var atext = c.AccessibleName;
			if(!atext.IsNullOrEmpty() && atext.Contains("|"))
			{
				var s1 = atext.SubstringTo("|").Replace("\\n", "\n");
				var s2 = atext.SubstringFrom("|").Replace("\\n", "\n");
				c.Text = IsDE ? s1 : s2;
			}

			var atooltip = c.AccessibleDescription;
			if(toolTip != null && !atooltip.IsNullOrEmpty())
			{
				if(atooltip.Contains("|"))
				{
					var s1 = atooltip.SubstringTo("|").Replace("\\n", "\n");
					var s2 = atooltip.SubstringFrom("|").Replace("\\n", "\n");
					toolTip.SetToolTip(c, IsDE ? s1 : s2);
				}
				else
				{
					int l;
					if(int.TryParse(atooltip, out l))
						toolTip.SetToolTip(c, Get((Label)l));
				}
			}

			foreach(Control sc in c.Controls)
			{
				UpdateControlText(sc); /// recursion

				// Tree nodes are not child controls, so their tag texts need a separate walk.
				if(sc.GetType() == typeof(TreeView))
					foreach(TreeNode n in ((TreeView)sc).Nodes)
						UpdateNodeText(n);	
			}
		}

		private void UpdateMenu()
		{
			foreach(ToolStripItem item in Main.ui.Menus.Items)
				UpdateMenuText(item, CurrentLanguage);
		}

		private void UpdateCMS()
		{

		}

		/// <summary>
		/// Menu items are not controls, so they are walked through DropDownItems; only tooltips
		/// containing | are used here.
		/// </summary>
		private void UpdateMenuText(ToolStripItem ti, CountryCode code)
		{
			var atext = ti.AccessibleName;
			if(!atext.IsNullOrEmpty() && atext.Contains("|"))
			{
				var s1 = atext.SubstringTo("|").Replace("\\n", "\n");
				var s2 = atext.SubstringFrom("|").Replace("\\n", "\n");
				ti.Text = code == CountryCode.DE ? s1 : s2;
			}

			var atooltip = ti.AccessibleDescription;
			if(!atooltip.IsNullOrEmpty() && atooltip.Contains("|"))
			{
				var s1 = atooltip.SubstringTo("|").Replace("\\n", "\n");
				var s2 = atooltip.SubstringFrom("|").Replace("\\n", "\n");
				ti.ToolTipText = code == CountryCode.DE ? s1 : s2;
			}

			if(ti.GetType() == typeof(ToolStripMenuItem))
				foreach(ToolStripItem sti in ((ToolStripMenuItem)ti).DropDownItems)
					UpdateMenuText(sti, code); /// recursion
		}

		private void UpdateNodeText(TreeNode n)
		{
			// A node without a tag keeps its text.
			var tagText = n.Tag != null ? n.Tag.ToString() : "";

			if(!tagText.IsNullOrEmpty() && tagText.Contains("|"))
			{
				var s1 = tagText.SubstringTo("|").Replace("\\n", "\n");
				var s2 = tagText.SubstringFrom("|").Replace("\\n", "\n");
				n.Text = IsDE ? s1 : s2;
			}

			foreach(TreeNode sn in n.Nodes)
				UpdateNodeText(sn); /// recursion
		}
		#endregion
	}
}
