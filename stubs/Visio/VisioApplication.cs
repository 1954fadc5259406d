// Stand-in for the Visio object model (Microsoft.Office.Interop.Visio): application, documents, pages,
// window and selection, kept in memory; a document is saved and read as plain XML. It draws nothing.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Xml;

namespace Microsoft.Office.Interop.Visio
{
    public enum VisUICmds { visCmdZoomIn = 1, visCmdZoomOut = 2, visCmdViewFitInWindow = 3 }
    public enum VisSelectionTypes { visSelTypeSingle = 2 }
    public enum VisSelectMode { visSelModeSkipSuper = 256 }

    public interface IVisEventProc
    {
        object VisEventProc(short eventCode, object source, int eventID, int eventSeqNum, object subject, object moreInfo);
    }

    /// <summary>
    /// Base of the collections; indexes are 1-based.
    /// </summary>
    public class clsVisioCollection<T> : IEnumerable
    {
        internal List<T> Items = new List<T>();
        public int Count { get { return Items.Count; } }
        public T this[int index] { get { return Items[index - 1]; } }
        public IEnumerator GetEnumerator() { return Items.GetEnumerator(); }
    }

    public class Selection : clsVisioCollection<Shape> { }
    public class Pages : clsVisioCollection<Page> { }
    /// <summary>
    /// Empty in this stub; Visio's ApplicationSettings object has many properties.
    /// </summary>
    public class ApplicationSettings { }

    public class Application : IVApplication
    {
        internal Window Window;
        public Documents Documents { get; } = new Documents();
        public ApplicationSettings Settings { get; } = new ApplicationSettings();
        public Document ActiveDocument { get { return Window.Document; } }
        Application IVApplication.Application { get { return this; } }

        /// <summary>
        /// Zoom in doubles and zoom out halves the window's zoom; fit sets the zoom that shows the
        /// first page whole in the control (zoom 1 is one inch per 96 pixels).
        /// </summary>
        public void DoCmd(short CommandID)
        {
            // Any command ID other than these three does nothing in this stub, whereas Visio runs
            // every valid UI command.
            switch ((VisUICmds)CommandID)
            {
                case VisUICmds.visCmdZoomIn:
                    Window.Zoom *= 2;
                    break;
                case VisUICmds.visCmdZoomOut:
                    Window.Zoom /= 2;
                    break;
                case VisUICmds.visCmdViewFitInWindow:
                    Shape sheet = ActiveDocument.Pages[1].PageSheet;
                    Window.Zoom = Math.Max(0.01, Math.Min(Window.Control.Width / sheet.CellsU["PageWidth"].ResultIU, Window.Control.Height / sheet.CellsU["PageHeight"].ResultIU) / 96);
                    break;
            }
        }
    }

    public class Documents : clsVisioCollection<Document>
    {
        public Document this[string file] { get { return Items.First(d => d.File == file); } }

        public Document Open(string file)
        {
            // Reads only the stub's own XML layout written by SaveAs, unlike Visio, which opens
            // its drawing, stencil and template files.
            Document document = new Document(file);
            document.Owner = this;
            Items.Add(document);
            return document;
        }
    }

    public class Document
    {
        internal string File;
        internal Documents Owner;
        public Pages Pages { get; } = new Pages();
        public Masters Masters { get; } = new Masters();
        public Dictionary<string, string> SolutionXMLElement { get; } = new Dictionary<string, string>();
        /// <summary>
        /// These four print settings are only stored in this stub; Visio applies them when the
        /// document is printed.
        /// </summary>
        public bool PrintLandscape { get; set; }
        public bool PrintFitOnPages { get; set; }
        public short PrintPagesAcross { get; set; }
        public short PrintPagesDown { get; set; }

        /// <summary>
        /// A new drawing with one blank page.
        /// </summary>
        internal Document()
        {
            Pages.Items.Add(new Page(this, null));
        }

        public void Close()
        {
            Owner.Items.Remove(this);
        }

        #region " load and save "
        /// <summary>
        /// Reads a document that SaveAs wrote (the stencil has the same format, masters only).
        /// </summary>
        internal Document(string file)
        {
            File = file;
            XmlDocument xml = new XmlDocument();
            xml.LoadXml(System.IO.File.ReadAllText(file));
            foreach (XmlElement e in xml.DocumentElement.SelectNodes("Master"))
            {
                Masters.Items.Add(new Master(new Shape().Read(e, this, null)));
            }
            foreach (XmlElement e in xml.DocumentElement.SelectNodes("Page"))
            {
                Pages.Items.Add(new Page(this, e));
            }
            foreach (XmlElement e in xml.DocumentElement.SelectNodes("SolutionXML"))
            {
                SolutionXMLElement[e.GetAttribute("Name")] = e.GetAttribute("Value");
            }
        }

