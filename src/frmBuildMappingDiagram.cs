/*
 * Modal progress dialog that builds a Visio diagram for a mapping as soon as it is shown. The
 * caller must set usrMapping, usrVisioPage, usrVisioStencil, usrIsIncludeDetail and usrFile first,
 * because the Shown handler reads them immediately. Setting DialogResult to OK, or to Cancel after
 * an error is reported, ends the ShowDialog call.
 */
using System;
using System.Windows.Forms;
using Microsoft.Office.Interop.Visio;
using iValidator.Core.Informatica;

namespace iValidator
{
    public class frmBuildMappingDiagram : Form
    {
        #region Instance Variables

        public clsInfMapping usrMapping;
        public Page usrVisioPage;
        public Document usrVisioStencil;
        public bool usrIsIncludeDetail;
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ProgressBar pbrStatus;
        public string usrFile = string.Empty;

        #endregion

        #region Method Handlers

        public frmBuildMappingDiagram()
        {
            InitializeComponent();
        }

        #endregion
        #region Event Handlers

        private void Handle_frmBuildMappingDiagram_Shown(object sender, EventArgs e)
        {
            try
            {
                Text = usrMapping.Name;
                lblStatus.Text = string.Empty;
                clsVisio objVisio = new clsVisio();
                pbrStatus.Minimum = 0;
                // The extra step gives the bar room for progress values from 0 up to
                // BuildDiagramProgressSteps + 1, and a larger reported value would make the Value
                // setter throw.
                pbrStatus.Maximum = (objVisio.BuildDiagramProgressSteps + 1);
                pbrStatus.Value = 0;
                // The handler is subscribed before the build starts so that every status update
                // reaches the label and the bar.
                objVisio.StatusUpdated += new clsVisio.StatusUpdateHandler(visio_StatusUpdated);
                Cursor = Cursors.WaitCursor;
                // This runs synchronously on the UI thread and blocks it until the diagram is
                // finished.
                objVisio.BuildMappingDiagram(usrFile, usrMapping, usrVisioPage, usrVisioStencil, usrIsIncludeDetail);
                Cursor = Cursors.Default;
                DialogResult = DialogResult.OK;
            }
            catch (Exception caught)
            {
                // The success path's cursor reset was skipped, so the cursor is restored here.
                Cursor = Cursors.Default;
                iValidator.Core.clsApp.HandleError("Build Mapping Diagram", caught, this);
                DialogResult = DialogResult.Cancel;
            }
        }
        private void visio_StatusUpdated(string status, int progress)
        {
            lblStatus.Text = status;
            pbrStatus.Value = progress;
            // DoEvents lets the label and the bar repaint while the build keeps the UI thread
            // busy.
            System.Windows.Forms.Application.DoEvents();
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.lblStatus = new System.Windows.Forms.Label();
            this.pbrStatus = new System.Windows.Forms.ProgressBar();
            this.SuspendLayout();
            // 
            // lblStatus
            // 
            this.lblStatus.AutoSize = true;
            this.lblStatus.Location = new System.Drawing.Point(4, 6);
            this.lblStatus.Name = "lblStatus";
            this.lblStatus.Size = new System.Drawing.Size(62, 14);
            this.lblStatus.TabIndex = 0;
            this.lblStatus.Text = "lblStatus";
            // 
            // pbrStatus
            // 
            this.pbrStatus.Anchor = ((System.Windows.Forms.AnchorStyles)(((System.Windows.Forms.AnchorStyles.Bottom | System.Windows.Forms.AnchorStyles.Left)
            | System.Windows.Forms.AnchorStyles.Right)));
            this.pbrStatus.Location = new System.Drawing.Point(7, 31);
            this.pbrStatus.Name = "pbrStatus";
            this.pbrStatus.Size = new System.Drawing.Size(367, 12);
            this.pbrStatus.TabIndex = 1;
            // 
            // frmBuildMappingDiagram
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(8F, 14F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(380, 55);
            this.ControlBox = false;
            this.Controls.Add(this.pbrStatus);
            this.Controls.Add(this.lblStatus);
            this.Font = new System.Drawing.Font("Verdana", 9F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.Name = "frmBuildMappingDiagram";
            this.ShowInTaskbar = false;
            this.SizeGripStyle = System.Windows.Forms.SizeGripStyle.Hide;
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
            this.Text = "frmBuildMappingDiagram";
            this.Shown += new System.EventHandler(this.Handle_frmBuildMappingDiagram_Shown);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
