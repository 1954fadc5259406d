using System;
using System.IO;
using System.Reflection;
using System.Windows.Forms;

using iValidator.Core;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace iValidator.Tests
{
    /// <summary>
    /// Starts the main window as Program.Main does and reaches its private members.
    /// </summary>
    internal static class clsTestApp
    {
        public static string Folder
        {
            get { return Path.GetDirectoryName(typeof(clsTestApp).Assembly.Location); }
        }

        public static string Data(string name)
        {
            return Path.Combine(Folder, "data", name);
        }

        /// <summary>
        /// Shows the main window; the About box is kept away by storing the executable's stamp
        /// unless the test leaves the stored stamp as it is.
        /// </summary>
        public static frmApp Start(bool isStampSet = true)
        {
            clsApp.AppTitle = "iValidator";
            if (isStampSet)
            {
                clsAppSettings.Application_ExecutableTimestamp = new FileInfo(Application.ExecutablePath).LastWriteTime.ToString("yyyyMMddHHmmss");
            }
            frmApp frm = new frmApp();
            clsApp.AppForm = frm;
            frm.Show();
            Application.DoEvents();
            return frm;
        }

        public static T Get<T>(object target, string name)
        {
            return (T)target.GetType().GetField(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(target);
        }

        public static object Call(object target, string name, params object[] args)
        {
            try
            {
                return target.GetType().GetMethod(name, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).Invoke(target, args);
            }
            catch (TargetInvocationException ex)
            {
                throw ex.InnerException;
            }
        }

        /// <summary>
        /// Runs action; the first modal form of type T that opens meanwhile is handed to onShown,
        /// or closed where there is none. Returns that form, or null.
        /// </summary>
        public static T WhenShown<T>(Action action, Action<T> onShown = null) where T : Form
        {
            T found = null;
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    // Mono's message box is a form of its own internal type.
                    if (form.Modal && form is T && (typeof(T) != typeof(Form) || form.GetType().Name == "MessageBoxForm"))
                    {
                        timer.Stop();
                        found = (T)form;
                        if (onShown == null) { form.Close(); } else { onShown(found); }
                        return;
                    }
                }
            };
            timer.Start();
            action();
            timer.Stop();
            return found;
        }
    }
}
