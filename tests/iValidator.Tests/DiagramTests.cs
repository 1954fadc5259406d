/*
 * Checks the Visio diagrams the form draws for a mapping or workflow picked in the tree, and the
 * diagram toolbar. Each test gets a fresh form with two data files open, and the page and window
 * are fetched anew on every access, because selecting another object can replace them. Entity
 * shapes carry their name in sub-shape 1 and further text in sub-shape 2, which is how the asserts
 * find them.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;

using iValidator.Core;
using Microsoft.Office.Interop.Visio;
using Xunit;

namespace iValidator.Tests
{
    public class DiagramTests : IDisposable
    {
        private frmApp _frm = clsTestApp.Start();

        public DiagramTests()
        {
            _frm.usrOpenFiles(new string[] { clsTestApp.Data("wf_load_customer.xml"), clsTestApp.Data("export_orders.xml") });
        }

        public void Dispose()
        {
            _frm.Close();
        }

        private Page VisioPage
        {
            get { return clsTestApp.Get<Page>(_frm, "_visPage"); }
        }

        private Window VisioWindow
        {
            get { return clsTestApp.Get<Window>(_frm, "_visWin"); }
        }

        private List<Shape> Shapes(string master)
        {
            // Every page shape is expected to have a master; one without a master would throw
            // here.
            return VisioPage.Shapes.Cast<Shape>().Where(s => s.Master.Name == master).ToList();
        }

        private Shape Entity(string name)
        {
            // Takes the first Entity whose name sub-shape matches, so a name drawn twice gives the
            // first one.
            return Shapes("Entity").First(s => s.Shapes[1].Text == name);
        }

        [Fact]
        public void MappingDiagramDrawsInstancesConnectorsAndDependencies()
        {
            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "m_load_customer");

            // The title's text sub-shape holds the repository, workflow, session and description
            // lines.
            string title = Shapes("Title")[0].Shapes[2].Text;
            Assert.Contains("repository: REP_DEV at ", title);
            Assert.Contains("workflow: wf_load_customer", title);
            Assert.Contains("session: s_m_load_customer", title);
            Assert.Contains("Loads the customer dimension", title);

            Assert.Equal(clsVisio.BuildVisioColorFormula(clsAppSettings.Application_DiagramSourceColor), Entity("CUSTOMERS").Shapes[1].CellsU["FillForegnd"].Formula);
            Assert.Equal(clsVisio.BuildVisioColorFormula(clsAppSettings.Application_DiagramTargetColor), Entity("DIM_CUSTOMER").Shapes[1].CellsU["FillForegnd"].Formula);
            // The target entity's second sub-shape lists the session extension override for it.
            Assert.Contains("SESSION EXTENSION OVERRIDE", Entity("DIM_CUSTOMER").Shapes[2].Text);
            Assert.Equal("Session", Entity("Session").Shapes[1].Text);

            // One connector per instance pair: source, qualifier, expression, router, target.
            List<Shape> flows = Shapes("ConnectorWE");
            // Five instances in a chain give four connectors; one of them is labelled ACTIVE.
            Assert.Equal(4, flows.Count);
            Assert.Contains(flows, s => s.Text == "ACTIVE");

            // The unresolved variable is red, the lookup resolves to its instance.
            Assert.Equal("RGB(255,0,0)", Entity("$$BATCH_ID").Shapes[1].CellsU["FillForegnd"].Formula);
            // LKP_REGION is drawn twice, and only the shape with Prop.IsDisconnect set to 1 takes
            // the disconnected lookup colour.
            Assert.Equal(clsVisio.BuildVisioColorFormula(clsAppSettings.Application_DiagramDisconnectedLookupColor), Shapes("Entity").First(s => s.Shapes[1].Text == "LKP_REGION" && s.CellsU["Prop.IsDisconnect"].ResultIU == 1).Shapes[1].CellsU["FillForegnd"].Formula);
            Assert.Equal(0, VisioPage.PageSheet.CellsU["PageWidth"].ResultIU % 22);
            // ResultIU parses the page cell's formula, so both page sizes must come out as exact
            // multiples.
            Assert.Equal(0, VisioPage.PageSheet.CellsU["PageHeight"].ResultIU % 17);

            clsTestApp.Select(_frm, "export_orders.xml", "REP_DEV", "ORDERS", "m_load_orders");
            // m_load_orders has no session, so neither the title line nor a Session entity
            // appears.
            Assert.DoesNotContain("session:", Shapes("Title")[0].Shapes[2].Text);
            Assert.DoesNotContain(Shapes("Entity"), s => s.Shapes[1].Text == "Session");
        }

        [Fact]
        public void WorkflowDiagramMarksTasksAndLabelsLinks()
        {
            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "wf_load_customer");

            // The workflow draws one entity per task, and their name texts carry the disabled and
            // reusable marks.
            Assert.Equal(3, Shapes("Entity").Count);
            Assert.Contains("*DISABLED*", Shapes("Entity").First(s => s.Shapes[1].Text.StartsWith("cmd_archive")).Shapes[1].Text);
            Assert.Contains("reusable", Shapes("Entity").First(s => s.Shapes[1].Text.StartsWith("s_m_load_customer")).Shapes[1].Text);
            // The link condition label is wrapped at 20 characters before it is drawn.
            Assert.Contains(Shapes("ConnectorWE"), s => s.Text == clsUtility.WrapText("$s_m_load_customer.Status = SUCCEEDED", 20));
        }

        [Fact]
        public void SelectionKeepsDrawingCacheReloadsAndFindSelectsNode()
        {
            TreeView tvw = clsTestApp.Get<TreeView>(_frm, "tvwApp");
            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "m_load_customer");
            // The diagram name and page are kept so the redraw later can be compared with them.
            string diagram = clsTestApp.Get<string>(_frm, "_thisDiagramName");
            Page page = VisioPage;

            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "m_load_customer", "EXP_CUSTOMER");
            // Picking an instance of the mapping already shown keeps the same page and only
            // selects its shape, whose Prop.Name formula is the quoted name.
            Assert.Same(page, VisioPage);
            Assert.Equal("\"EXP_CUSTOMER\"", VisioWindow.Selection[1]["Prop.Name"].Formula);

            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "wf_load_customer");
            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "m_load_customer");
            Assert.Equal(diagram, clsTestApp.Get<string>(_frm, "_thisDiagramName"));
            // Leaving for the workflow and coming back gives a new page under the same diagram
            // name and with the same shape count.
            Assert.NotSame(page, VisioPage);
            Assert.Equal(page.Shapes.Count, VisioPage.Shapes.Count);

            // Selecting a shape and then clicking Find goes the other way, selecting the matching
            // tree node.
            VisioWindow.Selection = VisioPage.CreateSelection(VisSelectionTypes.visSelTypeSingle, VisSelectMode.visSelModeSkipSuper, Entity("SQ_CUSTOMERS"));
            clsTestApp.Get<ToolStripButton>(_frm, "tsbVisioFindNode").PerformClick();
            Assert.Equal("SQ_CUSTOMERS", tvw.SelectedNode.Text);
        }

        [Fact]
        public void ZoomSaveAndDiagramToggle()
        {
            clsTestApp.Select(_frm, "wf_load_customer.xml", "REP_DEV", "SALES", "m_load_customer");
            double zoom = VisioWindow.Zoom;
            clsTestApp.Get<ToolStripButton>(_frm, "tsbVisioZoomIn").PerformClick();
            Assert.True(VisioWindow.Zoom > zoom);
            clsTestApp.Get<ToolStripButton>(_frm, "tsbVisioZoomOut").PerformClick();
            // Zoom out after zoom in must return to exactly the same zoom value.
            Assert.Equal(zoom, VisioWindow.Zoom);

            string file = Path.Combine(clsApp.AppTempFolder, "saved", "m_load_customer.vsd");
            // The folder is created first so that the chosen path exists when the save runs.
            Directory.CreateDirectory(Path.GetDirectoryName(file));
            clsTestApp.FileDialog(() => clsTestApp.MessageBoxText(() => clsTestApp.Get<ToolStripButton>(_frm, "tsbVisioSave").PerformClick()), file);
            Assert.True(File.Exists(file));
            // Saving records the chosen folder as the diagram folder setting.
            Assert.Equal(Path.GetDirectoryName(file), clsAppSettings.Application_DiagramFolder);

            ToolStripButton diagrams = clsTestApp.Get<ToolStripButton>(_frm, "tsbDiagrams");
            diagrams.PerformClick();
            Assert.False(clsTestApp.Get<Panel>(_frm, "pnlGraph").Visible);
            diagrams.PerformClick();
            Assert.True(clsTestApp.Get<Panel>(_frm, "pnlGraph").Visible);
        }
    }
}
