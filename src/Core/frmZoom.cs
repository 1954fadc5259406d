/*
 * Shows the given text in an 800×600 dialog as a read-only, unwrapped, fixed-width box with both
 * scroll bars.
 */
using System.Drawing;
using System.Windows.Forms;

namespace iValidator.Core
{
    /// <summary>
    /// Shows a text read-only in a large box.
    /// </summary>
    public class frmZoom : Form
    {
        public frmZoom(string text)
        {
            TextBox txtZoom = new TextBox();
            txtZoom.Multiline = true;
            txtZoom.ReadOnly = true;
            txtZoom.ScrollBars = ScrollBars.Both;
            txtZoom.WordWrap = false;
            txtZoom.Dock = DockStyle.Fill;
            txtZoom.Font = new Font("Courier New", 10);
            // Bare \n breaks become \r\n, which a multiline TextBox needs in order to start a new
            // line.
            txtZoom.Text = text.Replace("\n", "\r\n");

            Controls.Add(txtZoom);
            Text = clsApp.AppTitle;
            ClientSize = new Size(800, 600);
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
        }
    }
}
