using System;
using System.Data;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;

namespace iValidator.Core
{
    /// <summary>
    /// Text, image, tree and XML helpers shared by the forms and the diagrams.
    /// </summary>
    public static class clsUtility
    {
        #region " private variables "
        private static Control _lockedControl;
        #endregion

        #region " class methods "
        /// <summary>
        /// Wraps each line of the text at spaces so no line is longer than length, where a word
        /// allows.
        /// </summary>
        public static string WrapText(string text, int length)
        {
            StringBuilder sb = new StringBuilder();
            foreach (string line in text.Replace("\r", string.Empty).Split('\n'))
            {
                if (sb.Length > 0) { sb.Append("\n"); }
                sb.Append(WrapLine(line, length));
            }
            return sb.ToString();
        }

        /// <summary>
        /// Breaks one line into pieces of at most length characters, at the last space where there
        /// is one, else in the middle of a word such as a long file path.
        /// </summary>
        public static string WrapLine(string line, int length)
        {
            StringBuilder sb = new StringBuilder();
            while (line.Length > length)
            {
                int cut = line.LastIndexOf(' ', length);
                if (cut <= 0) { cut = length; }
                sb.Append(line.Substring(0, cut).TrimEnd());
                sb.Append("\n");
                line = line.Substring(cut).TrimStart();
            }
            sb.Append(line);
            return sb.ToString();
        }

        public static Bitmap GrayScaleBitmap(Bitmap bmp)
        {
            Bitmap gray = new Bitmap(bmp.Width, bmp.Height);
            ColorMatrix matrix = new ColorMatrix(new float[][]
            {
                new float[] { 0.3f, 0.3f, 0.3f, 0, 0 },
                new float[] { 0.59f, 0.59f, 0.59f, 0, 0 },
                new float[] { 0.11f, 0.11f, 0.11f, 0, 0 },
                new float[] { 0, 0, 0, 1, 0 },
                new float[] { 0, 0, 0, 0, 1 }
            });
            using (ImageAttributes attributes = new ImageAttributes())
            using (Graphics g = Graphics.FromImage(gray))
            {
                attributes.SetColorMatrix(matrix);
                g.DrawImage(bmp, new Rectangle(0, 0, bmp.Width, bmp.Height), 0, 0, bmp.Width, bmp.Height, GraphicsUnit.Pixel, attributes);
            }
            return gray;
        }

        public static bool IsInformaticaExportFile(string file)
        {
            return File.ReadAllText(file).Contains("<POWERMART");
        }

        /// <summary>
        /// Inserts the node before the first node whose Text sorts after it.
        /// </summary>
        public static void InsertSortedNode(TreeNodeCollection nodes, TreeNode node)
        {
            int index = 0;
            while (index < nodes.Count && string.Compare(nodes[index].Text, node.Text, StringComparison.CurrentCultureIgnoreCase) <= 0)
            {
                index++;
            }
            nodes.Insert(index, node);
        }

        /// <summary>
        /// Holds the layout of one control until UnlockWindowUpdate; managed, so it works where
        /// there is no user32.dll.
        /// </summary>
        public static void LockWindowUpdate(Control control)
        {
            _lockedControl = control;
            control.SuspendLayout();
        }

        public static void UnlockWindowUpdate()
        {
            if (_lockedControl == null) { return; }
            _lockedControl.ResumeLayout(true);
            _lockedControl = null;
        }

        /// <summary>
        /// One table per child element name: a column per attribute and a row per element.
        /// </summary>
        public static DataSet BuildDetail(XmlNode node)
        {
            DataSet ds = new DataSet();
            foreach (XmlNode child in node.ChildNodes)
            {
                if (child.NodeType != XmlNodeType.Element) { continue; }

                DataTable table = ds.Tables[child.Name];
                if (table == null)
                {
                    table = ds.Tables.Add(child.Name);
                }

                DataRow row = table.NewRow();
                foreach (XmlAttribute attribute in child.Attributes)
                {
                    if (!table.Columns.Contains(attribute.Name))
                    {
                        table.Columns.Add(attribute.Name);
                    }
                    row[attribute.Name] = attribute.Value;
                }
                table.Rows.Add(row);
            }
            return ds;
        }
        #endregion
    }
}
