/*
 * Lets the user log in to a repository, list the objects of one type in a folder, tick some of
 * them and export each one to an XML file. Every repository command runs the command-line client
 * as a separate hidden process. Both buttons first check that every field is filled and then run a
 * connect command. List then fills the checklist from the client's output. OK exports every ticked
 * object into the app's temp folder, records each file and its result in usrExportInfo, and closes
 * the dialog with OK. Client errors are shown through clsApp.MsgBoxInfoOK, and exceptions go to
 * clsApp.HandleError.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace iValidator.Core
{
    /// <summary>
    /// Exports objects picked from the repository into files, through the repository's
    /// command-line client (clsAppSettings.Application_RepositoryClientFile).
    /// </summary>
    public partial class frmObjectDialog : Form
    {
        /// <summary>
        /// Rebuilt on each OK press. After the dialog closes with OK, it holds one item per ticked
        /// object, failed exports included.
        /// </summary>
        public clsExportInfo usrExportInfo = new clsExportInfo();

        public frmObjectDialog()
        {
            InitializeComponent();
        }

        #region " handlers "
        private void Handle_btnList_Click(object sender, EventArgs e)
        {
            try
            {
                string output;
                if (!usrConnect()) { return; }
                if (usrRunClient(string.Format("listobjects -o {0} -f \"{1}\"", cboObjectType.Text, txtFolder.Text), out output) != 0)
                {
                    clsApp.MsgBoxInfoOK(output, this);
                    return;
                }
                clbObjects.Items.Clear();
                // Each non-empty output line becomes one item, whether it ends in \r\n or \n. For
                // example, "m_a\r\nm_b\r\n" gives m_a and m_b. Any other text the client prints is
                // listed as well.
                clbObjects.Items.AddRange(output.Split(new char[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries));
            }
            catch (Exception ex)
            {
                clsApp.HandleError("Repository Client Error", ex, this);
            }
        }

        private void Handle_btnOK_Click(object sender, EventArgs e)
        {
            try
            {
                if (!usrConnect()) { return; }
                if (clbObjects.CheckedItems.Count == 0)
                {
                    clsApp.MsgBoxInfoOK("Pick the objects to export.", this);
                    return;
                }

                // Each object goes to its own file, named after the object.
                string failures = string.Empty;
                usrExportInfo.Items.Clear();
                foreach (string name in clbObjects.CheckedItems)
                {
                    clsExportItem item = new clsExportItem();
                    // An object named m_a goes to m_a.xml in the temp folder, so a later export of
                    // the same name writes to the same path.
                    item.ExportFile = Path.Combine(clsApp.AppTempFolder, name + ".xml");
                    // Exit code 0 counts as success, and the client's output is kept in
                    // ExportMessage either way.
                    item.IsExportSuccess = usrRunClient(string.Format("objectexport -n \"{0}\" -o {1} -f \"{2}\" -u \"{3}\"", name, cboObjectType.Text, txtFolder.Text, item.ExportFile), out item.ExportMessage) == 0;
                    if (!item.IsExportSuccess) { failures += item.ExportMessage + "\n"; }
                    usrExportInfo.Items.Add(item);
                }
                if (failures.Length > 0) { clsApp.MsgBoxInfoOK(failures, this); }
                // This is set even when some or all exports failed, so the caller has to check
                // each item's IsExportSuccess.
                DialogResult = DialogResult.OK;
            }
            catch (Exception ex)
            {
                clsApp.HandleError("Repository Client Error", ex, this);
            }
        }
        #endregion

        #region " methods "
        /// <summary>
        /// Reports the first empty field, else connects; false (with a message) when either fails.
        /// </summary>
        private bool usrConnect()
        {
            foreach (Control ctl in new Control[] { txtRepository, txtDomain, txtUser, txtPassword, txtFolder, cboObjectType })
            {
                // Text made only of spaces counts as empty. The message uses the Tag the designer
                // gave the field, for example "Enter the Domain.".
                if (ctl.Text.Trim().Length == 0)
                {
                    clsApp.MsgBoxInfoOK(string.Format("Enter the {0}.", ctl.Tag), this);
                    ctl.Focus();
                    return false;
                }
            }

            string output;
            if (usrRunClient(string.Format("connect -r \"{0}\" -d \"{1}\" -n \"{2}\" -x \"{3}\"", txtRepository.Text, txtDomain.Text, txtUser.Text, txtPassword.Text), out output) == 0) { return true; }
            clsApp.MsgBoxInfoOK(output, this);
            return false;
        }

        /// <summary>
        /// Runs the client with the arguments; returns its exit code and what it printed.
        /// </summary>
        private int usrRunClient(string arguments, out string output)
        {
            using (Process process = new Process())
            {
                // A relative setting is taken relative to the program's folder.
                process.StartInfo.FileName = Path.Combine(Application.StartupPath, clsAppSettings.Application_RepositoryClientFile);
                process.StartInfo.Arguments = arguments;
                process.StartInfo.UseShellExecute = false;
                process.StartInfo.CreateNoWindow = true;
                process.StartInfo.RedirectStandardOutput = true;
                process.StartInfo.RedirectStandardError = true;
                process.Start();
                // Output is standard output followed by standard error, trimmed. ExitCode is read
                // only after WaitForExit returns.
                output = (process.StandardOutput.ReadToEnd() + process.StandardError.ReadToEnd()).Trim();
                process.WaitForExit();
                return process.ExitCode;
            }
        }
        #endregion
    }
}
