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

        /// <summary>
        /// Follows the node texts from the tree's top, expanding each node on the way.
        /// </summary>
        public static TreeNode Node(frmApp frm, params string[] path)
        {
            TreeNodeCollection nodes = Get<TreeView>(frm, "tvwApp").Nodes;
            TreeNode node = null;
            foreach (string text in path)
            {
                node = null;
                foreach (TreeNode child in nodes)
                {
                    if (child.Text == text) { node = child; break; }
                }
                Assert.True(node != null, text);
                node.Expand();
                Application.DoEvents();
                nodes = node.Nodes;
            }
            return node;
        }

        /// <summary>
        /// Selects the node, which draws its diagram and builds its detail.
        /// </summary>
        public static TreeNode Select(frmApp frm, params string[] path)
        {
            TreeNode node = Node(frm, path);
            Get<TreeView>(frm, "tvwApp").SelectedNode = node;
            Application.DoEvents();
            return node;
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
        /// Runs action; the first modal form of type T that opens meanwhile (of the type named,
        /// for Mono's own dialog forms) is handed to onShown, or closed where there is none.
        /// Returns that form, or null.
        /// </summary>
        public static T WhenShown<T>(Action action, Action<T> onShown = null, string typeName = null) where T : Form
        {
            T found = null;
            Timer timer = new Timer();
            timer.Interval = 100;
            timer.Tick += delegate
            {
                foreach (Form form in Application.OpenForms)
                {
                    if (form.Modal && form is T && (typeName == null || form.GetType().Name == typeName))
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

        /// <summary>
        /// Runs action and answers the message box it shows; returns the box's text, or null.
        /// </summary>
        public static string MessageBoxText(Action action)
        {
            string text = null;
            WhenShown<Form>(action, f =>
            {
                text = (string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f);
                f.Close();
            }, "MessageBoxForm");
            return text;
        }

        /// <summary>
        /// Runs action and enters file into the file dialog it shows.
        /// </summary>
        public static void FileDialog(Action action, string file)
        {
            WhenShown<Form>(action, f =>
            {
                foreach (Control control in f.Controls)
                {
                    if (control is ComboBox && (control as ComboBox).DropDownStyle == ComboBoxStyle.DropDown) { control.Text = file; }
                }
                foreach (Control control in f.Controls)
                {
                    if (control is Button && (control.Text == "Save" || control.Text == "Open")) { (control as Button).PerformClick(); }
                }
            }, "DialogForm");
        }
    }
}
