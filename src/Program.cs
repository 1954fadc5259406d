using System;
using System.Windows.Forms;
using System.Threading;
using iValidator.Core;

namespace iValidator
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        static void Main()
        {
            // Set event handler for all application threads.  This only works because the mainform is started in this thread.
            System.Windows.Forms.Application.ThreadException += new ThreadExceptionEventHandler(Handle_Application_ThreadException);

            // Run the Windows application.
            System.Windows.Forms.Application.EnableVisualStyles();
            // This must run before any window is created; once a form or control exists it throws
            // InvalidOperationException.
            System.Windows.Forms.Application.SetCompatibleTextRenderingDefault(false);
            clsApp.AppTitle = "iValidator";
            // The thread exception handler shows its message box over AppForm, so the form is
            // assigned before Run starts the message loop.
            clsApp.AppForm = new frmApp();
            System.Windows.Forms.Application.Run(clsApp.AppForm);
        }

        /// <summary>
        /// This function is used in the raising of an event for error handling
        /// Since this is near the root of the app, we have to handle it right here 
        /// or it will be unhandled and the user will have to force kill the application
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private static void Handle_Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Handle the unhandled expection ourself
            MessageBox.Show(clsApp.AppForm, e.Exception.ToString());
        }
    }
}
