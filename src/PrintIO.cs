/*
 * Captures forms from the screen into bitmaps, then prints one scaled to the page or saves one, or
 * two side by side, as JPEG. The static img is shared: Print and GetScreenshot set it, and
 * Pd_PrintPage draws whatever it holds. A print must therefore finish before another capture
 * replaces it.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace ObdeVik
{
	public static class PrintIO
	{
		private static Image img;

		public static void Print(Form form)
		{
			if(form == null)
				return;

			PrintDialog printDlg = new PrintDialog();
			System.Drawing.Printing.PrintDocument printDoc = new System.Drawing.Printing.PrintDocument();
			printDoc.DocumentName = "fileName";
			printDlg.Document = printDoc;
			printDlg.AllowSelection = true;
			printDlg.AllowSomePages = true;
			try
			{
				if(printDlg.ShowDialog() == DialogResult.OK)
				{
					// The capture starts 7 pixels inside the form's top-left corner and is 14
					// pixels smaller in each direction.
					var b = new Bitmap(form.Width, form.Height);
					using (var g = Graphics.FromImage(b))
						g.CopyFromScreen(form.Location.X + 7,
										 form.Location.Y + 7 - 0,
										 0, 0, new Size(form.Width - 14, form.Height - 14));
					// Pd_PrintPage reads the image from here; it is disposed once Print returns.
					img = b;

					// A 90-degree landscape angle rotates the capture to match the page.
					if(printDlg.Document.PrinterSettings.LandscapeAngle == 90)
						img.RotateFlip(RotateFlipType.Rotate90FlipNone);

					printDoc.PrintPage += new System.Drawing.Printing.PrintPageEventHandler(Pd_PrintPage);
					printDoc.Print();
					img.Dispose();
				}
			}
			catch(Exception ex)
			{
				MessageBox.Show(ex.Message);
			}
			printDoc.Dispose();
		}

		static void Pd_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs ev)
		{
			Rectangle marg = ev.MarginBounds;
			// Fits the image into the margins, keeping its aspect ratio and the top-left corner.
			// Example: 800x600 into 650x900; 1.33 > 0.72, so the height becomes 600/800*650 = 487
			// and the width stays 650.
			if((double)img.Width / (double)img.Height > (double)marg.Width / (double)marg.Height)
			{
				marg.Height = (int)((double)img.Height / (double)img.Width * (double)marg.Width);
			}
			else
			{
				marg.Width = (int)((double)img.Width / (double)img.Height * (double)marg.Height);
			}

			ev.Graphics.DrawImage(img, marg);
		}

		public static void MakeScreenshot(Form form, string namePattern = "", bool silent = false)
		{
			var bitmap = GetScreenshot(form);

			var sd = new SaveFileDialog();
			sd.InitialDirectory = FileIO.DIR_START;
			sd.DefaultExt = "jpg";
			sd.Filter = FileIO.GetFilter(sd.DefaultExt);
			sd.Title = "Speichern als Screenshot";
			sd.CheckPathExists = true;
			sd.FileName = namePattern;

			if(silent)
			{
				var file3 = FileIO.FILEPATH_LASTFILE;
				// The silent save writes to the folder of the last file path, separator included.
				var lfp = file3.SubstringBackwardTo("" + System.IO.Path.DirectorySeparatorChar, false);
				bitmap.Save(lfp + namePattern + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
			}
			else if(sd.ShowDialog() == DialogResult.OK)
			{
				bitmap.Save(sd.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
			}
			bitmap.Dispose();
		}

		public static void MakeCombinedScreenshot(Form form1, Form form2, string namePattern = "", bool silent = false)
		{
			var bitmap1 = GetScreenshot(form1);
			var bitmap2 = GetScreenshot(form2);

			int width = 0;
			int height = 0;

			Bitmap bitmap1s = new Bitmap(bitmap1);
			Bitmap bitmap2s = new Bitmap(bitmap2);

			width = bitmap1s.Width + bitmap2s.Width; //Bitmaps werden nebeneinander angezeigt. Steht also eins hinter dem anderen.
			// Example: 400x300 and 500x350 give 900x350; the area under the shorter image is left
			// as cleared.
			height = bitmap1s.Height > bitmap2s.Height ? bitmap1s.Height : bitmap2s.Height;

			var finalImage = new Bitmap(width, height);

			using(var g = Graphics.FromImage(finalImage))
			{
				g.Clear(Color.Transparent);
				g.DrawImage(bitmap1, new Rectangle(0, 0, bitmap1.Width, bitmap1.Height));
				g.DrawImage(bitmap2, new Rectangle(bitmap1.Width, 0, bitmap2.Width, bitmap2.Height));
			}

			var sd = new SaveFileDialog();
			sd.InitialDirectory = FileIO.DIR_START;
			sd.DefaultExt = "jpg";
			sd.Filter = FileIO.GetFilter(sd.DefaultExt);
			sd.Title = "Speichern als Screenshot";
			sd.CheckPathExists = true;
			sd.FileName = namePattern;

			if(silent)
			{
				var file3 = FileIO.FILEPATH_LASTFILE;
				var lfp = file3.SubstringBackwardTo("" + System.IO.Path.DirectorySeparatorChar, false);
				finalImage.Save(lfp + namePattern + ".jpg", System.Drawing.Imaging.ImageFormat.Jpeg);
			}
			else if(sd.ShowDialog() == DialogResult.OK)
			{
				finalImage.Save(sd.FileName, System.Drawing.Imaging.ImageFormat.Jpeg);
			}
			bitmap1.Dispose();
			bitmap2.Dispose();
			bitmap1s.Dispose();
			bitmap2s.Dispose();
			finalImage.Dispose();
		}

		public static System.Drawing.Image GetScreenshot(System.Windows.Forms.Form f)
		{   /// ausgelagert aus obiger Methode
			// The width is the client width but the height is the full form height. The returned
			// bitmap is also stored in img, so disposing it disposes img.
			var b = new Bitmap(f.ClientSize.Width, f.Height);
			using (var g = Graphics.FromImage(b))
				g.CopyFromScreen(f.Location.X + 7, f.Location.Y + 0, 0, 0, new Size(f.ClientSize.Width, f.Height - 7));
			img = b;
			return img;
		}
	}
}
