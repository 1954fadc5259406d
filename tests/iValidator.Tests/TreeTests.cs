/*
 * Exercises the main window's file tree: opening and dropping files, lazy expansion, closing,
 * finding primary objects and keyboard shortcuts. Each test gets a new window from the field
 * initializer, which runs before the constructor reads the private tree field by reflection;
 * Dispose closes it. Private handlers are invoked through clsTestApp.Call with built event
 * arguments, and Node and Select walk a path of node texts, expanding each step, which is what
 * loads each node's children.
 */
using System;
using System.IO;
using System.Windows.Forms;

using iValidator.Core;
using iValidator.Core.Informatica;
using Xunit;

namespace iValidator.Tests
{
    public class TreeTests : IDisposable
    {
        private frmApp _frm = clsTestApp.Start();
        private TreeView _tvw;

        public TreeTests()
        {
            _tvw = clsTestApp.Get<TreeView>(_frm, "tvwApp");
        }

        public void Dispose()
        {
            _frm.Close();
        }

        /// <summary>
        /// Copies the node texts in order so a whole level can be compared with Assert.Equal
        /// element by element.
        /// </summary>
        private string[] Texts(TreeNodeCollection nodes)
        {
            string[] texts = new string[nodes.Count];
            for (int i = 0; i < nodes.Count; i++) { texts[i] = nodes[i].Text; }
            return texts;
        }

        [Fact]
        public void OpenFilesSkipsOtherFilesSortsAndReplacesReopened()
        {
            string notes = Path.Combine(clsApp.AppTempFolder, "notes.xml");
            // A well-formed XML file that is not an export, used to show the open routine skips
            // it.
            File.WriteAllText(notes, "<?xml version=\"1.0\"?><notes/>");

            _frm.usrOpenFiles(new string[] { clsTestApp.Data("wf_load_customer.xml"), notes, clsTestApp.Data("export_orders.xml") });
            // Three paths go in, two nodes come out, sorted by name rather than in the order
            // given.
            Assert.Equal(new string[] { "export_orders.xml", "wf_load_customer.xml" }, Texts(_tvw.Nodes));

            _frm.usrOpenFile(clsTestApp.Data("export_orders.xml"));
            // Reopening the same path replaces its node instead of adding one, and the reopened
            // node is selected.
            Assert.Equal(2, _tvw.Nodes.Count);
            Assert.Equal("export_orders.xml", _tvw.SelectedNode.Text);
        }

        [Fact]
        public void DroppedFolderIsReadRecursively()
        {
            string sub = Path.Combine(clsApp.AppTempFolder, "drop", "sub");
            Directory.CreateDirectory(sub);
            // The .txt extension shows that a file inside a dropped folder is opened by its
            // content, not its extension.
            File.Copy(clsTestApp.Data("export_orders.xml"), Path.Combine(sub, "orders.txt"));

            // The dropped path is the drop folder, one level above sub, so the file is found only
            // by recursion.
            DataObject data = new DataObject(DataFormats.FileDrop, new string[] { Path.GetDirectoryName(sub) });
            clsTestApp.Call(_frm, "Handle_tvwApp_DragDrop", _tvw, new DragEventArgs(data, 0, 0, 0, DragDropEffects.Copy, DragDropEffects.Copy));

            Assert.Equal(new string[] { "orders.txt" }, Texts(_tvw.Nodes));
        }

        [Fact]
        public void ExpandingFillsFileRepositoryFolderAndObjects()
        {
            _frm.usrOpenFile(clsTestApp.Data("wf_load_customer.xml"));
            // An unexpanded file node holds one empty-text placeholder child, so it shows an
            // expander before its content is read.
            Assert.Equal(new string[] { string.Empty }, Texts(_tvw.Nodes[0].Nodes));

            TreeNode mapping = clsTestApp.Node(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "m_load_customer");
            // The folder's objects must appear exactly in this order.
            Assert.Equal(new string[] { "CUSTOMERS", "DIM_CUSTOMER", "CLEAN_NAME", "LKP_REGION", "m_load_customer", "default_session_config", "s_m_load_customer", "wf_load_customer" }, Texts(mapping.Parent.Nodes));
            Assert.Contains("EXP_CUSTOMER", Texts(mapping.Nodes));
            // Children of a mapping are tree nodes wrapping clsInfInstance objects.
            Assert.IsType<clsInfInstance>((mapping.Nodes[0] as clsTreeNodeObject).usrInformaticaObject);

            TreeNode workflow = clsTestApp.Node(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "wf_load_customer");
            Assert.Equal(new string[] { "Start", "s_m_load_customer", "cmd_archive" }, Texts(workflow.Nodes));
            Assert.Equal("IconInformaticaTaskCommandWarn", workflow.Nodes[2].ImageKey);

            _frm.usrOpenFile(clsTestApp.Data("export_orders.xml"));
            TreeNode folder = clsTestApp.Node(_frm, "export_orders.xml", "REP_DEV", "ORDERS");
            Assert.Equal("IconInformaticaSourceShortcutPass", folder.Nodes[0].ImageKey);
            // This image key is only required to exist in the tree's image list.
            Assert.True(clsTestApp.Get<ImageList>(_frm, "imgApp").Images.ContainsKey(folder.Nodes[1].ImageKey));
        }

