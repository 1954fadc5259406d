/*
 * Shows a small fixed dialog that builds a Visio diagram of a workflow as soon as the dialog first
 * appears. Callers set the public usr fields before showing it. The Shown handler passes those
 * fields to clsVisio.BuildWorkflowDiagram and copies each StatusUpdated report into the label and
 * progress bar. It then sets DialogResult to OK on success, or to Cancel after reporting an error,
 * and either one closes a modally shown form.
 */
using System;
using System.Windows.Forms;

using AxMicrosoft.Office.Interop.VisOcx;
using Microsoft.Office.Interop.Visio;

using iValidator.Core;
using iValidator.Core.Informatica;

namespace iValidator {
    class clsDiagramObject {

        public Microsoft.Office.Interop.Visio.Shape VisioShape;
        public clsInfObjectBase InformaticaObject;

        public clsDiagramObject() {
        }
    }

    public partial class frmBuildWorkflowDiagram : System.Windows.Forms.Form {

        #region Object Variables

        public string usrFile = string.Empty;
        public clsInfWorkflow usrWorkflow;
        public Page usrVisioPage;

        public Document usrVisioStencil;
        public bool usrIsIncludeDetail = false;
        #endregion

        public frmBuildWorkflowDiagram() {
            InitializeComponent();
        }

        #region Handlers

        private void Handle_frmBuildWorkflowDiagram_Shown(object sender, EventArgs e) {
			try {

				//initialize the form
				Text = usrWorkflow.Name;
				lblStatus.Text = string.Empty;

				//initialize the visio object
				clsVisio visio = new clsVisio();
				pbrStatus.Minimum = 0;
				// The maximum is one above the builder's step count, so that a final report of
				// that extra step stays in range.
				pbrStatus.Maximum = visio.BuildDiagramProgressSteps + 1;
				pbrStatus.Value = 0;

				//setup the monitor for progress
				visio.StatusUpdated += visio_StatusUpdated;

				//build the diagram
				this.Cursor = Cursors.WaitCursor;
				visio.BuildWorkflowDiagram(usrFile, usrWorkflow, usrVisioPage, usrVisioStencil, usrIsIncludeDetail);
				this.Cursor = Cursors.Default;

				//close the wait screen
				DialogResult = System.Windows.Forms.DialogResult.OK;


			} catch (Exception ex) {
				this.Cursor = Cursors.Default;
				clsApp.HandleError("Build Workflow Diagram", ex, this);
				DialogResult = System.Windows.Forms.DialogResult.Cancel;
			}
		}

		private void visio_StatusUpdated(string status, int progress) {

			lblStatus.Text = status;
			pbrStatus.Value = progress;
			// DoEvents lets the label and bar repaint while the build holds the UI thread.
			System.Windows.Forms.Application.DoEvents();
		}

		#endregion
	}
}
