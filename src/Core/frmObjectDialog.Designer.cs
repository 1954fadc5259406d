using System.Drawing;
using System.Windows.Forms;

namespace iValidator.Core
{
    partial class frmObjectDialog
    {
        private System.ComponentModel.IContainer components = null;
        private TextBox txtRepository;
        private TextBox txtDomain;
        private TextBox txtUser;
        private TextBox txtPassword;
        private TextBox txtFolder;
        private ComboBox cboObjectType;
        private Button btnList;
        private CheckedListBox clbObjects;
        private Button btnOK;
        private Button btnCancel;

        #region " Windows Form Designer generated code "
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
            txtRepository = new TextBox();
            txtDomain = new TextBox();
            txtUser = new TextBox();
            txtPassword = new TextBox();
            txtFolder = new TextBox();
            cboObjectType = new ComboBox();
            btnList = new Button();
            clbObjects = new CheckedListBox();
            btnOK = new Button();
            btnCancel = new Button();
            SuspendLayout();
            //
            // one row per field: a label (its text is also the field's Tag) and the field
            //
            string[] labels = { "Repository", "Domain", "User", "Password", "Folder", "Object Type" };
            Control[] fields = { txtRepository, txtDomain, txtUser, txtPassword, txtFolder, cboObjectType };
            for (int i = 0; i < fields.Length; i++)
            {
                Label lbl = new Label();
                lbl.Location = new Point(12, 15 + 28 * i);
                lbl.Size = new Size(100, 20);
                lbl.Text = labels[i];
                fields[i].Location = new Point(120, 12 + 28 * i);
                fields[i].Size = new Size(260, 20);
                fields[i].Tag = labels[i];
                fields[i].TabIndex = i;
                Controls.Add(lbl);
                Controls.Add(fields[i]);
            }
            txtRepository.Name = "txtRepository";
            txtDomain.Name = "txtDomain";
            txtUser.Name = "txtUser";
            txtPassword.Name = "txtPassword";
            txtPassword.PasswordChar = '*';
            txtFolder.Name = "txtFolder";
            cboObjectType.Name = "cboObjectType";
            cboObjectType.DropDownStyle = ComboBoxStyle.DropDownList;
            cboObjectType.Items.AddRange(new object[] { "mapping", "mapplet", "session", "workflow", "worklet", "source", "target", "transformation" });
            //
            // btnList
            //
            btnList.Location = new Point(120, 180);
            btnList.Name = "btnList";
            btnList.Size = new Size(120, 25);
            btnList.TabIndex = 6;
            btnList.Text = "List Objects";
            btnList.Click += Handle_btnList_Click;
            //
            // clbObjects
            //
            clbObjects.Anchor = AnchorStyles.Top | AnchorStyles.Bottom | AnchorStyles.Left | AnchorStyles.Right;
            clbObjects.CheckOnClick = true;
            clbObjects.Location = new Point(12, 212);
            clbObjects.Name = "clbObjects";
            clbObjects.Size = new Size(368, 160);
            clbObjects.TabIndex = 7;
            //
            // btnOK
            //
            btnOK.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnOK.Location = new Point(224, 382);
            btnOK.Name = "btnOK";
            btnOK.Size = new Size(75, 25);
            btnOK.TabIndex = 8;
            btnOK.Text = "OK";
            btnOK.Click += Handle_btnOK_Click;
            //
            // btnCancel
            //
            btnCancel.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            btnCancel.DialogResult = DialogResult.Cancel;
            btnCancel.Location = new Point(305, 382);
            btnCancel.Name = "btnCancel";
            btnCancel.Size = new Size(75, 25);
            btnCancel.TabIndex = 9;
            btnCancel.Text = "Cancel";
            //
            // frmObjectDialog
            //
            AcceptButton = btnOK;
            CancelButton = btnCancel;
            ClientSize = new Size(392, 419);
            Controls.Add(btnList);
            Controls.Add(clbObjects);
            Controls.Add(btnOK);
            Controls.Add(btnCancel);
            FormBorderStyle = FormBorderStyle.FixedDialog;
            MaximizeBox = false;
            MinimizeBox = false;
            Name = "frmObjectDialog";
            ShowInTaskbar = false;
            StartPosition = FormStartPosition.CenterParent;
            Text = "Open From Repository";
            ResumeLayout(false);
        }
        #endregion
    }
}
