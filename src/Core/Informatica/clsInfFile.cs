using System;
using System.Collections.Generic;
using System.IO;
using System.Xml;

namespace iValidator.Core.Informatica
{
    /// <summary>
    /// An export file: reads it (without its DTD), builds its objects and links them.
    /// </summary>
    public class clsInfFile : clsInfObjectBase
    {
        #region " public variables "
        public string File;
        // Every object read from the file, in the file's order.
        internal List<clsInfObjectBase> Objects = new List<clsInfObjectBase>();
        #endregion

        #region " constructors "
        public clsInfFile(string file) : base(Load(file), null)
        {
            File = file;
            Name = Path.GetFileName(file);
            Key = Name.ToUpper();
            AddChildren();

            foreach (clsInfObjectBase obj in Objects)
            {
                if (!obj.IsShortCut) { continue; }
                clsInfObjectBase folder = Find(null, ObjectTypeEnum.FOLDER, Attr(obj.XmlNode, "FOLDERNAME"));
                obj._baseObject = folder == null ? null : Find(folder, obj.ObjectType, Attr(obj.XmlNode, "REFOBJECTNAME"));
                obj.AddUse(obj._baseObject);
            }
            // Linking may create objects, so it runs over those read from the file.
            foreach (clsInfObjectBase obj in Objects.ToArray())
            {
                obj.Link();
            }
        }
        #endregion

        #region " properties "
        /// <summary>
        /// The folder object named like the file without its extension, else the last object of
        /// the last folder (an export writes dependencies first).
        /// </summary>
        public clsInfObjectBase PrimaryObject
        {
            get
            {
                string name = Path.GetFileNameWithoutExtension(File);
                clsInfObjectBase obj = Objects.Find(o => o.Parent is clsInfFolder && string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
                if (obj != null) { return obj; }

                clsInfObjectBase folder = Objects.FindLast(o => o is clsInfFolder);
                return (folder == null || folder.Children.Count == 0) ? null : folder.Children[folder.Children.Count - 1];
            }
        }

        public override string ObjectSummary
        {
            get { return string.Format("file: {0}\n{1}", File, base.ObjectSummary); }
        }
        #endregion

        #region " class methods "
        private static XmlNode Load(string file)
        {
            XmlReaderSettings settings = new XmlReaderSettings();
            settings.DtdProcessing = DtdProcessing.Ignore;
            settings.XmlResolver = null;

            XmlDocument doc = new XmlDocument();
            using (XmlReader reader = XmlReader.Create(file, settings))
            {
                doc.Load(reader);
            }
            return doc.DocumentElement;
        }
        #endregion
    }
}
