using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace iValidator {
    partial class frmBuildWorkflowDiagram {

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.Label lblStatus;
        private System.Windows.Forms.ProgressBar pbrStatus;
        #region Windows Form Designer generated code

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            lblStatus = new Label();
            pbrStatus = new ProgressBar();
            SuspendLayout();
            //
            //lblStatus
            //
            lblStatus.AutoSize = true;
            lblStatus.Location = new Point(4, 6);
            lblStatus.Name = "lblStatus";
            lblStatus.Size = new Size(62, 14);
            lblStatus.TabIndex = 0;
            lblStatus.Text = "lblStatus";
            //
            //pbrStatus
            //
            pbrStatus.Anchor = ((AnchorStyles)(((AnchorStyles.Bottom | AnchorStyles.Left) | AnchorStyles.Right)));
            pbrStatus.Location = new Point(7, 31);
            pbrStatus.Name = "pbrStatus";
            pbrStatus.Size = new Size(367, 12);
            pbrStatus.TabIndex = 1;
            //
            //frmBuildWorkflowDiagram
            //
            AutoScaleDimensions = new SizeF(8f, 14f);
            AutoScaleMode = AutoScaleMode.Font;
            ClientSize = new Size(380, 55);
            ControlBox = false;
            Controls.Add(this.pbrStatus);
            Controls.Add(this.lblStatus);
            Font = new Font("Verdana", 9f, FontStyle.Regular, GraphicsUnit.Point, (byte)0);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            Name = "frmBuildWorkflowDiagram";
            ShowInTaskbar = false;
            SizeGripStyle = SizeGripStyle.Hide;
            StartPosition = FormStartPosition.CenterParent;
            Text = "frmBuildMappingDiagram";
            this.Shown += Handle_frmBuildWorkflowDiagram_Shown;
            ResumeLayout(false);
            PerformLayout();

        }

        #endregion
    }
}
