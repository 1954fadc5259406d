/*
 * Checks the detail tabs and the results toolbar for objects picked in the tree. xUnit builds a
 * new DetailTests for each test, so every test gets a fresh form with the two data files opened by
 * the constructor, and Dispose closes it. Tests pick an object by its tree path and read the tabs
 * and grids it fills.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using iValidator.Core;
using iValidator.Core.Informatica;
using Xunit;

namespace iValidator.Tests
{
    public class DetailTests : IDisposable
    {
        private frmApp _frm = clsTestApp.Start();
        private TabControl _tab;

        public DetailTests()
        {
            _tab = clsTestApp.Get<TabControl>(_frm, "tabApp");
            _frm.usrOpenFiles(new string[] { clsTestApp.Data("wf_load_customer.xml"), clsTestApp.Data("export_orders.xml") });
        }

        public void Dispose()
        {
            _frm.Close();
        }

        /// <summary>
        /// Tab captions in display order, so callers can find a tab's index by its caption.
        /// </summary>
        private List<string> Tabs()
        {
            List<string> texts = new List<string>();
            foreach (TabPage page in _tab.TabPages) { texts.Add(page.Text); }
            return texts;
        }

        private DataGridView Grid(string tab)
        {
            // The grid is the first control on the tab; a caption that is missing gives index -1,
            // and TabPages[-1] throws.
            return (DataGridView)_tab.TabPages[Tabs().IndexOf(tab)].Controls[0];
        }

        [Fact]
        public void InstanceShowsItsTablesTransformationTablesAndConnections()
        {
            // The path runs from file through repository and folder to the mapping and then one of
            // its instances.
            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "m_load_customer", "EXP_CUSTOMER");

            List<string> tabs = Tabs();
            Assert.Equal(new string[] { "Summary", "Dependencies" }, tabs.GetRange(0, 2));
            Assert.Contains("Ports", tabs);
            Assert.Contains("Properties", tabs);
            Assert.Equal("Connections", tabs[tabs.Count - 1]);
            // The Connections grid keeps a porttype column but hides it.
            Assert.False(Grid("Connections").Columns["porttype"].Visible);

            foreach (DataGridViewRow row in Grid("Ports").Rows)
            {
                if (row.Cells["PORTTYPE"].Value.ToString() == "INPUT") { Assert.Equal(Color.DarkGreen, row.DefaultCellStyle.ForeColor); }
            }
            // Tab 1 is Dependencies, a RichTextBox whose text names the transformation itself.
            Assert.Contains("TRANSFORMATION EXP_CUSTOMER", ((RichTextBox)_tab.TabPages[1].Controls[0]).Text);
        }

        [Fact]
        public void LookupSqlSessionConfigAndMappletPortsGetTabs()
        {
            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "m_load_customer", "LKP_REGION");
            Assert.Contains("SELECT", ((RichTextBox)_tab.TabPages[Tabs().IndexOf("Lookup sql override")].Controls[0]).Text);

            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "s_m_load_customer");
            // The session's config grid puts the session's own values in a third column; at least
            // one row must hold "1".
            DataGridView config = Grid("Config.properties");
            Assert.Equal("Session Overrides", config.Columns[2].Name);
            Assert.Contains(config.Rows.Cast<DataGridViewRow>(), r => r.Cells[2].Value.ToString() == "1");

            clsTestApp.Select(_frm, "export_orders.xml", "REP_DEV", "ORDERS", "m_load_orders", "mplt_order_total");
            // For a mapplet instance, PORTTYPE comes last in the Ports grid.
            Assert.Equal("PORTTYPE", Grid("Ports").Columns[Grid("Ports").Columns.Count - 1].Name);
        }

        [Fact]
        public void ResultButtonsFilterTheSummaryResults()
        {
            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "m_load_customer");
            clsInfObjectBase mapping = (clsTestApp.Get<TreeView>(_frm, "tvwApp").SelectedNode as clsTreeNodeObject).usrInformaticaObject;
            Assert.Contains("$$BATCH_ID", mapping.ExtendedResultsAsHTML());
            Assert.Contains("m_load_customer", mapping.ObjectSummaryAsHTML);

            // The button toggles clsApp.IsReportResultError, which is shared state, so the finally
            // block clicks it again to leave later tests with errors shown.
            clsTestApp.Get<ToolStripButton>(_frm, "tsbResultsShowError").PerformClick();
            try
            {
                Assert.False(clsApp.IsReportResultError);
                // $$BATCH_ID is the mapping's error result, so hiding errors drops it while the
                // lookup override result stays.
                Assert.DoesNotContain("$$BATCH_ID", mapping.ExtendedResultsAsHTML());
                Assert.Contains("Lookup Sql Override", mapping.ExtendedResultsAsHTML());
            }
            finally
            {
                clsTestApp.Get<ToolStripButton>(_frm, "tsbResultsShowError").PerformClick();
            }
        }

        [Fact]
        public void SaveSummaryWritesTheFileAndSaysWhere()
        {
            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "CUSTOMERS");
            string file = Path.Combine(clsApp.AppTempFolder, "summary.html");

            string text = null;
            // FileDialog answers the save dialog with file, MessageBoxText captures the message
            // box that follows, and the click handler is called directly.
            clsTestApp.FileDialog(() => text = clsTestApp.MessageBoxText(() => clsTestApp.Call(_frm, "Handle_tsbResultsSave_Click", null, EventArgs.Empty)), file);

            Assert.True(File.Exists(file));
            Assert.Contains(file, text);
            // Saving also records the chosen folder as the last save folder.
            Assert.Equal(Path.GetDirectoryName(file), clsAppSettings.Application_LastSaveFileFolder);
        }
    }
}
