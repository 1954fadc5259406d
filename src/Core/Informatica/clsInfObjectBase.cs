using System;
using System.Collections.Generic;
using System.Net;
using System.Text;
using System.Xml;

namespace iValidator.Core.Informatica
{
    /// <summary>
    /// One object of an export file: its element, parent, tree children, what it uses and its
    /// check results.
    /// </summary>
    public class clsInfObjectBase
    {
        #region " public variables "
        public string Name;
        public string Key;
        public string Guid = System.Guid.NewGuid().ToString();
        public XmlNode XmlNode;
        public clsInfObjectBase Parent;
        public ObjectTypeEnum ObjectType;
        public bool IsShortCut;
        public string Description;
        // The objects the tree shows under this one.
        public List<clsInfObjectBase> Children = new List<clsInfObjectBase>();
        // The objects this one uses, found when the file is linked.
        public List<clsInfObjectBase> Uses = new List<clsInfObjectBase>();

        internal clsInfObjectBase _baseObject;
        private List<clsInfResult> _results;
        #endregion

        #region " constructors "
        public clsInfObjectBase(XmlNode node, clsInfObjectBase parent)
        {
            XmlNode = node;
            Parent = parent;
            Name = Attr(node, "NAME");
            Key = Name.ToUpper();
            Description = Attr(node, "DESCRIPTION");
            IsShortCut = node.Name == "SHORTCUT";

            // The file itself has no parent and keeps FILE.
            if (parent != null)
            {
                ObjectType = (ObjectTypeEnum)Enum.Parse(typeof(ObjectTypeEnum), IsShortCut ? Attr(node, "OBJECTTYPE") : node.Name);
                InfFile.Objects.Add(this);
            }
        }
        #endregion

        #region " properties "
        /// <summary>
        /// The referenced object for a shortcut (null when the file lacks it), else the object
        /// itself.
        /// </summary>
        public clsInfObjectBase BaseObject
        {
            get { return IsShortCut ? _baseObject : this; }
        }

        public clsInfRepository Repository
        {
            get { return Ancestor<clsInfRepository>(); }
        }

        public clsInfFolder Folder
        {
            get { return Ancestor<clsInfFolder>(); }
        }

        internal clsInfFile InfFile
        {
            get { return Ancestor<clsInfFile>(); }
        }

        public virtual string ObjectSummary
        {
            get { return Summarize(XmlNode, true); }
        }

        public string ObjectSummaryAsHTML
        {
            get { return string.Format("<table>\n<tr><th class='h1'>{0}</th></tr>\n<tr><td><pre>{1}</pre></td></tr>\n</table>\n", Html(ToString()), Html(ObjectSummary)); }
        }

        /// <summary>
        /// What the object uses and which objects of the file use it.
        /// </summary>
        public string Dependencies
        {
            get
            {
                StringBuilder sb = new StringBuilder("Uses:\n");
                AppendList(sb, Uses);
                sb.Append("\nUsed by:\n");
                AppendList(sb, InfFile.Objects.FindAll(o => o.Uses.Contains(this) && !(o is clsInfInstance) && !(o is clsInfTaskInstance)));
                return sb.ToString();
            }
        }

        /// <summary>
        /// The object's own check results followed by those of its tree children.
        /// </summary>
        public List<clsInfResult> Results
        {
            get
            {
                if (_results == null)
                {
                    _results = new List<clsInfResult>();
                    AddChecks(_results);
                    foreach (clsInfObjectBase child in Children)
                    {
                        _results.AddRange(child.Results);
                    }
                }
                return _results;
            }
        }

        /// <summary>
        /// True when a check applies to the object or to one below it in the tree.
        /// </summary>
        public bool HasChecks
        {
            get { return IsChecked || Children.Exists(c => c.HasChecks); }
        }

        /// <summary>
        /// The result overlay of the tree icon: Error, Warn, Info, Pass (checked, none of those) or
        /// empty.
        /// </summary>
        public string ResultIconSuffix
        {
            get
            {
                if (Results.Exists(r => r.ResultType == InfResultTypeEnum.Error)) { return "Error"; }
                if (Results.Exists(r => r.ResultType == InfResultTypeEnum.Warn)) { return "Warn"; }
                if (Results.Exists(r => r.ResultType == InfResultTypeEnum.Info)) { return "Info"; }
                return HasChecks ? "Pass" : string.Empty;
            }
        }

        protected virtual bool IsChecked
        {
            get { return IsShortCut; }
        }
        #endregion

        #region " class methods "
        /// <summary>
        /// The results the Error/Warn/Info buttons let through, as an HTML table; empty when none.
        /// </summary>
        public string ExtendedResultsAsHTML()
        {
            bool[] isShown = { clsApp.IsReportResultError, clsApp.IsReportResultWarn, clsApp.IsReportResultInfo };
            string[] colors = { "red", "darkorange", "blue" };
            StringBuilder sb = new StringBuilder();
            foreach (clsInfResult result in Results)
            {
                if (!isShown[(int)result.ResultType]) { continue; }
                sb.AppendFormat("<tr><td style='color:{0}'>{1}</td><td>{2}</td><td>{3}</td></tr>\n", colors[(int)result.ResultType], result.ResultType, Html(result.Object.ToString()), Html(result.Text));
            }
            if (sb.Length == 0) { return string.Empty; }
            return string.Format("<table>\n<tr><th class='h1'>Result</th><th class='h1'>Object</th><th class='h1'>Check</th></tr>\n{0}</table>\n", sb);
        }

