// Stand-in for the Visio object model (Microsoft.Office.Interop.Visio): shapes, cells, connects and
// masters, with the names, cells and glue formulas that Visio gives them.
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Xml;

namespace Microsoft.Office.Interop.Visio
{
    public class Shapes : clsVisioCollection<Shape>
    {
        public Shape this[string name] { get { return Items.First(s => s.Name == name); } }
    }

    public class Masters : clsVisioCollection<Master>
    {
        public Master this[string name] { get { return Items.First(m => m.Name == name); } }
    }

    public class Connects : clsVisioCollection<Connect> { }

    public class Master
    {
        /// <summary>
        /// The shape that Drop copies, named like the master.
        /// </summary>
        internal Shape Shape;
        public string Name { get { return Shape.Name; } }

        internal Master(Shape shape)
        {
            Shape = shape;
        }
    }

    public class Connect
    {
        public Cell FromCell { get; private set; }

        internal Connect(Cell fromCell)
        {
            FromCell = fromCell;
        }
    }

    public class Cell
    {
        public string Name { get; private set; }
        public Shape Shape { get; private set; }
        public string Formula { get; set; }

        internal Cell(Shape shape, string name, string formula)
        {
            Shape = shape;
            Name = name;
            Formula = formula;
        }

        /// <summary>
        /// The formula's number; a formula that is not a plain number gives 0.
        /// </summary>
        public double ResultIU
        {
            get
            {
                double result;
                return double.TryParse(Formula, NumberStyles.Float, CultureInfo.InvariantCulture, out result) ? result : 0;
            }
            set { Formula = value.ToString("R", CultureInfo.InvariantCulture); }
        }

        /// <summary>
        /// Glues this (connector) cell to the target cell, e.g. "PAR(PNT(Entity.12!AlignRight))", and
        /// adds a Connect from this cell to the target shape's FromConnects.
        /// </summary>
        public void GlueTo(Cell target)
        {
            Formula = string.Format("PAR(PNT({0}!{1}))", target.Shape.Name, target.Name);
            target.Shape.FromConnects.Items.Add(new Connect(this));
        }
    }

    public class Shape
    {
        /// <summary>
        /// Cells every shape has; a master adds its own (Prop.*) and sets their values.
        /// </summary>
        private const string _CELLS = "PinX PinY Width Height BeginX EndX AlignLeft AlignRight AlignTop AlignBottom FillForegnd LinePattern EndArrow LockDelete LockTextEdit LockFormat LockRotate LockBegin LockEnd SelectMode";

        internal int ID;
        public string Name { get; internal set; } = string.Empty;
        public string Text { get; set; } = string.Empty;
        public Master Master { get; internal set; }
        public Shapes Shapes { get; } = new Shapes();
        public Connects FromConnects { get; } = new Connects();
        /// <summary>
        /// Asking a cell the shape lacks throws.
        /// </summary>
        public Dictionary<string, Cell> CellsU { get; } = new Dictionary<string, Cell>();
        public Dictionary<string, Cell> Cells { get { return CellsU; } }
        public Cell this[string name] { get { return CellsU[name]; } }

        internal Shape()
        {
            foreach (string name in _CELLS.Split(' '))
            {
                SetCell(name, "0");
            }
        }

        internal void SetCell(string name, string formula)
        {
            CellsU[name] = new Cell(this, name, formula);
        }

        /// <summary>
        /// Copies this master shape with its cells and sub-shapes onto the page, giving new IDs.
        /// </summary>
        internal Shape Copy(Page page)
        {
            Shape shape = new Shape();
            shape.ID = page.NextID++;
            shape.Name = "Sheet." + shape.ID;
            shape.Text = Text;
            foreach (Cell cell in CellsU.Values)
            {
                shape.SetCell(cell.Name, cell.Formula);
            }
            foreach (Shape subShape in Shapes)
            {
                shape.Shapes.Items.Add(subShape.Copy(page));
            }
            return shape;
        }

        #region " load and save "
        /// <summary>
        /// Reads the shape from its element; ids (null for masters) collects page shapes by ID.
        /// </summary>
        internal Shape Read(XmlElement e, Document document, Dictionary<int, Shape> ids)
        {
            Name = e.GetAttribute("Name");
            Text = e.GetAttribute("Text");
            if (e.HasAttribute("Master"))
            {
                Master = document.Masters[e.GetAttribute("Master")];
            }
            if (ids != null)
            {
                ID = int.Parse(e.GetAttribute("ID"));
                ids.Add(ID, this);
            }
            foreach (XmlElement c in e.SelectNodes("Cell"))
            {
                SetCell(c.GetAttribute("N"), c.GetAttribute("F"));
            }
            foreach (XmlElement s in e.SelectNodes("Shape"))
            {
                Shapes.Items.Add(new Shape().Read(s, document, ids));
            }
            return this;
        }

        internal void Write(XmlWriter w, string element)
        {
            w.WriteStartElement(element);
            w.WriteAttributeString("ID", ID.ToString());
            w.WriteAttributeString("Name", Name);
            w.WriteAttributeString("Text", Text);
            if (Master != null)
            {
                w.WriteAttributeString("Master", Master.Name);
            }
            foreach (Cell cell in CellsU.Values)
            {
                w.WriteStartElement("Cell");
                w.WriteAttributeString("N", cell.Name);
                w.WriteAttributeString("F", cell.Formula);
                w.WriteEndElement();
            }
            foreach (Shape shape in Shapes)
            {
                shape.Write(w, "Shape");
            }
            w.WriteEndElement();
        }
        #endregion
    }
}
