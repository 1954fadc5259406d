/*
 * Holds the application title, the main form and which result levels to report, and wraps message
 * boxes that all use the title as caption. AppTempFolder gives each running process its own temp
 * folder.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

namespace iValidator.Core
{
    /// <summary>
    /// Application-wide state and message boxes.
    /// </summary>
    public static class clsApp
    {
        #region " public variables "
        public static string AppTitle = string.Empty;
        public static Form AppForm;

        // The result buttons start checked, so every level is reported at start.
        public static bool IsReportResultError = true;
        public static bool IsReportResultWarn = true;
        public static bool IsReportResultInfo = true;

        private static string _appTempFolder;
        #endregion

        #region " class methods "
        /// <summary>
        /// Folder of this process for cached diagrams and exports, created when first asked.
        /// </summary>
        public static string AppTempFolder
        {
            get
            {
                if (_appTempFolder == null)
                {
                    // The name joins AppTitle and the process id, e.g. "iValidator.1234" under the
                    // temp path, so two running copies never share a folder. The name is fixed on
                    // first read, so AppTitle should be set before then.
                    _appTempFolder = Path.Combine(Path.GetTempPath(), string.Format("{0}.{1}", AppTitle, Process.GetCurrentProcess().Id));
                }
                // This runs on every read, so the folder is made again if it was deleted;
                // CreateDirectory does nothing when it already exists.
                Directory.CreateDirectory(_appTempFolder);
                return _appTempFolder;
            }
        }

        public static void HandleError(string title, Exception ex, IWin32Window owner)
        {
            MessageBox.Show(owner, string.Format("{0}\n\n{1}", title, ex.Message), AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Error);
        }

        public static DialogResult MsgBoxQuestionYesNo(string text, MessageBoxDefaultButton defaultButton)
        {
            // Owned by AppForm, while the other boxes take their owner from the caller.
            return MessageBox.Show(AppForm, text, AppTitle, MessageBoxButtons.YesNo, MessageBoxIcon.Question, defaultButton);
        }

        public static void MsgBoxInfoOK(string text, IWin32Window owner)
        {
            MessageBox.Show(owner, text, AppTitle, MessageBoxButtons.OK, MessageBoxIcon.Information);
        }
        #endregion
    }
}
