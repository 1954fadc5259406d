using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml;

namespace iValidator.Core.Informatica
{
    /// <summary>
    /// An INSTANCE of a mapping or mapplet.
    /// </summary>
    public class clsInfInstance : clsInfObjectBase
    {
        #region " public variables "
        public InfInstanceTypeEnum Type;
        public TransformationTypeEnum TransformationType;
        // TRANSFORMATION_TYPE as the file writes it, e.g. "Lookup Procedure".
        public string TransformationTypeAsString;
        // "TRANSFORMATION_TYPE.NAME" in the file's case, as connectors name the instance.
        public string TransformationTypeDotName;
        // The source, target, transformation, mapplet or shortcut it names.
        public clsInfObjectBase AssociatedObject;

        private static readonly Regex _reference = new Regex(@"(\:(LKP|SP)\.\w+)|(\$\$\w+)");
        #endregion

        #region " constructors "
        public clsInfInstance(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
            TransformationTypeAsString = Attr(node, "TRANSFORMATION_TYPE");
            TransformationTypeDotName = string.Format("{0}.{1}", TransformationTypeAsString, Name);
            Key = TransformationTypeDotName.ToUpper();
            TransformationType = clsInfTransformation.ParseType(TransformationTypeAsString);
            Type = (InfInstanceTypeEnum)Enum.Parse(typeof(InfInstanceTypeEnum), Attr(node, "TYPE"), true);
        }
        #endregion

        #region " properties "
        /// <summary>
        /// Its object's properties and expressions, for the diagram.
        /// </summary>
        public string MappingDescription
        {
            get
            {
                clsInfObjectBase obj = AssociatedObject == null ? null : AssociatedObject.BaseObject;
                return obj == null ? string.Empty : Summarize(obj.XmlNode, false);
            }
        }

        protected override bool IsChecked
        {
            get { return true; }
        }
        #endregion

        #region " class methods "
        /// <summary>
        /// Its connectors: rows of incoming fields have porttype INPUT, of outgoing ones OUTPUT.
        /// </summary>
        public DataTable InstanceConnectionsAsDataTable()
        {
            DataTable table = new DataTable("Connections");
            foreach (string column in new string[] { "porttype", "Port", "Instance", "Instance Type", "Instance Port" })
            {
                table.Columns.Add(column);
            }
            foreach (clsInfConnector connector in ((clsInfMapping)Parent).Connectors)
            {
                if (connector.ToInstance == Name && connector.ToInstanceType == TransformationTypeAsString)
                {
                    table.Rows.Add("INPUT", connector.ToField, connector.FromInstance, connector.FromInstanceType, connector.FromField);
                }
                if (connector.FromInstance == Name && connector.FromInstanceType == TransformationTypeAsString)
                {
                    table.Rows.Add("OUTPUT", connector.FromField, connector.ToInstance, connector.ToInstanceType, connector.ToField);
                }
            }
            return table;
        }

        /// <summary>
        /// Finds its object inside the mapping first, then in the folder.
        /// </summary>
        internal void LinkInstance()
        {
            ObjectTypeEnum type = (ObjectTypeEnum)Enum.Parse(typeof(ObjectTypeEnum), Attr(XmlNode, "TYPE"));
            string name = Attr(XmlNode, "TRANSFORMATION_NAME");
            AssociatedObject = Find(Parent, type, name) ?? Find(Folder, type, name);
            AddUse(AssociatedObject);
        }

        /// <summary>
        /// Error for each :LKP, :SP or $$ name in its object that the mapping does not hold (as
        /// the diagram draws red); Info for a lookup SQL override or source qualifier SQL query.
        /// </summary>
        protected override void AddChecks(List<clsInfResult> results)
        {
            clsInfObjectBase obj = AssociatedObject == null ? null : AssociatedObject.BaseObject;
            if (obj == null || TransformationType == TransformationTypeEnum.Mapplet) { return; }

            clsInfMapping mapping = (clsInfMapping)Parent;
            List<string> names = new List<string>();
            foreach (Match match in _reference.Matches(obj.XmlNode.InnerXml))
            {
                string name = match.Value.ToUpper();
                if (names.Contains(name)) { continue; }
                names.Add(name);

                bool isHeld;
                if (name.StartsWith(":LKP."))
                {
                    isHeld = mapping.Instances.ContainsKey("LOOKUP PROCEDURE." + name.Substring(5));
                }
                else if (name.StartsWith(":SP."))
                {
                    isHeld = mapping.Instances.ContainsKey("STORED PROCEDURE." + name.Substring(4));
                }
                else
                {
                    isHeld = mapping.MappingVariables.ContainsKey(name);
                }
                if (!isHeld)
                {
                    results.Add(new clsInfResult(InfResultTypeEnum.Error, this, string.Format("{0} names {1}, which {2} {3} does not hold", Name, match.Value, mapping.ObjectType.ToString().ToLower(), mapping.Name)));
                }
            }

            if (obj is clsInfTransformation)
            {
                ((clsInfTransformation)obj).AddSqlCheck(results, this);
            }
        }
        #endregion
    }
}