        public override string ToString()
        {
            return string.Format("{0} {1}", ObjectType, Name);
        }

        protected virtual void AddChecks(List<clsInfResult> results)
        {
            if (IsShortCut && _baseObject == null)
            {
                results.Add(new clsInfResult(InfResultTypeEnum.Warn, this, string.Format("Shortcut to {0}/{1}: the object is not in the file", Attr(XmlNode, "FOLDERNAME"), Attr(XmlNode, "REFOBJECTNAME"))));
            }
        }

        /// <summary>
        /// Links the object to the objects it names, once the whole file is read.
        /// </summary>
        internal virtual void Link()
        {
        }

        internal void AddUse(clsInfObjectBase obj)
        {
            if (obj != null && obj.Parent != this && !Uses.Contains(obj))
            {
                Uses.Add(obj);
            }
        }

        /// <summary>
        /// The object of the type and name (any case) under parent, or anywhere when parent is null.
        /// </summary>
        internal clsInfObjectBase Find(clsInfObjectBase parent, ObjectTypeEnum type, string name)
        {
            return InfFile.Objects.Find(o => (parent == null || o.Parent == parent) && o.ObjectType == type && string.Equals(o.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// Creates the objects of the node's child elements and shows them in the tree.
        /// </summary>
        protected void AddChildren()
        {
            foreach (XmlNode child in XmlNode.ChildNodes)
            {
                clsInfObjectBase obj = Create(child, this);
                if (obj != null) { Children.Add(obj); }
            }
        }

        /// <summary>
        /// The object for a repository, folder or folder-level element (a shortcut gives the class
        /// of what it references); null for other elements.
        /// </summary>
        internal static clsInfObjectBase Create(XmlNode node, clsInfObjectBase parent)
        {
            switch (node.Name == "SHORTCUT" ? Attr(node, "OBJECTTYPE") : node.Name)
            {
                case "REPOSITORY": return new clsInfRepository(node, parent);
                case "FOLDER": return new clsInfFolder(node, parent);
                case "SOURCE": return new clsInfSource(node, parent);
                case "TARGET": return new clsInfTarget(node, parent);
                case "TRANSFORMATION": return new clsInfTransformation(node, parent);
                case "MAPPLET":
                case "MAPPING": return new clsInfMapping(node, parent);
                case "CONFIG": return new clsInfConfig(node, parent);
                case "SESSION": return new clsInfSession(node, parent);
                case "TASK": return new clsInfTask(node, parent);
                case "WORKLET":
                case "WORKFLOW": return new clsInfWorkflow(node, parent);
                case "EXPRMACRO": return new clsInfUserDefinedFunction(node, parent);
                default: return null;
            }
        }

        internal static string Attr(XmlNode node, string name)
        {
            XmlAttribute attr = node.Attributes == null ? null : node.Attributes[name];
            return attr == null ? string.Empty : attr.Value;
        }

        /// <summary>
        /// Upper "TRANSFORMATIONTYPE.SINSTANCENAME" of a session element, the form of instance keys.
        /// </summary>
        internal static string SessionKey(XmlNode node)
        {
            return string.Format("{0}.{1}", Attr(node, "TRANSFORMATIONTYPE"), Attr(node, "SINSTANCENAME")).ToUpper();
        }

        /// <summary>
        /// Text lines of a node: its own non-empty attributes (when asked), then for each child its
        /// NAME with its VALUE, its EXPRESSION (where not just the port name) or its CONNECTIONNAME.
        /// </summary>
        internal static string Summarize(XmlNode node, bool isWithAttributes)
        {
            StringBuilder sb = new StringBuilder();
            if (isWithAttributes)
            {
                foreach (XmlAttribute attr in node.Attributes)
                {
                    if (attr.Value.Length > 0) { sb.AppendFormat("{0}: {1}\n", attr.Name, attr.Value); }
                }
            }
            foreach (XmlNode child in node.ChildNodes)
            {
                string name = Attr(child, "NAME");
                string expression = Attr(child, "EXPRESSION");
                if (Attr(child, "VALUE").Length > 0)
                {
                    sb.AppendFormat("{0}: {1}\n", name, Attr(child, "VALUE"));
                }
                else if (expression.Length > 0 && expression != name)
                {
                    sb.AppendFormat("{0} = {1}\n", name, expression);
                }
                else if (Attr(child, "CONNECTIONNAME").Length > 0)
                {
                    sb.AppendFormat("{0}: {1}\n", Attr(child, "CNXREFNAME"), Attr(child, "CONNECTIONNAME"));
                }
            }
            return sb.ToString().TrimEnd();
        }

        private static string Html(string text)
        {
            return WebUtility.HtmlEncode(text);
        }

        private static void AppendList(StringBuilder sb, List<clsInfObjectBase> objects)
        {
            foreach (clsInfObjectBase obj in objects)
            {
                sb.AppendFormat("    {0} (folder {1})\n", obj, obj.Folder == null ? string.Empty : obj.Folder.Name);
            }
            if (objects.Count == 0) { sb.Append("    (none)\n"); }
        }

        private T Ancestor<T>() where T : clsInfObjectBase
        {
            for (clsInfObjectBase obj = this; obj != null; obj = obj.Parent)
            {
                if (obj is T) { return (T)obj; }
            }
            return null;
        }
        #endregion
    }
}
