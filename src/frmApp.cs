/*
 * Main window that loads export XML files into a lazily filled tree. For the selected node it
 * shows a drawing in an embedded Visio control, detail tabs built from the object's XML, and an
 * HTML summary of its check results. Files opened by dialog, by drop or through the export dialog
 * each become one root node. Selecting a node runs Handle_tvwApp_AfterSelect: it picks the mapping
 * or workflow to draw, reuses a cached .vsd in the app temp folder or builds a new one, then fills
 * the detail tabs and the summary. Tree and drawing selections follow each other in both
 * directions; two flags stop each side from echoing the other, and a timer delays the
 * drawing-to-tree direction. The Visio window, document, page and stencil are shared fields, set
 * in Load and read again whenever a cached drawing is loaded.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;
using System.Windows.Forms;

using iValidator.Core;
using iValidator.Core.Informatica;
using iValidator.Properties;

namespace iValidator
{
    public partial class frmApp : Form
    {
        /// <summary>
        /// Stencil master name and shape property cells that mark an object shape in a drawing;
        /// shapes are matched to tree items by the name and type read from these cells.
        /// </summary>
        private const string _MASTER_ENTITY = "Entity";
        private const string _PROPERTY_NAME = "Prop.Name";
        private const string _PROPERTY_TYPE = "Prop.Type";

        private const int WRAP_TEXT_LEN = 15;
        private const int WRAP_TEXT_LEN2 = 45;

        /// <summary>
        /// Created once in Load and reused for every export request, so its export results are read
        /// after each ShowDialog returns.
        /// </summary>
        private frmObjectDialog _frmObjectDialog;
        private frmOpenInformaticaXML _frmOpen;

        /// <summary>
        /// Visio objects shared by drawing, highlighting and saving. They are taken from the
        /// control in Load and taken again each time a cached drawing is loaded into the control.
        /// Page indexes are 1-based, so Pages[1] is the first page.
        /// </summary>
        private Microsoft.Office.Interop.Visio.Window _visWin;
        private Microsoft.Office.Interop.Visio.Application _visApp;
        private Microsoft.Office.Interop.Visio.Document _visDoc;
        private Microsoft.Office.Interop.Visio.Document _visStencil;
        private Microsoft.Office.Interop.Visio.Page _visPage;

        private string _vssFile = string.Empty;

        /// <summary>
        /// The mapping or workflow whose drawing state AfterSelect last settled, drawn or hidden;
        /// null makes the next selection decide again. It is compared by reference, so picking
        /// another child of the same parent skips the rebuild.
        /// </summary>
        private clsInfObjectBase _lastDisplayedObject;
        /// <summary>
        /// Set by the drawing-to-tree lookup just before it changes the tree selection, so the
        /// AfterSelect this triggers does not select the shape back in the drawing; AfterSelect
        /// clears it after one use.
        /// </summary>
        private bool _isCancel_VisioSelectObject;
        /// <summary>
        /// True while AfterSelect works, so selection changes it makes in the drawing are ignored
        /// by _visWin_SelectionChanged instead of starting the timer and selecting a tree node
        /// again.
        /// </summary>
        private bool _isCancel_visWin_SelectionChanged;

        //used for selection changed event to fire when click happens
        private Timer _tmrFindNode = new Timer();
        /// <summary>
        /// Cache path of the drawing now in the control, the temp folder plus the object's Guid and
        /// .vsd, or empty when there is none; the drawing is saved back to it before the control is
        /// reused or cleared.
        /// </summary>
        private string _thisDiagramName = string.Empty;

        public frmApp()
        {
            InitializeComponent();

            // 500 ms between a drawing selection change and the tree lookup; the tick handler
            // turns the timer off, so it fires once each time it is started.
            _tmrFindNode.Interval = 500;
            _tmrFindNode.Tick += new EventHandler(_tmrFindNode_Tick);
        }

        private void Handle_frmApp_Load(object sender, EventArgs e)
        {
            // Replaces the designer's placeholder caption with the application title.
            Text = clsApp.AppTitle;
            // Runs before any file can be opened, so the keyed icons exist before any tree node is
            // added.
            usrLoadIconsFromResources();
            _frmObjectDialog = new frmObjectDialog();

            // Window, application, document and first page are read in this order, each from the
            // one before it.
            _visWin = axGraph.Window;
            _visApp = _visWin.Application;
            _visDoc = _visWin.Document;
            _visPage = _visDoc.Pages[1];

            // The stencil ships beside the executable; FormClosing closes it by this name.
            _vssFile = Path.Combine(Path.GetDirectoryName(GetType().Assembly.Location), "iValidator.vss");
            // The opened stencil is later handed to the diagram builder forms as usrVisioStencil.
            _visStencil = _visApp.Documents.Open(_vssFile);
            // Drawing selection changes start the find-node timer unless AfterSelect has set its
            // cancel flag.
            _visWin.SelectionChanged += new Microsoft.Office.Interop.Visio.EWindow_SelectionChangedEventHandler(_visWin_SelectionChanged);

            // The panes show once a node is selected.
            pnlGraph.Visible = false;
            splGraphViewer.Visible = false;
            pnlDetail.Visible = false;
        }

        private void Handle_frmApp_Shown(object sender, EventArgs e)
        {
            //
            // set AboutFormAtStartup based on app executable timestamp
            //

            FileInfo fi = new FileInfo(Application.ExecutablePath);
            // Fourteen-digit stamp of the executable's last write time; a stamp different from the
            // stored one means the executable file has changed since the last start.
            string timestamp = fi.LastWriteTime.ToString("yyyyMMddHHmmss");

            // About is shown either when the setting asks for it at every start or when the stamp
            // differs; the new stamp is stored only after the form closes, so a changed executable
            // shows it once.
            if (clsAppSettings.Application_ShowAboutFormAtStartup || clsAppSettings.Application_ExecutableTimestamp != timestamp)
            {
                using (frmAbout frm = new frmAbout())
                {
                    frm.ShowDialog(this);
                }

                clsAppSettings.Application_ExecutableTimestamp = timestamp;
            }
        }

        /// <summary>
        /// Builds the tree's image list by key. Each object icon gets a plain, a Shortcut and a
        /// Reusable form, and each of these gets Error, Info, Pass and Warn overlay forms. For
        /// TEMPIconInformaticaMapping the final keys are IconInformaticaMapping,
        /// IconInformaticaMappingShortcut and IconInformaticaMappingReusable, each also with the
        /// four result suffixes: 15 keys in all.
        /// </summary>
        private void usrLoadIconsFromResources()
        {
            Bitmap bmp;

            //
            // app icons
            //

            bmp = Resources.IconAppFolder.ToBitmap();
            imgApp.Images.Add("IconAppFolder", bmp);

            bmp = Resources.IconInformaticaFile.ToBitmap();
            imgApp.Images.Add("IconInformaticaFile", bmp);

            //
            // informatica object icons
            //

            bmp = Resources.IconInformaticaUnknown.ToBitmap();
            // One unknown-object bitmap is stored under two keys, so both unknown kinds share one
            // picture and both get the later variants.
            imgApp.Images.Add("TEMPIconInformaticaUnknown", bmp);
            imgApp.Images.Add("TEMPIconInformaticaTransUnknown", bmp);

            bmp = Resources.IconInformaticaFolder.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaFolder", bmp);

            bmp = Resources.IconInformaticaFolderShared.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaFolderShared", bmp);

            bmp = Resources.IconInformaticaMapping.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaMapping", bmp);

            bmp = Resources.IconInformaticaMapplet.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaMapplet", bmp);

            bmp = Resources.IconInformaticaRepository.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaRepository", bmp);

            bmp = Resources.IconInformaticaSession.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaSession", bmp);

            bmp = Resources.IconInformaticaSource.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaSource", bmp);

            bmp = Resources.IconInformaticaTaskAssignment.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTaskAssignment", bmp);

            bmp = Resources.IconInformaticaTaskCommand.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTaskCommand", bmp);

            bmp = Resources.IconInformaticaTaskControl.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTaskControl", bmp);

            bmp = Resources.IconInformaticaTaskDecision.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTaskDecision", bmp);

            bmp = Resources.IconInformaticaTaskEmail.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTaskEmail", bmp);

            bmp = Resources.IconInformaticaTaskEventRaise.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTaskEventRaise", bmp);

            bmp = Resources.IconInformaticaTaskEventWait.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTaskEventWait", bmp);

            bmp = Resources.IconInformaticaTaskStart.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTaskStart", bmp);

            bmp = Resources.IconInformaticaTaskTimer.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTaskTimer", bmp);

            bmp = Resources.IconInformaticaTarget.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTarget", bmp);

            bmp = Resources.IconInformaticaTransAggregator.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransAggregator", bmp);

            bmp = Resources.IconInformaticaTransCustomTransformation.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransCustomTransformation", bmp);

            bmp = Resources.IconInformaticaTransExpression.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransExpression", bmp);

            bmp = Resources.IconInformaticaTransFilter.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransFilter", bmp);

            bmp = Resources.IconInformaticaTransInput.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransInput", bmp);

            bmp = Resources.IconInformaticaTransJoiner.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransJoiner", bmp);

            bmp = Resources.IconInformaticaTransLookup.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransLookup", bmp);

            bmp = Resources.IconInformaticaTransMidstreamXMLGenerator.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransMidstreamXMLGenerator", bmp);

            bmp = Resources.IconInformaticaTransMidstreamXMLParser.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransMidstreamXMLParser", bmp);

            bmp = Resources.IconInformaticaTransNormalizer.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransNormalizer", bmp);

            bmp = Resources.IconInformaticaTransOutput.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransOutput", bmp);

            bmp = Resources.IconInformaticaTransRank.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransRank", bmp);

            bmp = Resources.IconInformaticaTransRouter.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransRouter", bmp);

            bmp = Resources.IconInformaticaTransSequenceGenerator.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransSequenceGenerator", bmp);

            bmp = Resources.IconInformaticaTransSorter.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransSorter", bmp);

            bmp = Resources.IconInformaticaTransSourceQualifierApp.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransSourceQualifierApp", bmp);

            bmp = Resources.IconInformaticaTransSourceQualifierAppMultiGroup.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransSourceQualifierAppMultiGroup", bmp);

            bmp = Resources.IconInformaticaTransSourceQualifier.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransSourceQualifier", bmp);

            bmp = Resources.IconInformaticaTransSourceQualifierMQSeries.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransSourceQualifierMQSeries", bmp);

            bmp = Resources.IconInformaticaTransSourceQualifierXML.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransSourceQualifierXML", bmp);

            bmp = Resources.IconInformaticaTransStoredProcedure.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransStoredProcedure", bmp);

            bmp = Resources.IconInformaticaTransTransactionControl.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransTransactionControl", bmp);

            bmp = Resources.IconInformaticaTransUnion.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransUnion", bmp);

            bmp = Resources.IconInformaticaTransUpdateStrategy.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaTransUpdateStrategy", bmp);

            bmp = Resources.IconInformaticaUDF.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaUDF", bmp);

            bmp = Resources.IconInformaticaWorkflow.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaWorkflow", bmp);

            bmp = Resources.IconInformaticaWorklet.ToBitmap();
            imgApp.Images.Add("TEMPIconInformaticaWorklet", bmp);

            //
            // first add grayscale icons
            //

            foreach (string key in imgApp.Images.Keys)
            {
                // The enumerated key list is taken before the loop, so images added inside it are
                // not visited again. A "TEMP" colour icon yields a grayscale copy under the key
                // without the prefix, for example "TEMPIconInformaticaMapping" gives a gray
                // "IconInformaticaMapping". App icons are re-added unchanged. The indexer returns a
                // copy and the list copies what is added, so the bitmaps here are disposed.
                bmp = (Bitmap)imgApp.Images[key];

                if (key.StartsWith("TEMP"))
                {
                    using (Bitmap gray = clsUtility.GrayScaleBitmap(bmp))
                    {
                        imgApp.Images.Add(key.Substring(4), gray);
                    }
                }
                else
                {
                    imgApp.Images.Add(key, bmp);
                }
                bmp.Dispose();
            }

            //
            // next add  informatica object shortcut icons having overlay icons
            //

            foreach (string key in imgApp.Images.Keys)
            {
                bmp = (Bitmap)imgApp.Images[key];
                // Every key gets a Shortcut form, TEMP keys included; those colour forms start
                // with TEMP and disappear with the TEMP removal below.
                usrDrawOverlay(bmp, Resources.IconOverlayShortcut);
                imgApp.Images.Add(string.Format("{0}Shortcut", key), bmp);
                bmp.Dispose();
            }

            //
            // next add informatica object reusable icons having overlay icons (that aren't shortcuts, replaced by reference to parent in overlay)
            //

            foreach (string key in imgApp.Images.Keys)
            {
                // Skipping Shortcut keys means no icon carries both overlays;
                // IconAppFolderShortcut, for example, gets no Reusable form.
                if (key.EndsWith("Shortcut")) { continue; }
                bmp = (Bitmap)imgApp.Images[key];
                usrDrawOverlay(bmp, Resources.IconOverlayReusable);
                imgApp.Images.Add(string.Format("{0}Reusable", key), bmp);
                bmp.Dispose();
            }

            //
            // remove temp icons
            //

            foreach (string key in imgApp.Images.Keys)
            {
                // Runs before the result loop, so the colour sources never get result forms; the
                // keys left hold the grayscale pictures and their overlaid forms.
                if (key.StartsWith("TEMP"))
                {
                    imgApp.Images.RemoveByKey(key);
                }
            }

            //
            // next add result icons for loaded informatica icons (informatica icons must exist without overlay)
            //

            foreach (string key in imgApp.Images.Keys)
            {
                // Each remaining key yields four result forms, each drawn on a fresh copy:
                // IconInformaticaMappingShortcut gains IconInformaticaMappingShortcutError,
                // ...Info, ...Pass and ...Warn.
                bmp = (Bitmap)imgApp.Images[key];
                usrDrawOverlay(bmp, Resources.IconOverlayResultError);
                imgApp.Images.Add(string.Format("{0}Error", key), bmp);
                bmp.Dispose();

                bmp = (Bitmap)imgApp.Images[key];
                usrDrawOverlay(bmp, Resources.IconOverlayResultInfo);
                imgApp.Images.Add(string.Format("{0}Info", key), bmp);
                bmp.Dispose();

                bmp = (Bitmap)imgApp.Images[key];
                usrDrawOverlay(bmp, Resources.IconOverlayResultPass);
                imgApp.Images.Add(string.Format("{0}Pass", key), bmp);
                bmp.Dispose();

                bmp = (Bitmap)imgApp.Images[key];
                usrDrawOverlay(bmp, Resources.IconOverlayResultWarn);
                imgApp.Images.Add(string.Format("{0}Warn", key), bmp);
                bmp.Dispose();
            }
        }

        /// <summary>
        /// Draws the overlay unscaled at the top-left corner of bmp, disposing the overlay and
        /// what the drawing takes.
        /// </summary>
        private void usrDrawOverlay(Bitmap bmp, Icon overlay)
        {
            using (overlay)
            using (Bitmap overlayBitmap = overlay.ToBitmap())
            using (Graphics g = Graphics.FromImage(bmp))
            {
                // Draws on bmp in place; callers pass a copy read from the image list and add that
                // copy back under a new key.
                g.DrawImageUnscaled(overlayBitmap, 0, 0);
            }
        }

        private void Handle_tsmiFileExit_Click(object sender, EventArgs e)
        {
            // Application.Exit raises FormClosing, so the stencil and temp folder cleanup still
            // runs.
            Application.Exit();
        }

        private void Handle_frmApp_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Closes the stencil opened in Load, looked up among the open documents by its full
            // path.
            _visApp.Documents[_vssFile].Close();

            if (Directory.Exists(clsApp.AppTempFolder))
            {
                // Deleting the temp folder with its contents discards every cached drawing, so the
                // next run builds each drawing again.
                Directory.Delete(clsApp.AppTempFolder, true);
            }
        }

        /// <summary>
        /// Each status, cursor and progress helper below makes its change and then pumps the
        /// message queue with DoEvents, so the change paints while long work goes on in the UI
        /// thread; queued input can also run at that point.
        /// </summary>
        public void usrSetStatusBarText(string text)
        {
            tsslLabel.Text = text;
            Application.DoEvents();
        }

        public void usrClearStatusBarText()
        {
            tsslLabel.Text = string.Empty;
            Application.DoEvents();
        }

        public void usrSetWaitCursor()
        {
            this.Cursor = Cursors.WaitCursor;
            Application.DoEvents();
        }

        public void usrClearWaitCursor()
        {
            this.Cursor = Cursors.Default;
            Application.DoEvents();
        }

        public void usrProgressBarShow(int maximum)
        {
            tspbProgress.Visible = true;
            tspbProgress.Minimum = 0;
            // Maximum is one above the item count: for 3 files it is 4 and usrProgressBarUpdate
            // receives 1, 2 and 3, all within range; for 0 files it is 1 and no update follows.
            tspbProgress.Maximum = maximum + 1;
            tspbProgress.Value = 0;
            Application.DoEvents();
        }

        public void usrProgressBarHide()
        {
            tspbProgress.Visible = false;
            Application.DoEvents();
        }

        public void usrProgressBarUpdate(int value)
        {
            // value must lie between 0 and the Maximum set by usrProgressBarShow, because the
            // progress bar rejects values outside that range.
            tspbProgress.Value = value;
            Application.DoEvents();
        }

        /// <summary>
        /// Lets the user pick one or more files, remembers the first file's folder as the next
        /// starting folder, and loads the picks through usrOpenFiles; a cancelled dialog loads
        /// nothing.
        /// </summary>
        private void Handle_tsmiFileOpenFile_Click(object sender, EventArgs e)
        {
            string[] files;
            using (OpenFileDialog dlg = new OpenFileDialog())
            {
                dlg.CheckFileExists = true;
                dlg.Multiselect = true;
                dlg.ShowReadOnly = false;
                dlg.InitialDirectory = clsAppSettings.Application_OpenFileFolder;
                dlg.RestoreDirectory = true;
                dlg.Filter = "xml files|*.xml|all files|*.*";
                dlg.FilterIndex = 0;

                if (dlg.ShowDialog(this) != DialogResult.OK) { return; }

                files = dlg.FileNames;
                FileInfo fi = new FileInfo(files[0]);
                clsAppSettings.Application_OpenFileFolder = fi.DirectoryName;
            }

            usrOpenFiles(files);
        }

        /// <summary>
        /// Returns every file under folder and its subfolders, with no filter on extension; a
        /// folder's own files come before those of its subfolders.
        /// </summary>
        private List<string> usrGetFolderFiles(string folder)
        {
            DirectoryInfo di = new DirectoryInfo(folder);
            List<string> files = new List<string>();

            usrGetFolderFilesRecursive(di, files);

            return files;
        }

        private void usrGetFolderFilesRecursive(DirectoryInfo folder, List<string> fileList)
        {
            foreach (FileInfo fi in folder.GetFiles())
            {
                fileList.Add(fi.FullName);
            }

            foreach (DirectoryInfo di in folder.GetDirectories())
            {
                usrGetFolderFilesRecursive(di, fileList);
            }
        }

        /// <summary>
        /// Wraps one path in an array so a single load goes through the same steps, including
        /// selecting the new node.
        /// </summary>
        public void usrOpenFile(string file)
        {
            string[] files = new string[] { file };
            usrOpenFiles(files);
        }

        /// <summary>
        /// Loads paths that may be files or folders, one root node per export file, reporting each
        /// failure and going on with the rest.
        /// </summary>
        public void usrOpenFiles(string[] files)
        {
            usrSetWaitCursor();

            //
            // before looping load all files in folders
            //

            List<string> filesWithFoldersExpanded = new List<string>();

            // A folder adds all of its files at any depth, while a direct path is kept only if it
            // ends in .xml in any case. For a folder holding x.xml and y.txt, plus direct paths
            // b.xml and c.txt, the list is x.xml, y.txt, b.xml; y.txt is then left to the
            // export-file check.
            for (int i = 0; i < files.Length; i++)
            {
                if (Directory.Exists(files[i]))
                {
                    foreach (string item in usrGetFolderFiles(files[i]))
                    {
                        filesWithFoldersExpanded.Add(item);
                    }
                }
                else if (files[i].ToLower().EndsWith(".xml"))
                {
                    filesWithFoldersExpanded.Add(files[i]);
                }
            }

            // The expanded list replaces the argument, so the progress count and the single-file
            // check below use the expanded number of files.
            files = new string[filesWithFoldersExpanded.Count];

            for (int i = 0; i < filesWithFoldersExpanded.Count; i++)
            {
                files[i] = filesWithFoldersExpanded[i];
            }

            int count = 0;

            usrProgressBarShow(files.Length);

            clsTreeNodeObject tno = null;

            foreach (string file in files)
            {
                count++;

                usrSetStatusBarText(string.Format("Loading file {0} of {1}: {2}", count, files.Length, file));
                usrProgressBarUpdate(count);

                try
                {
                    // Files that fail the export check are passed over with no node and no
                    // message.
                    if (clsUtility.IsInformaticaExportFile(file))
                    {
                        // A root whose tooltip equals this path exactly is removed first, so
                        // opening a file again replaces its node instead of adding a second; the
                        // loop stops at the first match because Remove changes the collection
                        // being enumerated.
                        foreach (TreeNode node in tvwApp.Nodes)
                        {
                            if (node.ToolTipText.Equals(file))
                            {
                                tvwApp.Nodes.Remove(node);
                                break;
                            }
                        }

                        tno = new clsTreeNodeObject(new clsInfFile(file), true);
                        // The full path kept in the tooltip is what later loads compare against.
                        tno.ToolTipText = file;

                        clsUtility.InsertSortedNode(tvwApp.Nodes, tno);
                    }
                }
                catch (Exception ex)
                {
                    // The message names the file, and the loop goes on with the next one.
                    clsApp.HandleError(string.Format("File Open Error: \n\n{0}", file), ex, this);
                }
            }

            // Bar, cursor and status text are reset before the single-file selection below, which
            // runs AfterSelect with its own wait cursor.
            usrProgressBarHide();
            usrClearWaitCursor();
            usrClearStatusBarText();

            // A new node is selected only when the expanded list held exactly one file and it
            // loaded; tno holds the last node created, so with several files nothing is selected.
            if (files.Length == 1 && tno != null)
            {
                tvwApp.SelectedNode = tno;
            }
        }

        private void Handle_tsmiFileExportInformatica_Click(object sender, EventArgs e)
        {
            // Forwards to the toolbar handler so the menu item and the button behave the same.
            Handle_tsbFileExportInformatica_Click(null, null);
        }

        private void Handle_tsbFileExportInformatica_Click(object sender, EventArgs e)
        {
            if (_frmObjectDialog.ShowDialog(this) != DialogResult.OK) { return; }

            // Only successful exports are opened, each through its own usrOpenFile call, so each
            // gets its own progress cycle and the last one loaded ends up selected.
            foreach (clsExportItem item in _frmObjectDialog.usrExportInfo.Items)
            {
                if (!item.IsExportSuccess) { continue; }
                usrOpenFile(item.ExportFile);
            }
        }

        private void Handle_tvwApp_DragEnter(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) { return; }
            // Only file drops get the Copy effect; DragDrop checks the format again before reading
            // the paths.
            e.Effect = DragDropEffects.Copy;
        }

        private void Handle_tvwApp_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) { return; }
            try
            {
                // Dropped paths may be folders; usrOpenFiles expands them.
                usrOpenFiles((string[])e.Data.GetData(DataFormats.FileDrop));
            }
            catch (Exception ex)
            {
                clsApp.HandleError("File Drop Error", ex, this);
            }
        }

        private void Handle_tsmiFileCloseAll_Click(object sender, EventArgs e)
        {
            tvwApp.Nodes.Clear();
            // Null arguments take AfterSelect's reset branch, which saves and clears the drawing,
            // hides the panes and empties the tabs and summary.
            Handle_tvwApp_AfterSelect(null, null);
        }

        private void Handle_tsbFileClose_Click(object sender, EventArgs e)
        {
            Handle_tsmiFileClose_Click(null, null);
        }

        private void Handle_tsmiFileClose_Click(object sender, EventArgs e)
        {
            if (tvwApp.SelectedNode == null) { return; }
            TreeNode tnd = tvwApp.SelectedNode;

            // Climbs to the root, so closing any node inside a file closes the whole file.
            while (tnd.Parent != null)
            {
                tnd = tnd.Parent;
            }

            tvwApp.Nodes.Remove(tnd);

            // When the last root goes, AfterSelect is called with nulls to clear the panes.
            if (tvwApp.Nodes.Count == 0)
            {
                Handle_tvwApp_AfterSelect(null, null);
            }
        }

        private void Handle_tvwApp_AfterExpand(object sender, TreeViewEventArgs e)
        {
            // Lazy loading: a node not yet loaded has one child with empty text as a marker. The
            // marker is removed, the label shows a loading suffix while Populate fills the real
            // children, and the finally block restores the label even when Populate throws. Nodes
            // already loaded return here. usrFindNode also calls this handler directly.
            if (!e.Node.FirstNode.Text.Equals(string.Empty)) { return; }

            e.Node.FirstNode.Remove();

            string label = e.Node.Text;

            try
            {
                Cursor = Cursors.WaitCursor;
                e.Node.Text = string.Format("{0} (loading ...)", e.Node.Text);
                // Paints the loading label before the blocking Populate call.
                Application.DoEvents();

                ((clsTreeNodeObject)e.Node).Populate();
            }
            catch (Exception ex)
            {
                clsApp.HandleError(string.Format("Error While Expanding {0}", label), ex, this);
            }
            finally
            {
                e.Node.Text = label;
                Cursor = Cursors.Default;
            }
        }

        private void Handle_tvwApp_AfterSelect(object sender, TreeViewEventArgs e)
        {
            try
            {
                // The wait cursor is cleared in the finally block on every exit, the early reset
                // return included.
                usrSetWaitCursor();

                // Stays true through the drawing work below, so shape selections made here do not
                // start the find-node timer; it is set false near the end of the try block.
                _isCancel_visWin_SelectionChanged = true;

                // Null arguments, a null node or a plain TreeNode reset everything: the open
                // drawing is saved to its cache, page 1 is replaced, the panes are hidden, the
                // tabs after Summary are removed and the summary is blanked. Close and Close All
                // call it this way.
                if (e == null || e.Node == null || !(e.Node is clsTreeNodeObject))
                {
                    _lastDisplayedObject = null;

                    if (_thisDiagramName.Length > 0)
                    {
                        _visDoc.SaveAs(_thisDiagramName);
                        _thisDiagramName = string.Empty;
                    }

                    //remove old page
                    _visDoc.Pages[1].Delete(1);

                    //set current page
                    _visPage = _visDoc.Pages[1];

                    pnlGraph.Visible = false;
                    splGraphViewer.Visible = false;

                    pnlDetail.Visible = false;

                    //removes cache tabs
                    for (int i = tabApp.TabPages.Count - 1; i > 0; i--)
                    {
                        // Runs from the last tab down to index 1, keeping tab 0 (Summary) and
                        // keeping the remaining indexes valid while removing.
                        tabApp.TabPages.RemoveAt(i);
                    }

                    //clear report window
                    webSummary.Navigate("about:blank");

                    lblTitle.Text = string.Empty;
                    lblDetailTitle.Text = string.Empty;

                    return;
                }

                clsInfObjectBase iobj = (e.Node as clsTreeNodeObject).usrInformaticaObject;

                // Chooses the object whose drawing suits the selection: an instance shows its
                // parent, a task shortcut its base object, a task instance its parent, and
                // anything else itself; selecting an instance inside a mapping therefore draws
                // that mapping.
                clsInfObjectBase ioGraph;
                if (iobj is clsInfInstance)
                {
                    ioGraph = iobj.Parent;
                }
                else if (iobj.ObjectType == ObjectTypeEnum.TASK && iobj.IsShortCut)
                {
                    ioGraph = iobj.BaseObject;
                }
                else if (iobj is clsInfTaskInstance)
                {
                    ioGraph = iobj.Parent;
                }
                else
                {
                    ioGraph = iobj;
                }

                // Reference comparison: picking another instance of the mapping already drawn
                // skips the rebuild and only refreshes the detail and the highlight.
                if (ioGraph != _lastDisplayedObject)
                {
                    //need to rebuild diagram
                    string file = string.Empty;

                    // Walks up from the node to the nearest clsInfFile ancestor to get the export
                    // path passed to the builder forms; file stays empty if none is found.
                    TreeNode node = e.Node;
                    while (node != null)
                    {
                        if (node is clsTreeNodeObject)
                        {
                            if ((node as clsTreeNodeObject).usrInformaticaObject is clsInfFile)
                            {
                                file = ((node as clsTreeNodeObject).usrInformaticaObject as clsInfFile).File;
                                break;
                            }
                        }

                        node = node.Parent;
                    }


                    // Writes the current drawing back to its cache file before the control is
                    // given another one.
                    if (_thisDiagramName.Length > 0)
                    {
                        _visDoc.SaveAs(_thisDiagramName);
                        _thisDiagramName = string.Empty;
                    }

                    // Mappings and workflows are drawn only while the diagram button is checked;
                    // in every other case the drawing pane is hidden.
                    if (ioGraph is clsInfMapping && tsbDiagrams.Checked)
                    {
                        // One cache file per object Guid: a file found there is loaded as it is,
                        // otherwise the page is built and saved there, so selecting the object
                        // again reuses its first drawing.
                        _thisDiagramName = string.Format("{0}\\{1}.vsd", clsApp.AppTempFolder, ioGraph.Guid);

                        //
                        // draw diagram or load from existing
                        //

                        if (File.Exists(_thisDiagramName))
                        {
                            // Assigning Src loads the cached file into the control, after which
                            // the window, application, document and page are read again.
                            axGraph.Src = _thisDiagramName;

                            // needed to setup visio app variables where
                            // some cannot be get from the axGraph object
                            _visWin = axGraph.Window;
                            _visApp = _visWin.Application;
                            _visDoc = _visWin.Document;
                            _visPage = _visDoc.Pages[1];
                        }
                        else
                        {
                            // Builds on page 1 of the current document through a modal builder
                            // form, then saves under the cache name.
                            usrBuildMappingGraphVisio(file, ioGraph as clsInfMapping, true);
                            _visDoc.SaveAs(_thisDiagramName);
                        }



                        lblTitle.Text = e.Node.Text;
                        // On the first drawing after being hidden, the pane and splitter are
                        // shown; BringToFront changes the splitter's z-order, which decides the
                        // order in which docked controls are laid out.
                        if (!pnlGraph.Visible)
                        {
                            pnlGraph.Visible = true;
                            splGraphViewer.Visible = true;

                            splGraphViewer.BringToFront();
                        }

                        Refresh();
                    }
                    else if (ioGraph is clsInfWorkflow && tsbDiagrams.Checked)
                    {
                        // Same cache-or-build steps as the mapping branch, using the workflow
                        // builder.
                        _thisDiagramName = string.Format("{0}\\{1}.vsd", clsApp.AppTempFolder, ioGraph.Guid);

                        //
                        // draw diagram or load from existing
                        //

                        if (File.Exists(_thisDiagramName))
                        {
                            axGraph.Src = _thisDiagramName;

                            // needed to setup visio app variables where
                            // some cannot be get from the axGraph object
                            _visWin = axGraph.Window;
                            _visApp = _visWin.Application;
                            _visDoc = _visWin.Document;
                            _visPage = _visDoc.Pages[1];
                        }
                        else
                        {
                            usrBuildWorkflowGraphVisio(file, ioGraph as clsInfWorkflow, true);
                            _visDoc.SaveAs(_thisDiagramName);
                        }

                        lblTitle.Text = e.Node.Text;
                        if (!pnlGraph.Visible)
                        {
                            pnlGraph.Visible = true;
                            splGraphViewer.Visible = true;

                            splGraphViewer.BringToFront();
                        }

                        Refresh();
                    }
                    else
                    {
                        // hide visio diagram
                        pnlGraph.Visible = false;
                        splGraphViewer.Visible = false;
                    }

                    // Recorded even when nothing is drawn, so choosing more children of the same
                    // object skips this block.
                    _lastDisplayedObject = ioGraph;
                }

                //
                // build detail related to selected object
                //

                usrBuildDetail(iobj);

                //
                // highlight selected item in visio diagram
                //

                if (_isCancel_VisioSelectObject)
                {
                    // One-shot: the selection came from the drawing, where the shape is already
                    // selected, so it is left as it is.
                    _isCancel_VisioSelectObject = false;
                }
                else if (iobj is clsInfInstance)
                {
                    clsInfInstance iinst = iobj as clsInfInstance;

                    foreach (Microsoft.Office.Interop.Visio.Shape shape in _visPage.Shapes)
                    {
                        // Takes the first Entity shape whose Name and Type cell formulas, with
                        // quotes trimmed, match the instance's name and transformation type; a
                        // formula reading "abc" in quotes compares as abc. The first match is
                        // selected and the loop stops.
                        if (shape.Master.Name == _MASTER_ENTITY && shape[_PROPERTY_NAME].Formula.Trim(new char[] { '\"' }).Equals(iinst.Name) && shape[_PROPERTY_TYPE].Formula.Trim(new char[] { '\"' }).Equals(iinst.TransformationTypeAsString))
                        {
                            Microsoft.Office.Interop.Visio.Selection sel = _visPage.CreateSelection(Microsoft.Office.Interop.Visio.VisSelectionTypes.visSelTypeSingle, Microsoft.Office.Interop.Visio.VisSelectMode.visSelModeSkipSuper, shape);
                            _visWin.Selection = sel;
                            _visApp.DoCmd((short)Microsoft.Office.Interop.Visio.VisUICmds.visCmdZoomOut);
                            _visApp.DoCmd((short)Microsoft.Office.Interop.Visio.VisUICmds.visCmdZoomIn);
                            break;
                        }
                    }
                }
                else if (iobj is clsInfTaskInstance)
                {
                    clsInfTaskInstance iinst = iobj as clsInfTaskInstance;

                    foreach (Microsoft.Office.Interop.Visio.Shape shape in _visPage.Shapes)
                    {
                        // Same search for task instances, comparing the type cell with TaskType.
                        if (shape.Master.Name == _MASTER_ENTITY && shape[_PROPERTY_NAME].Formula.Trim(new char[] { '\"' }).Equals(iinst.Name) && shape[_PROPERTY_TYPE].Formula.Trim(new char[] { '\"' }).Equals(iinst.TaskType))
                        {
                            Microsoft.Office.Interop.Visio.Selection sel = _visPage.CreateSelection(Microsoft.Office.Interop.Visio.VisSelectionTypes.visSelTypeSingle, Microsoft.Office.Interop.Visio.VisSelectMode.visSelModeSkipSuper, shape);
                            _visWin.Selection = sel;
                            _visApp.DoCmd((short)Microsoft.Office.Interop.Visio.VisUICmds.visCmdZoomOut);
                            _visApp.DoCmd((short)Microsoft.Office.Interop.Visio.VisUICmds.visCmdZoomIn);
                            break;
                        }
                    }
                }

                _isCancel_visWin_SelectionChanged = false;
            }
            finally
            {
                usrClearWaitCursor();
            }
        }

        private void usrBuildDetail(clsInfObjectBase iobj)
        {
            //grids holds references to all datagrids on tabpages for color coding at end
            clsDataGridView dgv = null;
            TabPage tpg = null;

            // Paired with clsUtility.UnlockWindowUpdate at the end of the method; the whole tab
            // rebuild runs between the two calls.
            clsUtility.LockWindowUpdate(pnlDetail);

            lblDetailTitle.Text = iobj.Name;

            //
            // remove tabpages
            //

            for (int i = tabApp.TabPages.Count - 1; i > 0; i--)
            {
                tabApp.TabPages.RemoveAt(i);
            }

            //
            // clear report
            //

            webSummary.Navigate("about:blank");

            //
            // add tabpages and tables from XML
            //

            List<clsDataGridView> grids = new List<clsDataGridView>();

            // Files get only the Summary tab. Every other object gets a Dependencies text tab and
            // one grid tab per table from its XML. Then come tabs for related objects: an
            // instance's associated object, a mapplet's ports, a shortcut's base object, a task
            // instance's session configuration, SQL override text and instance connections. Each
            // grid goes into grids for the colouring pass.
            if (!(iobj is clsInfFile))
            {
                tpg = new TabPage("Dependencies");
                RichTextBox rtbXML = new RichTextBox();
                tpg.Controls.Add(rtbXML);
                rtbXML.Dock = DockStyle.Fill;
                rtbXML.ReadOnly = true;
                rtbXML.BackColor = SystemColors.Window;
                rtbXML.Font = new Font("Courier New", 10);

                tabApp.TabPages.Add(tpg);

                rtbXML.Text = iobj.Dependencies;

                // BuildDetail turns the XML node into tables; each table name becomes its tab
                // title until the renaming pass below.
                foreach (DataTable table in clsUtility.BuildDetail(iobj.XmlNode).Tables)
                {
                    tpg = new TabPage(table.TableName);
                    dgv = new clsDataGridView();
                    grids.Add(dgv);
                    tpg.Controls.Add(dgv);
                    dgv.Dock = DockStyle.Fill;
                    tabApp.TabPages.Add(tpg);

                    dgv.usrLoadDataTable(table);
                }

                if (iobj is clsInfInstance)
                {
                    clsInfInstance inst = iobj as clsInfInstance;

                    if (inst.AssociatedObject != null)
                    {
                        foreach (DataTable table in clsUtility.BuildDetail(inst.AssociatedObject.XmlNode).Tables)
                        {
                            tpg = new TabPage(table.TableName);
                            dgv = new clsDataGridView();
                            grids.Add(dgv);
                            tpg.Controls.Add(dgv);
                            dgv.Dock = DockStyle.Fill;
                            tabApp.TabPages.Add(tpg);

                            dgv.usrLoadDataTable(table);
                        }
                        //add mapplet port detail here
                        if (inst.AssociatedObject is clsInfMapping && (inst.AssociatedObject as clsInfMapping).IsMapplet && !inst.AssociatedObject.IsShortCut)
                        {
                            // Ports tab for an associated mapplet that is not a shortcut; a
                            // shortcut gets its ports from the base object in the next block.
                            tpg = new TabPage("Ports");
                            dgv = new clsDataGridView();
                            grids.Add(dgv);
                            tpg.Controls.Add(dgv);
                            dgv.Dock = DockStyle.Fill;
                            tabApp.TabPages.Add(tpg);

                            dgv.usrLoadDataTable((inst.AssociatedObject as clsInfMapping).MappletPorts);
                        }

                        // For an associated object that is a shortcut with a resolved base, the
                        // base object's tables follow its own, so both sets appear.
                        if (inst.AssociatedObject.IsShortCut && inst.AssociatedObject.BaseObject != null)
                        {
                            foreach (DataTable table in clsUtility.BuildDetail(inst.AssociatedObject.BaseObject.XmlNode).Tables)
                            {
                                tpg = new TabPage(table.TableName);
                                dgv = new clsDataGridView();
                                grids.Add(dgv);
                                tpg.Controls.Add(dgv);
                                dgv.Dock = DockStyle.Fill;
                                tabApp.TabPages.Add(tpg);

                                dgv.usrLoadDataTable(table);
                            }

                            //add mapplet port detail here
                            if (inst.AssociatedObject.BaseObject is clsInfMapping && (inst.AssociatedObject.BaseObject as clsInfMapping).IsMapplet)
                            {
                                tpg = new TabPage("Ports");
                                dgv = new clsDataGridView();
                                grids.Add(dgv);
                                tpg.Controls.Add(dgv);
                                dgv.Dock = DockStyle.Fill;
                                tabApp.TabPages.Add(tpg);

                                dgv.usrLoadDataTable((inst.AssociatedObject.BaseObject as clsInfMapping).MappletPorts);
                            }
                        }
                    }
                }

                // When the selected object is itself a shortcut with a resolved base, the base's
                // tables and, for a mapplet, its ports are added after its own tables.
                if (iobj.IsShortCut && iobj.BaseObject != null)
                {
                    foreach (DataTable table in clsUtility.BuildDetail(iobj.BaseObject.XmlNode).Tables)
                    {
                        tpg = new TabPage(table.TableName);
                        dgv = new clsDataGridView();
                        grids.Add(dgv);
                        tpg.Controls.Add(dgv);
                        dgv.Dock = DockStyle.Fill;
                        tabApp.TabPages.Add(tpg);

                        dgv.usrLoadDataTable(table);
                    }
                    //add mapplet port detail here
                    if (iobj.BaseObject is clsInfMapping && (iobj.BaseObject as clsInfMapping).IsMapplet)
                    {
                        tpg = new TabPage("Ports");
                        dgv = new clsDataGridView();
                        grids.Add(dgv);
                        tpg.Controls.Add(dgv);
                        dgv.Dock = DockStyle.Fill;
                        tabApp.TabPages.Add(tpg);

                        dgv.usrLoadDataTable((iobj.BaseObject as clsInfMapping).MappletPorts);
                    }
                }

                if (iobj is clsInfTaskInstance)
                {
                    clsInfTaskInstance inst = iobj as clsInfTaskInstance;

                    if (inst.AssociatedObject != null)
                    {
                        foreach (DataTable table in clsUtility.BuildDetail(inst.AssociatedObject.XmlNode).Tables)
                        {
                            tpg = new TabPage(table.TableName);
                            dgv = new clsDataGridView();
                            grids.Add(dgv);
                            tpg.Controls.Add(dgv);
                            dgv.Dock = DockStyle.Fill;
                            tabApp.TabPages.Add(tpg);

                            dgv.usrLoadDataTable(table);
                        }

                        // For a session, the configuration's tables are added as well. Its
                        // ATTRIBUTE table gets a Session Overrides column, filled row by row with
                        // the session's value for the same attribute and looked up by the row's
                        // first cell in lower case; that table is titled Config.Properties.
                        if (inst.AssociatedObject is clsInfSession)
                        {
                            clsInfSession objSession = (clsInfSession)inst.AssociatedObject;
                            //add in session config updates separately
                            foreach (DataTable table in clsUtility.BuildDetail(objSession.ConfigReference.Config.XmlNode).Tables)
                            {
                                string sTableName = table.TableName;
                                if (sTableName == "ATTRIBUTE")
                                {
                                    table.Columns.Add("Session Overrides");
                                    foreach (DataRow RowTest in table.Rows)
                                    {
                                        if (objSession.ConfigReference.Properties.ContainsKey(RowTest[0].ToString().ToLower()))
                                        {
                                            // Column index 2 is the appended column when ATTRIBUTE
                                            // arrives with two columns; a row whose first cell is
                                            // A Name is looked up under the key a name.
                                            RowTest[2] = objSession.ConfigReference.Properties[RowTest[0].ToString().ToLower()].Value;
                                        }
                                    }
                                    sTableName = "Config.Properties";
                                }
                                tpg = new TabPage(sTableName);
                                dgv = new clsDataGridView();
                                grids.Add(dgv);
                                tpg.Controls.Add(dgv);
                                dgv.Dock = DockStyle.Fill;
                                tabApp.TabPages.Add(tpg);

                                dgv.usrLoadDataTable(table);
                            }
                        }
                    }
                }

                //analyze transformations for sql overrides
                if (iobj is clsInfInstance)
                {
                    clsInfInstance Instance = (iobj as clsInfInstance);

                    // Reads the base definition of the associated transformation. A text tab is
                    // added only when the override property exists with a non-empty value, and the
                    // search stops at the first property with that name.
                    if (Instance.AssociatedObject != null && Instance.AssociatedObject.BaseObject is clsInfTransformation)
                    {
                        clsInfTransformation tsmDef = (Instance.AssociatedObject.BaseObject as clsInfTransformation);
                        switch (tsmDef.TransformationType)
                        {
                            case TransformationTypeEnum.LOOKUP_PROCEDURE:
                                foreach (clsInfProperty sProp in tsmDef.Properties)
                                {
                                    // Property names compare without regard to case by lowering
                                    // them first.
                                    if (sProp.Name.ToLower() == "lookup sql override")
                                    {
                                        if (sProp.Value.Length > 0)
                                        {
                                            tpg = new TabPage("Lookup SQL Override");
                                            rtbXML = new RichTextBox();
                                            tpg.Controls.Add(rtbXML);
                                            rtbXML.Dock = DockStyle.Fill;
                                            rtbXML.ReadOnly = true;
                                            rtbXML.BackColor = SystemColors.Window;
                                            rtbXML.Font = new Font("Courier New", 10);

                                            tabApp.TabPages.Add(tpg);

                                            rtbXML.Text = sProp.Value;
                                        }
                                        break;
                                    }
                                }
                                break;
                            // Same for source qualifiers, using the sql query property.
                            case TransformationTypeEnum.SOURCEQUALIFIER:
                                foreach (clsInfProperty sProp in tsmDef.Properties)
                                {
                                    if (sProp.Name.ToLower() == "sql query")
                                    {
                                        if (sProp.Value.Length > 0)
                                        {
                                            tpg = new TabPage("Source Qualifier Override");
                                            rtbXML = new RichTextBox();
                                            tpg.Controls.Add(rtbXML);
                                            rtbXML.Dock = DockStyle.Fill;
                                            rtbXML.ReadOnly = true;
                                            rtbXML.BackColor = SystemColors.Window;
                                            rtbXML.Font = new Font("Courier New", 10);

                                            tabApp.TabPages.Add(tpg);

                                            rtbXML.Text = sProp.Value;
                                        }
                                        break;
                                    }
                                }
                                break;
                        }
                    }
                }

                if (iobj is clsInfInstance)
                {
                    tpg = new TabPage("Connections");
                    dgv = new clsDataGridView();
                    grids.Add(dgv);
                    tpg.Controls.Add(dgv);
                    dgv.Dock = DockStyle.Fill;
                    tabApp.TabPages.Add(tpg);

                    dgv.usrLoadDataTable((iobj as clsInfInstance).InstanceConnectionsAsDataTable());

                    //hide ['PORTTYPE'] column from datatable (used only for color coding)
                    dgv.Columns["porttype"].Visible = false;
                }

                // A mapplet selected directly, not through a shortcut, shows its own ports.
                if (iobj is clsInfMapping && (iobj as clsInfMapping).IsMapplet && !iobj.IsShortCut)
                {
                    tpg = new TabPage("Ports");
                    dgv = new clsDataGridView();
                    grids.Add(dgv);
                    tpg.Controls.Add(dgv);
                    dgv.Dock = DockStyle.Fill;
                    tabApp.TabPages.Add(tpg);

                    dgv.usrLoadDataTable((iobj as clsInfMapping).MappletPorts);
                }

                // Same configuration tables as for a task instance's session, here for a session
                // selected directly.
                if (iobj is clsInfSession)
                {
                    clsInfSession objSession = (iobj as clsInfSession);
                    //add in session config updates separately
                    foreach (DataTable table in clsUtility.BuildDetail(objSession.ConfigReference.Config.XmlNode).Tables)
                    {
                        string sTableName = table.TableName;
                        if (sTableName == "ATTRIBUTE")
                        {
                            table.Columns.Add("Session Overrides");
                            foreach (DataRow RowTest in table.Rows)
                            {
                                if (objSession.ConfigReference.Properties.ContainsKey(RowTest[0].ToString().ToLower()))
                                {
                                    RowTest[2] = objSession.ConfigReference.Properties[RowTest[0].ToString().ToLower()].Value;
                                }
                            }
                            sTableName = "Config.Properties";
                        }
                        tpg = new TabPage(sTableName);
                        dgv = new clsDataGridView();
                        grids.Add(dgv);
                        tpg.Controls.Add(dgv);
                        dgv.Dock = DockStyle.Fill;
                        tabApp.TabPages.Add(tpg);

                        dgv.usrLoadDataTable(table);
                    }
                }
            }

            //
            // modify tabpage names for readability
            //

            foreach (TabPage pg in tabApp.TabPages)
            {
                // Renames after all tabs exist: ATTRIBUTE and TABLEATTRIBUTE become Properties,
                // TRANSFORMFIELD becomes Ports, and any other title keeps its first letter and
                // lowers the rest, so SOURCEFIELD becomes Sourcefield and Config.Properties
                // becomes Config.properties. Summary and Dependencies come through unchanged.
                switch (pg.Text)
                {
                    case "ATTRIBUTE":
                    case "TABLEATTRIBUTE":
                        pg.Text = "Properties";
                        break;
                    case "TRANSFORMFIELD":
                        pg.Text = "Ports";
                        break;
                    default:
                        pg.Text = pg.Text.Substring(0, 1) + pg.Text.Substring(1).ToLower();
                        break;
                }
            }

            //
            // add results html
            //

            usrBuildSummary(iobj);

            //
            // change datagridview color
            //

            for (int i = 0; i < grids.Count; i++)
            {
                // Runs after usrLoadDataTable has filled every grid, because it reads the row
                // cells; grids without a PORTTYPE column keep their default colours, as do port
                // types not listed below.
                if (grids[i].Columns.Contains("PORTTYPE"))
                {
                    foreach (DataGridViewRow row in grids[i].Rows)
                    {
                        switch (row.Cells["PORTTYPE"].Value.ToString())
                        {
                            case "INPUT":
                                row.DefaultCellStyle.ForeColor = Color.DarkGreen;
                                row.DefaultCellStyle.BackColor = Color.FromArgb(240, 255, 240);
                                break;
                            case "OUTPUT":
                            case "LOOKUP/OUTPUT":
                                row.DefaultCellStyle.ForeColor = Color.DarkRed;
                                row.DefaultCellStyle.BackColor = Color.FromArgb(255, 240, 240);
                                break;
                            case "RETURN/OUTPUT":
                            case "LOOKUP/RETURN/OUTPUT":
                                row.DefaultCellStyle.ForeColor = Color.DarkRed;
                                row.DefaultCellStyle.BackColor = Color.FromArgb(255, 240, 240);
                                // The bold font is built from the grid's own font, so size and
                                // family match the other rows.
                                row.DefaultCellStyle.Font = new Font(grids[i].Font, FontStyle.Bold);
                                break;
                            case "LOOKUP":
                            case "LOCAL VARIABLE":
                                row.DefaultCellStyle.ForeColor = Color.DarkBlue;
                                row.DefaultCellStyle.BackColor = Color.FromArgb(240, 240, 255);
                                break;
                            case "INPUT/OUTPUT/MASTER":
                                break;
                            case "GENERATED COLUMN ID/OUTPUT":
                                break;
                        }
                    }
                }
            }

            // The panel is shown after a reset and brought above its docking siblings; tab 0,
            // Summary, is selected after each build.
            pnlDetail.Visible = true;
            pnlDetail.BringToFront();

            tabApp.SelectedIndex = 0;

            //
            // lock/unlock
            //

            clsUtility.UnlockWindowUpdate();

            // Lets the panel paint after unlocking, before focus returns to the tree so keyboard
            // navigation goes on there.
            Application.DoEvents();

            tvwApp.Focus();

        }

        private void usrBuildSummary(clsInfObjectBase iobj)
        {
            StringBuilder sbHtml = new StringBuilder();

            // Builds a whole HTML page in memory: a fixed style block, then the object's result
            // notes when there are any, then its summary.
            sbHtml.Append("<html>\n");
            sbHtml.Append("<head>\n");
            sbHtml.Append("<style type='text/css'>\n");
            sbHtml.Append("<!--\n");

            sbHtml.Append("body {font-family:arial; font-size:10pt;}\n");
            sbHtml.Append("table {font-family:arial; font-size:10pt; border-style:solid; border-width:1px; border-collapse:collapse;}\n");
            sbHtml.Append("td {border-style:solid; border-width: 1px; vertical-align:top; padding=3px;}\n");
            sbHtml.Append("th {border-style:solid; border-width:1px; text-align='left'; vertical-align:top; padding=5px; background-color:LightYellow;}\n");
            sbHtml.Append("th.h1 {border-style:solid; border-width:1px; text-align='left'; vertical-align:top; padding=5px; background-color:Lavender;}\n");
            sbHtml.Append("th.h2 {border-style:solid; border-width:1px; text-align='left'; vertical-align:top; padding=5px; background-color:WhiteSmoke;}\n");
            sbHtml.Append("th.h3 {border-style:solid; border-width:1px; text-align='left'; vertical-align:top; padding=5px; background-color:LightYellow;}\n");

            sbHtml.Append("td.none {background-color:'white';color='black'}\n");
            sbHtml.Append("td.input {background-color:'honeydew';color='green'}\n");
            sbHtml.Append("td.output {background-color:'lavenderblush';color='darkred'}\n");
            sbHtml.Append("td.variable {background-color:'azure';color='mediumblue'}\n");

            sbHtml.Append("th {border-style:solid; border-width:1px; background-color:#FFFFCC;}\n");

            sbHtml.Append("-->\n");
            sbHtml.Append("</style>\n");
            sbHtml.Append("</head>\n");

            sbHtml.Append("<body>\n");
            
            //write object info if it has any notifications
            string summaryDetail = iobj.ExtendedResultsAsHTML();
            // Empty results text adds nothing, not even the <br> separator.
            if (summaryDetail.Length > 0)
            {
                sbHtml.Append(summaryDetail);
                sbHtml.Append("<br>\n");
            }

            //write object info
            sbHtml.Append(iobj.ObjectSummaryAsHTML);

            sbHtml.Append("</body></html>");

            // The page is encoded with the system's default ANSI code page and handed to the
            // browser as a stream; the save handler later reads this page back through
            // DocumentText.
            MemoryStream ms = new MemoryStream(Encoding.Default.GetBytes(sbHtml.ToString()));
            webSummary.DocumentStream = ms;
        }

        /// <summary>
        /// Clears the drawing by replacing page 1 and sets the zoom. It then runs the modal builder
        /// form, which receives the page, stencil, source file and mapping through its usr
        /// properties, and finally fits the view to the window. AfterSelect saves the document to
        /// the cache once this returns.
        /// </summary>
        private void usrBuildMappingGraphVisio(string file, clsInfMapping mapping, bool isIncludeDetail)
        {
            //remove old page
            _visDoc.Pages[1].Delete(1);

            //set current page
            _visPage = _visDoc.Pages[1];

            // set zoom (needed for new page created with properties of old page)
            _visWin.Zoom = 0.25;

            using (frmBuildMappingDiagram frm = new frmBuildMappingDiagram())
            {
                frm.usrFile = file;
                frm.usrMapping = mapping;
                frm.usrVisioPage = _visPage;
                frm.usrVisioStencil = _visStencil;
                frm.usrIsIncludeDetail = isIncludeDetail;
                // ShowDialog blocks, so the fit-to-window command runs only after the builder form
                // has closed.
                frm.ShowDialog(this);
                frm.Close();
            }

            _visApp.DoCmd((short)Microsoft.Office.Interop.Visio.VisUICmds.visCmdViewFitInWindow);
        }

        /// <summary>
        /// Workflow counterpart of usrBuildMappingGraphVisio, with the same page reset, zoom and
        /// fit steps around frmBuildWorkflowDiagram.
        /// </summary>
        private void usrBuildWorkflowGraphVisio(string file, clsInfWorkflow workflow, bool isIncludeDetail)
        {
            //remove old page
            _visDoc.Pages[1].Delete(1);

            //set current page
            _visPage = _visDoc.Pages[1];

            // set zoom (needed for new page created with properties of old page)
            _visWin.Zoom = 0.25;

            using (frmBuildWorkflowDiagram frm = new frmBuildWorkflowDiagram())
            {
                frm.usrFile = file;
                frm.usrWorkflow = workflow;
                frm.usrVisioPage = _visPage;
                frm.usrVisioStencil = _visStencil;
                frm.usrIsIncludeDetail = isIncludeDetail;
                frm.ShowDialog(this);
                frm.Close();
            }

            _visApp.DoCmd((short)Microsoft.Office.Interop.Visio.VisUICmds.visCmdViewFitInWindow);
        }

        private void Handle_tvwApp_KeyDown(object sender, KeyEventArgs e)
        {
            // Ctrl+C copies the selected node's trimmed text, and Shift+F2 opens the node's raw
            // XML in frmZoom; in both cases SuppressKeyPress keeps the key from reaching the tree.
            if (e.Control && e.KeyCode == Keys.C)
            {
                if (tvwApp.SelectedNode != null)
                {
                    Clipboard.SetDataObject(tvwApp.SelectedNode.Text.Trim(), true);
                    e.SuppressKeyPress = true;
                }
            }
            else if (e.Shift && e.KeyCode == Keys.F2)
            {
                if (tvwApp.SelectedNode != null && tvwApp.SelectedNode is clsTreeNodeObject && (tvwApp.SelectedNode as clsTreeNodeObject).usrInformaticaObject.XmlNode != null)
                {
                    // Line breaks go after each self-closing tag and between adjacent tags:
                    // <A><B/></A> becomes <A>, <B/> and </A> on three lines.
                    using (frmZoom zoom = new frmZoom((tvwApp.SelectedNode as clsTreeNodeObject).usrInformaticaObject.XmlNode.OuterXml.Replace("/>", "/>\n").Replace("><", ">\n<")))
                    {
                        zoom.ShowDialog(this);
                    }

                    e.SuppressKeyPress = true;
                }
            }
        }

        private void Handle_tvwApp_MouseDown(object sender, MouseEventArgs e)
        {
            // A right click first moves the selection to the node under the pointer, which runs
            // AfterSelect, so MouseUp and the context menu act on that node; clicks on empty space
            // change nothing.
            if (e.Button != MouseButtons.Right) { return; }

            TreeViewHitTestInfo ht = tvwApp.HitTest(e.X, e.Y);

            if (ht.Node == null) { return; }

            tvwApp.SelectedNode = ht.Node;
        }

        private void Handle_tvwApp_MouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right) { return; }
            if (tvwApp.SelectedNode == null) { return; }
            if (!(tvwApp.SelectedNode is clsTreeNodeObject)) { return; }

            // The file context menu opens only for file nodes, at the pointer position within the
            // tree.
            if ((tvwApp.SelectedNode as clsTreeNodeObject).usrInformaticaObject is clsInfFile)
            {
                cmsInfFile.Show(tvwApp, new Point(e.X, e.Y));
            }
        }

        private void Handle_tsmiInfFileOpenContainingFolder_Click(object sender, EventArgs e)
        {
            // Each context handler returns early unless a file node is selected; after that check
            // usrSelectedFile is not null.
            if (!usrIsFileNodeSelected) { return; }

            Process process = new Process();
            // Opening a folder path through the shell shows the folder rather than running it.
            process.StartInfo.UseShellExecute = true; // open containing folder, not run explorer.exe
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

            FileInfo fi = new FileInfo(usrSelectedFile.File);
            process.StartInfo.FileName = fi.DirectoryName;

            process.Start();
        }

        private void Handle_tsmiInfFileOpenInExternalEditor_Click(object sender, EventArgs e)
        {
            if (!usrIsFileNodeSelected) { return; }

            Process process = new Process();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

            // A fixed editor executable is started with the file path in quotes, so a path with
            // spaces stays one argument.
            process.StartInfo.FileName = @"C:\Program Files (x86)\IDM Computer Solutions\UltraEdit\uedit32.exe";
            process.StartInfo.Arguments = string.Format("\"{0}\"", usrSelectedFile.File);

            process.Start();
        }

        private void Handle_tsmiFileFindPrimaryObject_Click(object sender, EventArgs e)
        {
            if (!usrIsFileNodeSelected) { return; }

            // The file's primary object is searched for depth-first from the selected file node,
            // loading children on the way; nothing happens when the file has none or it is not
            // found.
            clsInfObjectBase obj = usrSelectedFile.PrimaryObject;
            if (obj == null) { return; }

            bool isFound = false;
            usrFindNode(tvwApp.SelectedNode, obj, ref isFound);
        }

        /// <summary>
        /// Depth-first search that selects the first node whose object is obj by reference. Nodes
        /// still holding their empty-text marker are filled by calling the expand handler directly,
        /// so the search reaches objects not loaded yet. isFound is shared by reference, so every
        /// level stops once a match is selected.
        /// </summary>
        private void usrFindNode(TreeNode tndParent, clsInfObjectBase obj, ref bool isFound)
        {
            if (tndParent is clsTreeNodeObject && (tndParent as clsTreeNodeObject).usrInformaticaObject == obj)
            {
                tvwApp.SelectedNode = tndParent;
                isFound = true;
            }

            if (isFound) { return; }

            if (tndParent.Nodes.Count == 1 && tndParent.Nodes[0].Text == string.Empty)
            {
                Handle_tvwApp_AfterExpand(null, new TreeViewEventArgs(tndParent));
            }

            foreach (TreeNode tnd in tndParent.Nodes)
            {
                usrFindNode(tnd, obj, ref isFound);
                if (isFound) { return; }
            }
        }

        private void Handle_tsmiFileCreatePortTraceDiagram_Click(object sender, EventArgs e)
        {
            if (!usrIsFileNodeSelected) { return; }

            Process process = new Process();
            process.StartInfo.UseShellExecute = false;
            process.StartInfo.RedirectStandardOutput = true;
            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;

            FileInfo fi = new FileInfo(Application.ExecutablePath);
            // Runs iValidatorTrace.exe from this executable's folder with the quoted file path as
            // its only argument; Start returns without waiting for it.
            process.StartInfo.FileName = string.Format(@"{0}\iValidatorTrace.exe", fi.DirectoryName);
            process.StartInfo.Arguments = string.Format("\"{0}\"", usrSelectedFile.File);

            process.Start();
        }

        /// <summary>
        /// True only when the selected node is a clsTreeNodeObject holding a clsInfFile, which the
        /// file context actions need.
        /// </summary>
        private bool usrIsFileNodeSelected
        {
            get
            {
                if (tvwApp.SelectedNode == null) { return false; }
                if (!(tvwApp.SelectedNode is clsTreeNodeObject)) { return false; }
                if (!((tvwApp.SelectedNode as clsTreeNodeObject).usrInformaticaObject is clsInfFile)) { return false; }

                return true;
            }
        }

        private clsInfFile usrSelectedFile
        {
            get
            {
                // Null when no file node is selected.
                if (!usrIsFileNodeSelected)
                {
                    return null;
                }
                else
                {
                    return (tvwApp.SelectedNode as clsTreeNodeObject).usrInformaticaObject as clsInfFile;
                }
            }
        }

        private void Handle_tsbVisioSave_Click(object sender, EventArgs e)
        {
            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                // The dialog starts with the displayed object's name and the last diagram folder;
                // after saving, the user can open the file through the shell.
                dlg.FileName = _lastDisplayedObject.Name;
                dlg.InitialDirectory = clsAppSettings.Application_DiagramFolder;
                dlg.Title = "Save Visio Diagram (*.vsd)";
                dlg.Filter = "Visio Drawing (*.vsd)|*.vsd";
                dlg.DefaultExt = "vsd";
                dlg.FilterIndex = 1;
                dlg.OverwritePrompt = true;

                if (dlg.ShowDialog() == DialogResult.OK)
                {
                    // The folder is remembered as soon as the dialog returns OK, before the save
                    // is tried.
                    clsAppSettings.Application_DiagramFolder = Path.GetDirectoryName(dlg.FileName);

                    try
                    {
                        _visDoc.SaveAs(dlg.FileName);
                        if (clsApp.MsgBoxQuestionYesNo("Open Saved Diagram In Visio?", MessageBoxDefaultButton.Button1) == DialogResult.Yes)
                        {
                            Process process = new Process();
                            // Shell execution opens the .vsd with whatever program is registered
                            // for that type.
                            process.StartInfo.UseShellExecute = true;
                            process.StartInfo.WindowStyle = ProcessWindowStyle.Normal;
                            process.StartInfo.FileName = dlg.FileName;
                            process.Start();
                        }
                    }
                    catch (Exception ex)
                    {
                        clsApp.HandleError("Save Visio Diagram", ex, this);
                    }
                }
            }
        }

        private void Handle_tsbVisioZoomWholePage_Click(object sender, EventArgs e)
        {
            // Toolbar zoom buttons run Visio UI commands through the control's application.
            _visApp.DoCmd((short)Microsoft.Office.Interop.Visio.VisUICmds.visCmdViewFitInWindow);
        }

        private void Handle_tsbVisioZoomIn_Click(object sender, EventArgs e)
        {
            _visApp.DoCmd((short)Microsoft.Office.Interop.Visio.VisUICmds.visCmdZoomIn);
        }

        private void Handle_tsbVisioZoomOut_Click(object sender, EventArgs e)
        {
            _visApp.DoCmd((short)Microsoft.Office.Interop.Visio.VisUICmds.visCmdZoomOut);
        }

        private void _visWin_SelectionChanged(Microsoft.Office.Interop.Visio.Window Window)
        {
            // needed to stop infinite recursion
            if (_isCancel_visWin_SelectionChanged) { return; }

            // Any drawing selection change outside AfterSelect starts the timer; enabling a timer
            // that is already running leaves it running, so changes within the 500 ms window lead
            // to a single lookup.
            _tmrFindNode.Enabled = true;
        }

        private void _tmrFindNode_Tick(object sender, EventArgs e)
        {
            // Stops the timer before the lookup, so it fires once per start.
            _tmrFindNode.Enabled = false;
            Handle_tsbVisioFindNode_Click(null, null);
        }

        private void Handle_tsbVisioFindNode_Click(object sender, EventArgs e)
        {
            // Needs exactly one selected shape made from the Entity master and a selected object
            // node; anything else returns quietly.
            if (_visWin.Selection.Count != 1) { return; }
            if (_visWin.Selection[1].Master.Name != _MASTER_ENTITY) { return; }
            if (tvwApp.SelectedNode == null) { return; }
            if (!(tvwApp.SelectedNode is clsTreeNodeObject)) { return; }

            clsTreeNodeObject tndPrimary = tvwApp.SelectedNode as clsTreeNodeObject;
            clsTreeNodeObject tndStart;
            // Search starts at the drawn object's node: the selection itself when it is a mapping
            // or workflow, otherwise its parent, whose children are the selected node's siblings.
            if (tndPrimary.usrInformaticaObject is clsInfMapping)
            {
                tndStart = tndPrimary;
            }
            else if (tndPrimary.usrInformaticaObject is clsInfWorkflow)
            {
                tndStart = tndPrimary;
            }
            else
            {
                tndStart = tndPrimary.Parent as clsTreeNodeObject;
            }

            // force expansion of tree node
            tndStart.Expand();
            Application.DoEvents();

            // Shape cell formulas hold quoted strings, so the quotes are trimmed before comparing
            // with object names.
            string name = _visWin.Selection[1][_PROPERTY_NAME].Formula.Trim(new char[] { '\"' });
            string type = _visWin.Selection[1][_PROPERTY_TYPE].Formula.Trim(new char[] { '\"' });

            bool isFound = false;
            foreach (clsTreeNodeObject tndTarget in tndStart.Nodes)
            {
                // An instance matches on name and transformation type, a task instance on name and
                // task type; the flag set before selecting stops AfterSelect from selecting the
                // shape back.
                if (tndTarget.usrInformaticaObject is clsInfInstance && tndTarget.usrInformaticaObject.Name == name && (tndTarget.usrInformaticaObject as clsInfInstance).TransformationTypeAsString == type)
                {
                    _isCancel_VisioSelectObject = true;
                    tvwApp.SelectedNode = tndTarget;
                    tvwApp.Focus();
                    isFound = true;
                    break;
                }

                if (tndTarget.usrInformaticaObject is clsInfTaskInstance && tndTarget.usrInformaticaObject.Name == name && (tndTarget.usrInformaticaObject as clsInfTaskInstance).TaskType == type)
                {
                    _isCancel_VisioSelectObject = true;
                    tvwApp.SelectedNode = tndTarget;
                    tvwApp.Focus();
                    isFound = true;
                    break;
                }

                if (isFound) { break; }
            }
        }

        private void Handle_tsmiHelpAbout_Click(object sender, EventArgs e)
        {
            using (frmAbout frm = new frmAbout())
            {
                frm.ShowDialog(this);
            }
        }

        private void Handle_tsbDiagrams_Click(object sender, EventArgs e)
        {
            // The button has no CheckOnClick, so its state is flipped here; clearing
            // _lastDisplayedObject makes AfterSelect decide the drawing again for the current
            // node, drawing or hiding it.
            tsbDiagrams.Checked = !tsbDiagrams.Checked;
            _lastDisplayedObject = null;
            Handle_tvwApp_AfterSelect(tvwApp, new TreeViewEventArgs(tvwApp.SelectedNode));
        }

        private void Handle_tsbResultsShowErrorWarnInfo_Click(object sender, EventArgs e)
        {
            // CheckOnClick has already flipped the clicked button before Click runs. The three
            // states go into clsApp, and then only the summary is rebuilt for the selected object;
            // the detail tabs stay as they are.
            clsApp.IsReportResultError = tsbResultsShowError.Checked;
            clsApp.IsReportResultWarn = tsbResultsShowWarn.Checked;
            clsApp.IsReportResultInfo = tsbResultsShowInfo.Checked;

            if (tvwApp.SelectedNode == null) { return; }
            if (!(tvwApp.SelectedNode is clsTreeNodeObject)) { return; }

            clsInfObjectBase iobj = (tvwApp.SelectedNode as clsTreeNodeObject).usrInformaticaObject;

            usrBuildSummary(iobj);
        }

        private void Handle_tsbResultsPrint_Click(object sender, EventArgs e)
        {
            // Opens the browser's print preview of the summary page as shown.
            webSummary.ShowPrintPreviewDialog();
        }

        private void Handle_tsbResultsSave_Click(object sender, EventArgs e)
        {
            if (tvwApp.SelectedNode == null) { return; }
            if (!(tvwApp.SelectedNode is clsTreeNodeObject)) { return; }

            // Default file name is the node text without a trailing .xml in any case, with
            // characters not allowed in file names removed: node text a:b.xml gives ab.
            string baseFilenameDefaultRoot = tvwApp.SelectedNode.Text;
            if (baseFilenameDefaultRoot.ToLower().EndsWith(".xml"))
            {
                baseFilenameDefaultRoot = baseFilenameDefaultRoot.Substring(0, baseFilenameDefaultRoot.Length - 4);
            }

            // remove invalid characters
            string regexSearch = "[";
            foreach (char chr in Path.GetInvalidFileNameChars())
            {
                regexSearch += chr;
            }
            regexSearch += "]";

            // All of the invalid characters go into one character class, so a single Replace
            // strips them all.
            Regex r = new Regex(regexSearch, RegexOptions.Compiled | RegexOptions.Singleline | RegexOptions.CultureInvariant);
            baseFilenameDefaultRoot = r.Replace(baseFilenameDefaultRoot, "");

            using (SaveFileDialog dlg = new SaveFileDialog())
            {
                dlg.FileName = baseFilenameDefaultRoot;
                dlg.InitialDirectory = clsAppSettings.Application_LastSaveFileFolder;
                dlg.Title = "Save Summary Report";
                dlg.CheckFileExists = false;
                dlg.CheckPathExists = true;
                dlg.OverwritePrompt = true;
                dlg.DefaultExt = "html";
                dlg.Filter = "HTML files (*.html)|*.html|All files (*.*)|*.*";
                dlg.RestoreDirectory = true;
                dlg.ValidateNames = true;

                if (dlg.ShowDialog(this) != DialogResult.OK) { return; }

                FileInfo fi = new FileInfo(dlg.FileName);
                clsAppSettings.Application_LastSaveFileFolder = fi.DirectoryName;

                // From here the variable holds the full chosen path instead of the default name.
                baseFilenameDefaultRoot = dlg.FileName;
            }

            //If file exists, and is read only, turn off.
            if (File.Exists(baseFilenameDefaultRoot))
            {
                // A read-only target would make the writer fail, so the read-only bit is cleared
                // by setting the attributes to Normal.
                if ((File.GetAttributes(baseFilenameDefaultRoot) & FileAttributes.ReadOnly) == FileAttributes.ReadOnly)
                {
                    File.SetAttributes(baseFilenameDefaultRoot, FileAttributes.Normal);
                }
            }

            // Overwrites the file with the browser's current DocumentText, the page from
            // usrBuildSummary, plus a trailing line break from WriteLine.
            using (StreamWriter sw = new StreamWriter(baseFilenameDefaultRoot, false))
            {
                //write out current document from browser
                sw.WriteLine(webSummary.DocumentText);
                sw.Flush();
                sw.Close();
            }

            clsApp.MsgBoxInfoOK("Summary Report Saved to\n\n" + baseFilenameDefaultRoot, this);
        }
    }
}
