/*
 * Builds a fixed-size about dialog in code: the app title and the executing assembly's version in
 * a centered label, above an OK button that closes the dialog with DialogResult.OK, also when
 * Enter is pressed.
 */
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;

namespace iValidator.Core
{
    /// <summary>
    /// About box with the program's title and version.
    /// </summary>
    public class frmAbout : Form
    {
        public frmAbout()
        {
            Label lblAbout = new Label();
            lblAbout.Dock = DockStyle.Fill;
            lblAbout.TextAlign = ContentAlignment.MiddleCenter;
            lblAbout.Text = string.Format("{0}\nVersion {1}", clsApp.AppTitle, Assembly.GetExecutingAssembly().GetName().Version);

            Button btnOK = new Button();
            btnOK.Text = "OK";
            btnOK.Dock = DockStyle.Bottom;
            btnOK.DialogResult = DialogResult.OK;

            // The Fill label is added before the Bottom button, so the button is docked first and
            // the label fills only the space above it.
            Controls.Add(lblAbout);
            Controls.Add(btnOK);
            AcceptButton = btnOK;
            Text = string.Format("About {0}", clsApp.AppTitle);
            ClientSize = new Size(300, 120);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
