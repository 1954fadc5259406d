/*
 * Drives the main window through its export-from-repository dialog and its port trace command,
 * then checks what the tree holds. The constructor builds a temp repository folder, exports its
 * path in PMREP_REPOSITORY_FOLDER and points the repository client setting at pmrep.exe beside the
 * test assembly before starting the window; Dispose restores that setting. Dialog work runs in the
 * WhenShown callback, inside the modal loop, so assertions after OpenFromRepository see the state
 * left once the dialog has closed.
 */
using System;
using System.Diagnostics;
using System.IO;
using System.Windows.Forms;

using iValidator.Core;
using Xunit;

namespace iValidator.Tests
{
    public class RepositoryTests : IDisposable
    {
        private frmApp _frm;
        private TreeView _tvw;

        /// <summary>
        /// The stand-in client serves a folder with a test file and a copy of it whose mapping is
        /// renamed, so the folder ORDERS holds two mappings.
        /// </summary>
        public RepositoryTests()
        {
            // The folder path is fixed, so reruns reuse it; CreateDirectory tolerates an existing
            // folder and the copy overwrites.
            string repository = Path.Combine(Path.GetTempPath(), "iValidator.Tests.repository");
            Directory.CreateDirectory(repository);
            File.Copy(clsTestApp.Data("export_orders.xml"), Path.Combine(repository, "export_orders.xml"), true);
            // Every occurrence of m_load_orders is replaced, so the copy's mapping becomes
            // m_load_orders2 throughout.
            File.WriteAllText(Path.Combine(repository, "copy.xml"), File.ReadAllText(clsTestApp.Data("export_orders.xml")).Replace("m_load_orders", "m_load_orders2"));
            // The variable is process-wide and is not cleared in Dispose, so it stays set for
            // later tests in this process.
            Environment.SetEnvironmentVariable("PMREP_REPOSITORY_FOLDER", repository);
            clsAppSettings.Application_RepositoryClientFile = Path.Combine(clsTestApp.Folder, "pmrep.exe");

            _frm = clsTestApp.Start();
            _tvw = clsTestApp.Get<TreeView>(_frm, "tvwApp");
        }

        public void Dispose()
        {
            // The dialog owns the message boxes it showed; left to the finalizer, Mono lays them
            // out against a disposed dialog.
            clsTestApp.Get<Form>(_frm, "_frmObjectDialog").Dispose();
            _frm.Close();
            // Resets the client to the bare file name so other test classes do not run the test
            // folder's client.
            clsAppSettings.Application_RepositoryClientFile = "pmrep.exe";
        }

        private void Fill(frmObjectDialog dlg, string repository, string folder)
        {
            // Values pair with names by index, so both arrays must stay the same length and order.
            string[] values = { repository, "Domain_Dev", "etl_user", "secret", folder, "mapping" };
            string[] names = { "txtRepository", "txtDomain", "txtUser", "txtPassword", "txtFolder", "cboObjectType" };
            for (int i = 0; i < names.Length; i++)
            {
                clsTestApp.Get<Control>(dlg, names[i]).Text = values[i];
            }
        }

        private frmObjectDialog OpenFromRepository(Action<frmObjectDialog> onShown)
        {
            // The click shows the dialog modally; onShown runs while it is open, and the result is
            // null if no dialog appeared.
            return clsTestApp.WhenShown<frmObjectDialog>(() => clsTestApp.Get<ToolStripButton>(_frm, "tsbFileExportInformatica").PerformClick(), onShown);
        }

        [Fact]
        public void PickedObjectsAreExportedAndOpened()
        {
            OpenFromRepository(dlg =>
            {
                Fill(dlg, "REP_DEV", "ORDERS");
                clsTestApp.Get<Button>(dlg, "btnList").PerformClick();
                CheckedListBox list = clsTestApp.Get<CheckedListBox>(dlg, "clbObjects");
                // Two items, one for each mapping the constructor placed in ORDERS.
                Assert.Equal(2, list.Items.Count);
                list.SetItemChecked(0, true);
                list.SetItemChecked(1, true);
                clsTestApp.Get<Button>(dlg, "btnOK").PerformClick();
            });

            // Each checked object opens as its own file node, named after its mapping plus .xml.
            Assert.Equal(2, _tvw.Nodes.Count);
            Assert.Equal("m_load_orders.xml", _tvw.Nodes[0].Text);
            Assert.Equal("m_load_orders2.xml", _tvw.Nodes[1].Text);

            // The export holds what the mapping names, shortcut targets too, so no instance is left
            // unresolved.
            TreeNode mapping = clsTestApp.Node(_frm, "m_load_orders2.xml", "REP_DEV", "ORDERS", "m_load_orders2");
            foreach (clsTreeNodeObject instance in mapping.Nodes)
            {
                // The as cast yields null for a child that is not a clsInfInstance, which throws
                // NullReferenceException here rather than failing the assertion.
                Assert.NotNull((instance.usrInformaticaObject as iValidator.Core.Informatica.clsInfInstance).AssociatedObject.BaseObject);
            }
        }

        [Fact]
        public void EmptyFieldOrUnknownRepositoryOpensNothing()
        {
            OpenFromRepository(dlg =>
            {
                Button ok = clsTestApp.Get<Button>(dlg, "btnOK");
                Fill(dlg, "REP_DEV", string.Empty);
                // The dialog stays open after the warning, which is why the same dialog is
                // refilled and tried again.
                Assert.Equal("Enter the Folder.", clsTestApp.MessageBoxText(() => ok.PerformClick()));

                Fill(dlg, "NOPE", "ORDERS");
                Assert.Contains("NOPE", clsTestApp.MessageBoxText(() => ok.PerformClick()));
                // Closing without a successful OK must open nothing.
                dlg.Close();
            });

            Assert.Empty(_tvw.Nodes);
        }

        [Fact]
        public void PortTraceStartsTheTraceProgramWithTheFile()
        {
            // The program starts the trace program beside the running executable.
            string folder = Path.GetDirectoryName(Application.ExecutablePath);
            string log = Path.Combine(folder, "iValidatorTrace.log");
            File.Copy(Path.Combine(clsTestApp.Folder, "iValidatorTrace.exe"), Path.Combine(folder, "iValidatorTrace.exe"), true);
            // Removing an old log means the wait below can only find one written by this run.
            File.Delete(log);
            try
            {
                _frm.usrOpenFile(clsTestApp.Data("export_orders.xml"));
                clsTestApp.Call(_frm, "Handle_tsmiFileCreatePortTraceDiagram_Click", null, EventArgs.Empty);

                Stopwatch watch = Stopwatch.StartNew();
                // The trace program runs as a separate process, so the log is polled every 200 ms
                // for up to 20 seconds; if it never appears, ReadAllText throws.
                while (!File.Exists(log) && watch.ElapsedMilliseconds < 20000) { System.Threading.Thread.Sleep(200); }
                Assert.Contains(clsTestApp.Data("export_orders.xml"), File.ReadAllText(log));
            }
            finally
            {
                // Runs even when the assertion fails, so the copied executable and the log never
                // outlive the test.
                File.Delete(Path.Combine(folder, "iValidatorTrace.exe"));
                File.Delete(log);
            }
        }
    }
}