        [Fact]
        public void CloseFileAndCloseAll()
        {
            _frm.usrOpenFiles(new string[] { clsTestApp.Data("wf_load_customer.xml"), clsTestApp.Data("export_orders.xml") });
            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "CUSTOMERS");

            // The file holding the selected node is closed even though a deep object, not the file
            // node, is selected.
            clsTestApp.Call(_frm, "Handle_tsmiFileClose_Click", null, EventArgs.Empty);
            Assert.Equal(new string[] { "export_orders.xml" }, Texts(_tvw.Nodes));

            clsTestApp.Select(_frm, "export_orders.xml", "REP_DEV", "ORDERS", "m_load_orders");
            clsTestApp.Call(_frm, "Handle_tsmiFileCloseAll_Click", null, EventArgs.Empty);
            Assert.Empty(_tvw.Nodes);
            // With no files left, the detail and diagram panels are hidden.
            Assert.False(clsTestApp.Get<Panel>(_frm, "pnlDetail").Visible);
            Assert.False(clsTestApp.Get<Panel>(_frm, "pnlGraph").Visible);
        }

        [Fact]
        public void FindPrimaryObjectSelectsItsNode()
        {
            _frm.usrOpenFiles(new string[] { clsTestApp.Data("wf_load_customer.xml"), clsTestApp.Data("export_orders.xml") });

            foreach (TreeNode file in new TreeNode[] { _tvw.Nodes[0], _tvw.Nodes[1] })
            {
                _tvw.SelectedNode = file;
                // Lets the selection events run before the handler reads the selected node.
                Application.DoEvents();
                clsTestApp.Call(_frm, "Handle_tsmiFileFindPrimaryObject_Click", null, EventArgs.Empty);
                // Same asserts identity: the selected node wraps the very object the file reports
                // as primary.
                Assert.Same(((clsInfFile)(file as clsTreeNodeObject).usrInformaticaObject).PrimaryObject, (_tvw.SelectedNode as clsTreeNodeObject).usrInformaticaObject);
            }

            // One is named like its file, the other is the last object of the last folder.
            Assert.Equal("wf_load_customer", _tvw.SelectedNode.Text);
            _tvw.SelectedNode = _tvw.Nodes[0];
            clsTestApp.Call(_frm, "Handle_tsmiFileFindPrimaryObject_Click", null, EventArgs.Empty);
            // Nodes[0] is export_orders.xml, since files are sorted by name.
            Assert.Equal("m_load_orders", _tvw.SelectedNode.Text);
        }

        [Fact]
        public void CtrlCCopiesTextAndShiftF2ShowsXml()
        {
            _frm.usrOpenFile(clsTestApp.Data("wf_load_customer.xml"));
            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "CUSTOMERS");

            clsTestApp.Call(_frm, "Handle_tvwApp_KeyDown", _tvw, new KeyEventArgs(Keys.Control | Keys.C));
            // Ctrl+C puts the selected node's text on the clipboard.
            Assert.Equal("CUSTOMERS", Clipboard.GetText());

            // Shift+F2 opens a modal frmZoom whose first control holds the selected node's XML.
            frmZoom zoom = clsTestApp.WhenShown<frmZoom>(() => clsTestApp.Call(_frm, "Handle_tvwApp_KeyDown", _tvw, new KeyEventArgs(Keys.Shift | Keys.F2)), z =>
            {
                Assert.StartsWith("<SOURCE ", z.Controls[0].Text);
                z.Close();
            });
            // WhenShown returns null if no zoom appeared, so this proves the shortcut showed one.
            Assert.NotNull(zoom);
        }
    }
}
