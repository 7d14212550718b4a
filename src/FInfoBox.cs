/*
 * Fills the designer-built about dialog. The window title and five labels come from FileIO's
 * application attribute constants, the change-log box shows the caller's text, and the de flag
 * picks a German or English heading for that box.
 */
using System.Windows.Forms;

namespace ObdeVik
{
    // INFO
    public partial class FInfoBox : Form
    {
        public FInfoBox(string changelog, bool de=true)
        {
            InitializeComponent();

            this.Text = string.Format("{0} Info",
                FileIO.APP_ATTRIBUTE_TITLE);
            L_Product.Text = FileIO.APP_ATTRIBUTE_PRODUCT;
            L_Version.Text = string.Format("Version {0}",
                FileIO.APP_ATTRIBUTE_VERSION);
            L_Copyright.Text = FileIO.APP_ATTRIBUTE_COPYRIGHT;
            L_Company.Text = FileIO.APP_ATTRIBUTE_COMPANY;
            L_Author.Text = FileIO.APP_ATTRIBUTE_DESCRIPTION;
            TB_ChangeLog.Text = changelog;

            logoPictureBox.BackgroundImage = Properties.Resources.Telvolorlogo;

            if (de) groupBox1.Text = "Änderungslog";else groupBox1.Text = "Changelog";
        }

        /// <summary>
        /// Takes focus only when the box does not already have it, then clears any selection that
        /// focusing may leave, so the text is not highlighted.
        /// </summary>
        private void TB_ChangeLog_MouseHover(object sender, System.EventArgs e)
        {
            if (!TB_ChangeLog.Focused)
            {
                TB_ChangeLog.Focus();
                TB_ChangeLog.DeselectAll();
            }
        }
    }
}
