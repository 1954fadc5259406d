namespace iValidator
{
    partial class frmApp
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(frmApp));
            this.ssApp = new System.Windows.Forms.StatusStrip();
            this.tspbProgress = new System.Windows.Forms.ToolStripProgressBar();
            this.tsslLabel = new System.Windows.Forms.ToolStripStatusLabel();
            this.msApp = new System.Windows.Forms.MenuStrip();
            this.tsmiFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileOpenFile = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileExportInformatica = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFileClose = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileCloseAll = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFileExit = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelp = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiHelpAbout = new System.Windows.Forms.ToolStripMenuItem();
            this.tsApp = new System.Windows.Forms.ToolStrip();
            this.tsbFileOpen = new System.Windows.Forms.ToolStripButton();
            this.tsbFileExportInformatica = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbFileClose = new System.Windows.Forms.ToolStripButton();
            this.tsbFileCloseAll = new System.Windows.Forms.ToolStripButton();
            this.tsbDiagrams = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator4 = new System.Windows.Forms.ToolStripSeparator();
            this.tvwApp = new System.Windows.Forms.TreeView();
            this.imgApp = new System.Windows.Forms.ImageList(this.components);
            this.splNavigator = new System.Windows.Forms.Splitter();
            this.pnlNavigator = new System.Windows.Forms.Panel();
            this.pnlTitle = new System.Windows.Forms.Panel();
            this.lblTitle = new System.Windows.Forms.Label();
            this.pnlDetail = new System.Windows.Forms.Panel();
            this.tabApp = new System.Windows.Forms.TabControl();
            this.tpgSummary = new System.Windows.Forms.TabPage();
            this.webSummary = new System.Windows.Forms.WebBrowser();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.tsbResultsPrint = new System.Windows.Forms.ToolStripButton();
            this.tsbResultsSave = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator6 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripSeparator5 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbResultsShowError = new System.Windows.Forms.ToolStripButton();
            this.tsbResultsShowWarn = new System.Windows.Forms.ToolStripButton();
            this.tsbResultsShowInfo = new System.Windows.Forms.ToolStripButton();
            this.pnlDetailTitle = new System.Windows.Forms.Panel();
            this.lblDetailTitle = new System.Windows.Forms.Label();
            this.pnlBody = new System.Windows.Forms.Panel();
            this.splGraphViewer = new System.Windows.Forms.Splitter();
            this.pnlGraph = new System.Windows.Forms.Panel();
            this.axGraph = new AxMicrosoft.Office.Interop.VisOcx.AxDrawingControl();
            this.tsVisio = new System.Windows.Forms.ToolStrip();
            this.tsbVisioFindNode = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbVisioZoomWholePage = new System.Windows.Forms.ToolStripButton();
            this.tsbVisioZoomIn = new System.Windows.Forms.ToolStripButton();
            this.tsbVisioZoomOut = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.tsbVisioSave = new System.Windows.Forms.ToolStripButton();
            this.cmsInfFile = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiInfFileOpenContainingFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiInfFileOpenInExternalEditor = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItem3 = new System.Windows.Forms.ToolStripSeparator();
            this.tsmiFileReload = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileFindPrimaryObject = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiFileCreatePortTraceDiagram = new System.Windows.Forms.ToolStripMenuItem();
            this.ssApp.SuspendLayout();
            this.msApp.SuspendLayout();
            this.tsApp.SuspendLayout();
            this.pnlNavigator.SuspendLayout();
            this.pnlTitle.SuspendLayout();
            this.pnlDetail.SuspendLayout();
            this.tabApp.SuspendLayout();
            this.tpgSummary.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.pnlDetailTitle.SuspendLayout();
            this.pnlBody.SuspendLayout();
            this.pnlGraph.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axGraph)).BeginInit();
            this.tsVisio.SuspendLayout();
            this.cmsInfFile.SuspendLayout();
            this.SuspendLayout();
            // 
            // ssApp
            // 
            this.ssApp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tspbProgress,
            this.tsslLabel});
            this.ssApp.Location = new System.Drawing.Point(0, 716);
            this.ssApp.Name = "ssApp";
            this.ssApp.Size = new System.Drawing.Size(1169, 22);
            this.ssApp.TabIndex = 0;
            this.ssApp.Text = "statusStrip1";
            // 
            // tspbProgress
            // 
            this.tspbProgress.Name = "tspbProgress";
            this.tspbProgress.Size = new System.Drawing.Size(150, 16);
            this.tspbProgress.Visible = false;
            // 
            // tsslLabel
            // 
            this.tsslLabel.Name = "tsslLabel";
            this.tsslLabel.Size = new System.Drawing.Size(1154, 17);
            this.tsslLabel.Spring = true;
            this.tsslLabel.TextAlign = System.Drawing.ContentAlignment.MiddleLeft;
            // 
            // msApp
            // 
            this.msApp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFile,
            this.tsmiHelp});
            this.msApp.Location = new System.Drawing.Point(0, 0);
            this.msApp.Name = "msApp";
            this.msApp.Size = new System.Drawing.Size(1169, 24);
            this.msApp.TabIndex = 1;
            this.msApp.Text = "menuStrip1";
            // 
            // tsmiFile
            // 
            this.tsmiFile.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiFileOpenFile,
            this.tsmiFileExportInformatica,
            this.toolStripMenuItem1,
            this.tsmiFileClose,
            this.tsmiFileCloseAll,
            this.toolStripMenuItem2,
            this.tsmiFileExit});
            this.tsmiFile.Name = "tsmiFile";
            this.tsmiFile.Size = new System.Drawing.Size(37, 20);
            this.tsmiFile.Text = "&File";
            this.tsmiFile.ToolTipText = "Open Folder";
            // 
            // tsmiFileOpenFile
            // 
            this.tsmiFileOpenFile.Image = global::iValidator.Properties.Resources.IconAppFolderOpen;
            this.tsmiFileOpenFile.Name = "tsmiFileOpenFile";
            this.tsmiFileOpenFile.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.O)));
            this.tsmiFileOpenFile.Size = new System.Drawing.Size(285, 22);
            this.tsmiFileOpenFile.Text = "Open File ...";
            this.tsmiFileOpenFile.Click += new System.EventHandler(this.Handle_tsmiFileOpenFile_Click);
            // 
            // tsmiFileExportInformatica
            // 
            this.tsmiFileExportInformatica.Image = global::iValidator.Properties.Resources.IconAppInformaticaOpen;
            this.tsmiFileExportInformatica.Name = "tsmiFileExportInformatica";
            this.tsmiFileExportInformatica.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift)
                        | System.Windows.Forms.Keys.O)));
            this.tsmiFileExportInformatica.Size = new System.Drawing.Size(285, 22);
            this.tsmiFileExportInformatica.Text = "&Open From Informatica ...";
            this.tsmiFileExportInformatica.Click += new System.EventHandler(this.Handle_tsmiFileExportInformatica_Click);
            // 
            // toolStripMenuItem1
            // 
            this.toolStripMenuItem1.Name = "toolStripMenuItem1";
            this.toolStripMenuItem1.Size = new System.Drawing.Size(282, 6);
            // 
            // tsmiFileClose
            // 
            this.tsmiFileClose.Image = global::iValidator.Properties.Resources.IconAppFileClose;
            this.tsmiFileClose.Name = "tsmiFileClose";
            this.tsmiFileClose.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.F4)));
            this.tsmiFileClose.Size = new System.Drawing.Size(285, 22);
            this.tsmiFileClose.Text = "&Close File";
            this.tsmiFileClose.Click += new System.EventHandler(this.Handle_tsmiFileClose_Click);
            // 
            // tsmiFileCloseAll
            // 
            this.tsmiFileCloseAll.Image = global::iValidator.Properties.Resources.IconAppFileCloseAll;
            this.tsmiFileCloseAll.Name = "tsmiFileCloseAll";
            this.tsmiFileCloseAll.ShortcutKeys = ((System.Windows.Forms.Keys)(((System.Windows.Forms.Keys.Control | System.Windows.Forms.Keys.Shift) 
            | System.Windows.Forms.Keys.F4)));
            this.tsmiFileCloseAll.Size = new System.Drawing.Size(285, 22);
            this.tsmiFileCloseAll.Text = "Close &All Files";
            this.tsmiFileCloseAll.Click += new System.EventHandler(this.Handle_tsmiFileCloseAll_Click);
            // 
            // toolStripMenuItem2
            // 
            this.toolStripMenuItem2.Name = "toolStripMenuItem2";
            this.toolStripMenuItem2.Size = new System.Drawing.Size(282, 6);
            // 
            // tsmiFileExit
            // 
            this.tsmiFileExit.Name = "tsmiFileExit";
            this.tsmiFileExit.ShortcutKeys = ((System.Windows.Forms.Keys)((System.Windows.Forms.Keys.Alt | System.Windows.Forms.Keys.F4)));
            this.tsmiFileExit.Size = new System.Drawing.Size(285, 22);
            this.tsmiFileExit.Text = "E&xit";
            this.tsmiFileExit.Click += new System.EventHandler(this.Handle_tsmiFileExit_Click);
            // 
            // tsmiHelp
            // 
            this.tsmiHelp.DropDownItems.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiHelpAbout});
            this.tsmiHelp.Name = "tsmiHelp";
            this.tsmiHelp.Size = new System.Drawing.Size(44, 20);
            this.tsmiHelp.Text = "&Help";
            // 
            // tsmiHelpAbout
            // 
            this.tsmiHelpAbout.Name = "tsmiHelpAbout";
            this.tsmiHelpAbout.Size = new System.Drawing.Size(107, 22);
            this.tsmiHelpAbout.Text = "&About";
            this.tsmiHelpAbout.Click += new System.EventHandler(this.Handle_tsmiHelpAbout_Click);
            // 
            // tsApp
            // 
            this.tsApp.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbFileOpen,
            this.tsbFileExportInformatica,
            this.toolStripSeparator1,
            this.tsbFileClose,
            this.tsbFileCloseAll,
            this.tsbDiagrams,
            this.toolStripSeparator4});
            this.tsApp.Location = new System.Drawing.Point(0, 24);
            this.tsApp.Name = "tsApp";
            this.tsApp.Size = new System.Drawing.Size(1169, 25);
            this.tsApp.TabIndex = 2;
            this.tsApp.Text = "toolStrip1";
            // 
            // tsbFileOpen
            // 
            this.tsbFileOpen.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFileOpen.Image = global::iValidator.Properties.Resources.IconAppFolderOpen;
            this.tsbFileOpen.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFileOpen.Name = "tsbFileOpen";
            this.tsbFileOpen.Size = new System.Drawing.Size(23, 22);
            this.tsbFileOpen.ToolTipText = "Open File ...";
            this.tsbFileOpen.Click += new System.EventHandler(this.Handle_tsmiFileOpenFile_Click);
            // 
            // tsbFileExportInformatica
            // 
            this.tsbFileExportInformatica.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFileExportInformatica.Image = global::iValidator.Properties.Resources.IconAppInformaticaOpen;
            this.tsbFileExportInformatica.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFileExportInformatica.Name = "tsbFileExportInformatica";
            this.tsbFileExportInformatica.Size = new System.Drawing.Size(23, 22);
            this.tsbFileExportInformatica.Text = "toolStripButton1";
            this.tsbFileExportInformatica.ToolTipText = "Open From Informatica ...";
            this.tsbFileExportInformatica.Click += new System.EventHandler(this.Handle_tsbFileExportInformatica_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            this.toolStripSeparator1.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbFileClose
            // 
            this.tsbFileClose.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFileClose.Image = global::iValidator.Properties.Resources.IconAppFileClose;
            this.tsbFileClose.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFileClose.Name = "tsbFileClose";
            this.tsbFileClose.Size = new System.Drawing.Size(23, 22);
            this.tsbFileClose.Text = "Close Selected File";
            this.tsbFileClose.ToolTipText = "Close Selected File";
            this.tsbFileClose.Click += new System.EventHandler(this.Handle_tsbFileClose_Click);
            // 
            // tsbFileCloseAll
            // 
            this.tsbFileCloseAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbFileCloseAll.Image = global::iValidator.Properties.Resources.IconAppFileCloseAll;
            this.tsbFileCloseAll.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbFileCloseAll.Name = "tsbFileCloseAll";
            this.tsbFileCloseAll.Size = new System.Drawing.Size(23, 22);
            this.tsbFileCloseAll.Text = "Close All Files";
            this.tsbFileCloseAll.Click += new System.EventHandler(this.Handle_tsmiFileCloseAll_Click);
            // 
            // tsbDiagrams
            // 
            this.tsbDiagrams.Checked = true;
            this.tsbDiagrams.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbDiagrams.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Text;
            this.tsbDiagrams.Image = ((System.Drawing.Image)(resources.GetObject("tsbDiagrams.Image")));
            this.tsbDiagrams.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbDiagrams.Name = "tsbDiagrams";
            this.tsbDiagrams.Size = new System.Drawing.Size(76, 22);
            this.tsbDiagrams.Text = "<diagrams>";
            this.tsbDiagrams.ToolTipText = "Build Visio Diagrams";
            this.tsbDiagrams.Click += new System.EventHandler(this.Handle_tsbDiagrams_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            this.toolStripSeparator4.Size = new System.Drawing.Size(6, 25);
            // 
            // tvwApp
            // 
            this.tvwApp.AllowDrop = true;
            this.tvwApp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tvwApp.HideSelection = false;
            this.tvwApp.ImageIndex = 0;
            this.tvwApp.ImageList = this.imgApp;
            this.tvwApp.Indent = 19;
            this.tvwApp.Location = new System.Drawing.Point(0, 0);
            this.tvwApp.Name = "tvwApp";
            this.tvwApp.SelectedImageIndex = 0;
            this.tvwApp.ShowNodeToolTips = true;
            this.tvwApp.Size = new System.Drawing.Size(267, 667);
            this.tvwApp.TabIndex = 3;
            this.tvwApp.AfterExpand += new System.Windows.Forms.TreeViewEventHandler(this.Handle_tvwApp_AfterExpand);
            this.tvwApp.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.Handle_tvwApp_AfterSelect);
            this.tvwApp.KeyDown += new System.Windows.Forms.KeyEventHandler(this.Handle_tvwApp_KeyDown);
            this.tvwApp.MouseDown += new System.Windows.Forms.MouseEventHandler(this.Handle_tvwApp_MouseDown);
            this.tvwApp.MouseUp += new System.Windows.Forms.MouseEventHandler(this.Handle_tvwApp_MouseUp);
            this.tvwApp.DragEnter += new System.Windows.Forms.DragEventHandler(this.Handle_tvwApp_DragEnter);
            this.tvwApp.DragDrop += new System.Windows.Forms.DragEventHandler(this.Handle_tvwApp_DragDrop);
            // 
            // imgApp
            // 
            this.imgApp.ColorDepth = System.Windows.Forms.ColorDepth.Depth8Bit;
            this.imgApp.ImageSize = new System.Drawing.Size(16, 16);
            this.imgApp.TransparentColor = System.Drawing.Color.Transparent;
            // 
            // splNavigator
            // 
            this.splNavigator.Location = new System.Drawing.Point(267, 49);
            this.splNavigator.Name = "splNavigator";
            this.splNavigator.Size = new System.Drawing.Size(6, 667);
            this.splNavigator.TabIndex = 4;
            this.splNavigator.TabStop = false;
            // 
            // pnlNavigator
            // 
            this.pnlNavigator.Controls.Add(this.tvwApp);
            this.pnlNavigator.Dock = System.Windows.Forms.DockStyle.Left;
            this.pnlNavigator.Location = new System.Drawing.Point(0, 49);
            this.pnlNavigator.Name = "pnlNavigator";
            this.pnlNavigator.Size = new System.Drawing.Size(267, 667);
            this.pnlNavigator.TabIndex = 12;
            // 
            // pnlTitle
            // 
            this.pnlTitle.Controls.Add(this.lblTitle);
            this.pnlTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlTitle.Name = "pnlTitle";
            this.pnlTitle.Size = new System.Drawing.Size(896, 21);
            this.pnlTitle.TabIndex = 6;
            // 
            // lblTitle
            // 
            this.lblTitle.AutoSize = true;
            this.lblTitle.Location = new System.Drawing.Point(2, 4);
            this.lblTitle.Name = "lblTitle";
            this.lblTitle.Size = new System.Drawing.Size(49, 13);
            this.lblTitle.TabIndex = 0;
            this.lblTitle.Text = "<lblTitle>";
            // 
            // pnlDetail
            // 
            this.pnlDetail.BorderStyle = System.Windows.Forms.BorderStyle.Fixed3D;
            this.pnlDetail.Controls.Add(this.tabApp);
            this.pnlDetail.Controls.Add(this.pnlDetailTitle);
            this.pnlDetail.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlDetail.Location = new System.Drawing.Point(0, 329);
            this.pnlDetail.Name = "pnlDetail";
            this.pnlDetail.Size = new System.Drawing.Size(896, 338);
            this.pnlDetail.TabIndex = 9;
            // 
            // tabApp
            // 
            this.tabApp.Controls.Add(this.tpgSummary);
            this.tabApp.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabApp.Location = new System.Drawing.Point(0, 23);
            this.tabApp.Name = "tabApp";
            this.tabApp.SelectedIndex = 0;
            this.tabApp.Size = new System.Drawing.Size(892, 311);
            this.tabApp.TabIndex = 7;
            // 
            // tpgSummary
            // 
            this.tpgSummary.Controls.Add(this.webSummary);
            this.tpgSummary.Controls.Add(this.toolStrip1);
            this.tpgSummary.Location = new System.Drawing.Point(4, 22);
            this.tpgSummary.Name = "tpgSummary";
            this.tpgSummary.Padding = new System.Windows.Forms.Padding(3);
            this.tpgSummary.Size = new System.Drawing.Size(884, 285);
            this.tpgSummary.TabIndex = 0;
            this.tpgSummary.Text = "Summary";
            this.tpgSummary.UseVisualStyleBackColor = true;
            // 
            // webSummary
            // 
            this.webSummary.AllowWebBrowserDrop = false;
            this.webSummary.Dock = System.Windows.Forms.DockStyle.Fill;
            this.webSummary.Location = new System.Drawing.Point(3, 28);
            this.webSummary.MinimumSize = new System.Drawing.Size(20, 20);
            this.webSummary.Name = "webSummary";
            this.webSummary.Size = new System.Drawing.Size(878, 254);
            this.webSummary.TabIndex = 1;
            this.webSummary.Url = new System.Uri("about:blank", System.UriKind.Absolute);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbResultsPrint,
            this.tsbResultsSave,
            this.toolStripSeparator6,
            this.toolStripSeparator5,
            this.tsbResultsShowError,
            this.tsbResultsShowWarn,
            this.tsbResultsShowInfo});
            this.toolStrip1.Location = new System.Drawing.Point(3, 3);
            this.toolStrip1.Name = "toolStrip1";
            this.toolStrip1.Size = new System.Drawing.Size(878, 25);
            this.toolStrip1.TabIndex = 0;
            this.toolStrip1.Text = "toolStrip1";
            // 
            // tsbResultsPrint
            // 
            this.tsbResultsPrint.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbResultsPrint.Image = global::iValidator.Properties.Resources.IconAppFilePrint;
            this.tsbResultsPrint.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbResultsPrint.Name = "tsbResultsPrint";
            this.tsbResultsPrint.Size = new System.Drawing.Size(23, 22);
            this.tsbResultsPrint.Text = "<print>";
            this.tsbResultsPrint.ToolTipText = "Print Summary";
            this.tsbResultsPrint.Click += new System.EventHandler(this.Handle_tsbResultsPrint_Click);
            // 
            // tsbResultsSave
            // 
            this.tsbResultsSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbResultsSave.Image = global::iValidator.Properties.Resources.IconAppSave;
            this.tsbResultsSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbResultsSave.Name = "tsbResultsSave";
            this.tsbResultsSave.Size = new System.Drawing.Size(23, 22);
            this.tsbResultsSave.Text = "<save>";
            this.tsbResultsSave.ToolTipText = "Save Summary to File";
            this.tsbResultsSave.Click += new System.EventHandler(this.Handle_tsbResultsSave_Click);
            // 
            // toolStripSeparator6
            // 
            this.toolStripSeparator6.Name = "toolStripSeparator6";
            this.toolStripSeparator6.Size = new System.Drawing.Size(6, 25);
            // 
            // toolStripSeparator5
            // 
            this.toolStripSeparator5.Name = "toolStripSeparator5";
            this.toolStripSeparator5.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbResultsShowError
            // 
            this.tsbResultsShowError.Checked = true;
            this.tsbResultsShowError.CheckOnClick = true;
            this.tsbResultsShowError.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbResultsShowError.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbResultsShowError.Image = global::iValidator.Properties.Resources.IconResultError;
            this.tsbResultsShowError.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbResultsShowError.Name = "tsbResultsShowError";
            this.tsbResultsShowError.Size = new System.Drawing.Size(23, 22);
            this.tsbResultsShowError.Text = "<error>";
            this.tsbResultsShowError.ToolTipText = "Include error checks in summary";
            this.tsbResultsShowError.Click += new System.EventHandler(this.Handle_tsbResultsShowErrorWarnInfo_Click);
            // 
            // tsbResultsShowWarn
            // 
            this.tsbResultsShowWarn.Checked = true;
            this.tsbResultsShowWarn.CheckOnClick = true;
            this.tsbResultsShowWarn.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbResultsShowWarn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbResultsShowWarn.Image = global::iValidator.Properties.Resources.IconResultWarn;
            this.tsbResultsShowWarn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbResultsShowWarn.Name = "tsbResultsShowWarn";
            this.tsbResultsShowWarn.Size = new System.Drawing.Size(23, 22);
            this.tsbResultsShowWarn.Text = "<warn>";
            this.tsbResultsShowWarn.ToolTipText = "Include warning checks in summary";
            this.tsbResultsShowWarn.Click += new System.EventHandler(this.Handle_tsbResultsShowErrorWarnInfo_Click);
            // 
            // tsbResultsShowInfo
            // 
            this.tsbResultsShowInfo.Checked = true;
            this.tsbResultsShowInfo.CheckOnClick = true;
            this.tsbResultsShowInfo.CheckState = System.Windows.Forms.CheckState.Checked;
            this.tsbResultsShowInfo.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbResultsShowInfo.Image = global::iValidator.Properties.Resources.IconResultInfo;
            this.tsbResultsShowInfo.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbResultsShowInfo.Name = "tsbResultsShowInfo";
            this.tsbResultsShowInfo.Size = new System.Drawing.Size(23, 22);
            this.tsbResultsShowInfo.Text = "<info>";
            this.tsbResultsShowInfo.ToolTipText = "Include informational checks in summary";
            this.tsbResultsShowInfo.Click += new System.EventHandler(this.Handle_tsbResultsShowErrorWarnInfo_Click);
            // 
            // pnlDetailTitle
            // 
            this.pnlDetailTitle.Controls.Add(this.lblDetailTitle);
            this.pnlDetailTitle.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlDetailTitle.Location = new System.Drawing.Point(0, 0);
            this.pnlDetailTitle.Name = "pnlDetailTitle";
            this.pnlDetailTitle.Size = new System.Drawing.Size(892, 23);
            this.pnlDetailTitle.TabIndex = 8;
            // 
            // lblDetailTitle
            // 
            this.lblDetailTitle.AutoSize = true;
            this.lblDetailTitle.Location = new System.Drawing.Point(6, 3);
            this.lblDetailTitle.Name = "lblDetailTitle";
            this.lblDetailTitle.Size = new System.Drawing.Size(76, 13);
            this.lblDetailTitle.TabIndex = 1;
            this.lblDetailTitle.Text = "<lblDetailTitle>";
            // 
            // pnlBody
            // 
            this.pnlBody.Controls.Add(this.pnlDetail);
            this.pnlBody.Controls.Add(this.splGraphViewer);
            this.pnlBody.Controls.Add(this.pnlGraph);
            this.pnlBody.Dock = System.Windows.Forms.DockStyle.Fill;
            this.pnlBody.Location = new System.Drawing.Point(273, 49);
            this.pnlBody.Name = "pnlBody";
            this.pnlBody.Size = new System.Drawing.Size(896, 667);
            this.pnlBody.TabIndex = 13;
            // 
            // splGraphViewer
            // 
            this.splGraphViewer.Dock = System.Windows.Forms.DockStyle.Top;
            this.splGraphViewer.Location = new System.Drawing.Point(0, 323);
            this.splGraphViewer.Name = "splGraphViewer";
            this.splGraphViewer.Size = new System.Drawing.Size(896, 6);
            this.splGraphViewer.TabIndex = 10;
            this.splGraphViewer.TabStop = false;
            // 
            // pnlGraph
            // 
            this.pnlGraph.Controls.Add(this.axGraph);
            this.pnlGraph.Controls.Add(this.tsVisio);
            this.pnlGraph.Controls.Add(this.pnlTitle);
            this.pnlGraph.Dock = System.Windows.Forms.DockStyle.Top;
            this.pnlGraph.Location = new System.Drawing.Point(0, 0);
            this.pnlGraph.Name = "pnlGraph";
            this.pnlGraph.Size = new System.Drawing.Size(896, 323);
            this.pnlGraph.TabIndex = 11;
            // 
            // axGraph
            // 
            this.axGraph.Dock = System.Windows.Forms.DockStyle.Fill;
            this.axGraph.Enabled = true;
            this.axGraph.Location = new System.Drawing.Point(0, 46);
            this.axGraph.Name = "axGraph";
            this.axGraph.OcxState = ((System.Windows.Forms.AxHost.State)(resources.GetObject("axGraph.OcxState")));
            this.axGraph.Size = new System.Drawing.Size(896, 277);
            this.axGraph.TabIndex = 8;
            // 
            // tsVisio
            // 
            this.tsVisio.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbVisioFindNode,
            this.toolStripSeparator3,
            this.tsbVisioZoomWholePage,
            this.tsbVisioZoomIn,
            this.tsbVisioZoomOut,
            this.toolStripSeparator2,
            this.tsbVisioSave});
            this.tsVisio.Location = new System.Drawing.Point(0, 21);
            this.tsVisio.Name = "tsVisio";
            this.tsVisio.Size = new System.Drawing.Size(896, 25);
            this.tsVisio.TabIndex = 7;
            this.tsVisio.Text = "toolStrip1";
            // 
            // tsbVisioFindNode
            // 
            this.tsbVisioFindNode.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVisioFindNode.Image = global::iValidator.Properties.Resources.IconAppVisioFindNode;
            this.tsbVisioFindNode.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbVisioFindNode.Name = "tsbVisioFindNode";
            this.tsbVisioFindNode.Size = new System.Drawing.Size(23, 22);
            this.tsbVisioFindNode.Text = "Find Selected Item";
            this.tsbVisioFindNode.Click += new System.EventHandler(this.Handle_tsbVisioFindNode_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            this.toolStripSeparator3.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbVisioZoomWholePage
            // 
            this.tsbVisioZoomWholePage.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVisioZoomWholePage.Image = global::iValidator.Properties.Resources.IconAppVisioViewWholePage;
            this.tsbVisioZoomWholePage.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbVisioZoomWholePage.Name = "tsbVisioZoomWholePage";
            this.tsbVisioZoomWholePage.Size = new System.Drawing.Size(23, 22);
            this.tsbVisioZoomWholePage.Text = "View Whole Page";
            this.tsbVisioZoomWholePage.ToolTipText = "View Whole Page (CTRL+W)";
            this.tsbVisioZoomWholePage.Click += new System.EventHandler(this.Handle_tsbVisioZoomWholePage_Click);
            // 
            // tsbVisioZoomIn
            // 
            this.tsbVisioZoomIn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVisioZoomIn.Image = global::iValidator.Properties.Resources.IconAppVisioZoomIn;
            this.tsbVisioZoomIn.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbVisioZoomIn.Name = "tsbVisioZoomIn";
            this.tsbVisioZoomIn.Size = new System.Drawing.Size(23, 22);
            this.tsbVisioZoomIn.Text = "Zoom In";
            this.tsbVisioZoomIn.ToolTipText = "Zoom In (CTRL+ SHIFT + LEFT MOUSE BUTTON)";
            this.tsbVisioZoomIn.Click += new System.EventHandler(this.Handle_tsbVisioZoomIn_Click);
            // 
            // tsbVisioZoomOut
            // 
            this.tsbVisioZoomOut.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVisioZoomOut.Image = global::iValidator.Properties.Resources.IconAppVisioZoomOut;
            this.tsbVisioZoomOut.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbVisioZoomOut.Name = "tsbVisioZoomOut";
            this.tsbVisioZoomOut.Size = new System.Drawing.Size(23, 22);
            this.tsbVisioZoomOut.Text = "Zoom Out";
            this.tsbVisioZoomOut.ToolTipText = "Zoom Out (CTRL+ SHIFT + RIGHT MOUSE BUTTON)";
            this.tsbVisioZoomOut.Click += new System.EventHandler(this.Handle_tsbVisioZoomOut_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            this.toolStripSeparator2.Size = new System.Drawing.Size(6, 25);
            // 
            // tsbVisioSave
            // 
            this.tsbVisioSave.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbVisioSave.Image = global::iValidator.Properties.Resources.IconAppSave;
            this.tsbVisioSave.ImageTransparentColor = System.Drawing.Color.Magenta;
            this.tsbVisioSave.Name = "tsbVisioSave";
            this.tsbVisioSave.Size = new System.Drawing.Size(23, 22);
            this.tsbVisioSave.Text = "Save Visio Diagram";
            this.tsbVisioSave.Click += new System.EventHandler(this.Handle_tsbVisioSave_Click);
            // 
            // cmsInfFile
            // 
            this.cmsInfFile.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiInfFileOpenContainingFolder,
            this.tsmiInfFileOpenInExternalEditor,
            this.toolStripMenuItem3,
            this.tsmiFileReload,
            this.tsmiFileFindPrimaryObject,
            this.tsmiFileCreatePortTraceDiagram});
            this.cmsInfFile.Name = "cmsInfFile";
            this.cmsInfFile.Size = new System.Drawing.Size(214, 120);
            // 
            // tsmiInfFileOpenContainingFolder
            // 
            this.tsmiInfFileOpenContainingFolder.Name = "tsmiInfFileOpenContainingFolder";
            this.tsmiInfFileOpenContainingFolder.Size = new System.Drawing.Size(213, 22);
            this.tsmiInfFileOpenContainingFolder.Text = "Open Containing Folder";
            this.tsmiInfFileOpenContainingFolder.Click += new System.EventHandler(this.Handle_tsmiInfFileOpenContainingFolder_Click);
            // 
            // tsmiInfFileOpenInExternalEditor
            // 
            this.tsmiInfFileOpenInExternalEditor.Name = "tsmiInfFileOpenInExternalEditor";
            this.tsmiInfFileOpenInExternalEditor.Size = new System.Drawing.Size(213, 22);
            this.tsmiInfFileOpenInExternalEditor.Text = "Open in External Editor";
            this.tsmiInfFileOpenInExternalEditor.Click += new System.EventHandler(this.Handle_tsmiInfFileOpenInExternalEditor_Click);
            // 
            // toolStripMenuItem3
            // 
            this.toolStripMenuItem3.Name = "toolStripMenuItem3";
            this.toolStripMenuItem3.Size = new System.Drawing.Size(210, 6);
            // 
            // tsmiFileReload
            // 
            this.tsmiFileReload.Enabled = false;
            this.tsmiFileReload.Name = "tsmiFileReload";
            this.tsmiFileReload.Size = new System.Drawing.Size(213, 22);
            this.tsmiFileReload.Text = "Reload File (not yet done)";
            // 
            // tsmiFileFindPrimaryObject
            // 
            this.tsmiFileFindPrimaryObject.Name = "tsmiFileFindPrimaryObject";
            this.tsmiFileFindPrimaryObject.Size = new System.Drawing.Size(213, 22);
            this.tsmiFileFindPrimaryObject.Text = "Find Primary Object";
            this.tsmiFileFindPrimaryObject.Click += new System.EventHandler(this.Handle_tsmiFileFindPrimaryObject_Click);
            // 
            // tsmiFileCreatePortTraceDiagram
            // 
            this.tsmiFileCreatePortTraceDiagram.Name = "tsmiFileCreatePortTraceDiagram";
            this.tsmiFileCreatePortTraceDiagram.Size = new System.Drawing.Size(213, 22);
            this.tsmiFileCreatePortTraceDiagram.Text = "Create Port Trace Diagram";
            this.tsmiFileCreatePortTraceDiagram.Click += new System.EventHandler(this.Handle_tsmiFileCreatePortTraceDiagram_Click);
            // 
            // frmApp
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1169, 738);
            this.Controls.Add(this.pnlBody);
            this.Controls.Add(this.splNavigator);
            this.Controls.Add(this.pnlNavigator);
            this.Controls.Add(this.tsApp);
            this.Controls.Add(this.msApp);
            this.Controls.Add(this.ssApp);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.MainMenuStrip = this.msApp;
            this.Name = "frmApp";
            this.Text = "Form1";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.Handle_frmApp_FormClosing);
            this.Load += new System.EventHandler(this.Handle_frmApp_Load);
            this.Shown += new System.EventHandler(this.Handle_frmApp_Shown);
            this.ssApp.ResumeLayout(false);
            this.ssApp.PerformLayout();
            this.msApp.ResumeLayout(false);
            this.msApp.PerformLayout();
            this.tsApp.ResumeLayout(false);
            this.tsApp.PerformLayout();
            this.pnlNavigator.ResumeLayout(false);
            this.pnlTitle.ResumeLayout(false);
            this.pnlTitle.PerformLayout();
            this.pnlDetail.ResumeLayout(false);
            this.tabApp.ResumeLayout(false);
            this.tpgSummary.ResumeLayout(false);
            this.tpgSummary.PerformLayout();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.pnlDetailTitle.ResumeLayout(false);
            this.pnlDetailTitle.PerformLayout();
            this.pnlBody.ResumeLayout(false);
            this.pnlGraph.ResumeLayout(false);
            this.pnlGraph.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.axGraph)).EndInit();
            this.tsVisio.ResumeLayout(false);
            this.tsVisio.PerformLayout();
            this.cmsInfFile.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.StatusStrip ssApp;
        private System.Windows.Forms.MenuStrip msApp;
        private System.Windows.Forms.ToolStrip tsApp;
        private System.Windows.Forms.ToolStripStatusLabel tsslLabel;
        private System.Windows.Forms.TreeView tvwApp;
        private System.Windows.Forms.Splitter splNavigator;
        private System.Windows.Forms.ToolStripMenuItem tsmiFile;
        private System.Windows.Forms.Panel pnlNavigator;
        private System.Windows.Forms.ImageList imgApp;
        private System.Windows.Forms.Panel pnlTitle;
        private System.Windows.Forms.Label lblTitle;
        private System.Windows.Forms.Panel pnlDetail;
        private System.Windows.Forms.TabControl tabApp;
        private System.Windows.Forms.Panel pnlDetailTitle;
        private System.Windows.Forms.Label lblDetailTitle;
        private System.Windows.Forms.Panel pnlBody;
        private System.Windows.Forms.Splitter splGraphViewer;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileCloseAll;
        private System.Windows.Forms.ToolStripButton tsbFileExportInformatica;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem1;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileExportInformatica;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileOpenFile;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem2;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileExit;
        private System.Windows.Forms.ToolStripProgressBar tspbProgress;
        private System.Windows.Forms.ToolStripButton tsbFileOpen;
        private System.Windows.Forms.ContextMenuStrip cmsInfFile;
        private System.Windows.Forms.ToolStripMenuItem tsmiInfFileOpenInExternalEditor;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileReload;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileFindPrimaryObject;
        private System.Windows.Forms.Panel pnlGraph;
        private AxMicrosoft.Office.Interop.VisOcx.AxDrawingControl axGraph;
        private System.Windows.Forms.ToolStrip tsVisio;
        private System.Windows.Forms.ToolStripButton tsbVisioSave;
        private System.Windows.Forms.ToolStripButton tsbVisioZoomWholePage;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton tsbVisioZoomIn;
        private System.Windows.Forms.ToolStripButton tsbVisioZoomOut;
        private System.Windows.Forms.ToolStripButton tsbVisioFindNode;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileClose;
        private System.Windows.Forms.ToolStripButton tsbFileClose;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelp;
        private System.Windows.Forms.ToolStripMenuItem tsmiHelpAbout;
        private System.Windows.Forms.ToolStripMenuItem tsmiFileCreatePortTraceDiagram;
        private System.Windows.Forms.ToolStripButton tsbDiagrams;
        private System.Windows.Forms.ToolStripButton tsbFileCloseAll;
        private System.Windows.Forms.ToolStripMenuItem tsmiInfFileOpenContainingFolder;
        private System.Windows.Forms.ToolStripSeparator toolStripMenuItem3;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator4;
        private System.Windows.Forms.TabPage tpgSummary;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.WebBrowser webSummary;
        private System.Windows.Forms.ToolStripButton tsbResultsShowError;
        private System.Windows.Forms.ToolStripButton tsbResultsShowWarn;
        private System.Windows.Forms.ToolStripButton tsbResultsShowInfo;
        private System.Windows.Forms.ToolStripButton tsbResultsPrint;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator6;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator5;
        private System.Windows.Forms.ToolStripButton tsbResultsSave;
    }
}