        public void SaveAs(string file)
        {
            // Writes the stub's plain XML whatever the file's extension, whereas Visio picks the
            // saved format from the extension.
            using (XmlWriter w = XmlWriter.Create(file, new XmlWriterSettings { Indent = true }))
            {
                w.WriteStartElement("VisioDocument");
                foreach (Master master in Masters)
                {
                    master.Shape.Write(w, "Master");
                }
                foreach (Page page in Pages)
                {
                    page.Write(w);
                }
                foreach (KeyValuePair<string, string> item in SolutionXMLElement)
                {
                    w.WriteStartElement("SolutionXML");
                    w.WriteAttributeString("Name", item.Key);
                    w.WriteAttributeString("Value", item.Value);
                    w.WriteEndElement();
                }
                w.WriteEndElement();
            }
        }
        #endregion
    }

    public class Page
    {
        /// <summary>
        /// Shape IDs count up per page, sub-shapes included; shapes are never removed.
        /// </summary>
        internal int NextID = 1;
        public Document Document { get; private set; }
        public Shapes Shapes { get; } = new Shapes();
        public Shape PageSheet { get; } = new Shape();

        /// <summary>
        /// A blank letter page, or the page read from its element e of a saved document.
        /// </summary>
        internal Page(Document document, XmlElement e)
        {
            Document = document;
            PageSheet.SetCell("PageWidth", "8.5");
            PageSheet.SetCell("PageHeight", "11");
            if (e == null)
            {
                return;
            }
            Dictionary<int, Shape> ids = new Dictionary<int, Shape>();
            PageSheet.Read(e["PageSheet"], document, null);
            foreach (XmlElement s in e.SelectNodes("Shape"))
            {
                Shapes.Items.Add(new Shape().Read(s, document, ids));
            }
            foreach (XmlElement c in e.SelectNodes("Connect"))
            {
                ids[int.Parse(c.GetAttribute("To"))].FromConnects.Items.Add(new Connect(ids[int.Parse(c.GetAttribute("From"))].CellsU[c.GetAttribute("Cell")]));
            }
            NextID = ids.Count + 1;
        }

        /// <summary>
        /// Deleting the last page leaves a new blank page.
        /// </summary>
        public void Delete(short fRenumberPages)
        {
            Document.Pages.Items.Remove(this);
            if (Document.Pages.Count == 0)
            {
                Document.Pages.Items.Add(new Page(Document, null));
            }
        }

        /// <summary>
        /// Copies the master's cells and sub-shapes; the first shape of a master on the page takes
        /// the master's name, later ones "Master.ID".
        /// </summary>
        public Shape Drop(Master master, double x, double y)
        {
            if (!Document.Masters.Items.Exists(m => m.Name == master.Name))
            {
                Document.Masters.Items.Add(master);
            }
            Shape shape = master.Shape.Copy(this);
            shape.Master = master;
            shape.Name = Shapes.Items.Exists(s => s.Name == master.Name) ? master.Name + "." + shape.ID : master.Name;
            shape.CellsU["PinX"].ResultIU = x;
            shape.CellsU["PinY"].ResultIU = y;
            Shapes.Items.Add(shape);
            return shape;
        }

        public Selection CreateSelection(VisSelectionTypes SelType, VisSelectMode IterationMode, Shape shape)
        {
            // SelType and IterationMode are ignored in this stub, and the selection always holds
            // just the given shape; Visio builds the selection according to them.
            Selection selection = new Selection();
            selection.Items.Add(shape);
            return selection;
        }

        internal void Write(XmlWriter w)
        {
            w.WriteStartElement("Page");
            PageSheet.Write(w, "PageSheet");
            foreach (Shape shape in Shapes)
            {
                shape.Write(w, "Shape");
            }
            foreach (Shape shape in Shapes)
            {
                foreach (Connect connect in shape.FromConnects)
                {
                    w.WriteStartElement("Connect");
                    w.WriteAttributeString("From", connect.FromCell.Shape.ID.ToString());
                    w.WriteAttributeString("Cell", connect.FromCell.Name);
                    w.WriteAttributeString("To", shape.ID.ToString());
                    w.WriteEndElement();
                }
            }
            w.WriteEndElement();
        }
    }

    public class Window
    {
        private Selection _selection = new Selection();
        internal System.Windows.Forms.Control Control;
        public Application Application { get; private set; }
        public Document Document { get; private set; }
        public double Zoom { get; set; } = 1;
        public event EWindow_SelectionChangedEventHandler SelectionChanged;

        internal Window(Application application, Document document, System.Windows.Forms.Control control)
        {
            Application = application;
            application.Window = this;
            Document = document;
            Control = control;
        }

        /// <summary>
        /// Setting the selection raises SelectionChanged.
        /// </summary>
        public Selection Selection
        {
            get { return _selection; }
            set
            {
                _selection = value;
                SelectionChanged?.Invoke(this);
            }
        }

        /// <summary>
        /// Shows another document; nothing is selected in it.
        /// </summary>
        internal void Load(Document document)
        {
            Document = document;
            _selection = new Selection();
        }
    }
}
