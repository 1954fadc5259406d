/*
 * Builds a mapping or mapplet from its element: the constructor sorts the child elements into
 * instances (the tree children), connectors, mapping variables and, through Create, its own
 * transformations, which join the file's objects but not the tree. Link runs after the whole file
 * is read and shortcuts are resolved; it ties each instance to its object and records the
 * user-defined functions that object calls. MappletPorts reads the ports straight from the XML.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Text.RegularExpressions;
using System.Xml;

namespace iValidator.Core.Informatica
{
    /// <summary>
    /// A mapping or a mapplet; the tree shows its instances under it.
    /// </summary>
    public class clsInfMapping : clsInfObjectBase
    {
        #region " public variables "
        public bool IsMapplet;
        // By instance Key, any case.
        public Dictionary<string, clsInfInstance> Instances = new Dictionary<string, clsInfInstance>(StringComparer.OrdinalIgnoreCase);
        public List<clsInfConnector> Connectors = new List<clsInfConnector>();
        // By upper name (with its "$$"), any case.
        public Dictionary<string, clsInfMappingVariable> MappingVariables = new Dictionary<string, clsInfMappingVariable>(StringComparer.OrdinalIgnoreCase);
        // The functions its expressions call (":UDF.NAME") that the file holds, by upper name.
        public Dictionary<string, clsInfUserDefinedFunction> UdfDependancies = new Dictionary<string, clsInfUserDefinedFunction>(StringComparer.OrdinalIgnoreCase);
        // The session whose MAPPINGNAME names it.
        public clsInfSession Session;

        private static readonly Regex _udfCall = new Regex(@":UDF\.(\w+)");
        #endregion

        #region " constructors "
        public clsInfMapping(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
            IsMapplet = ObjectType == ObjectTypeEnum.MAPPLET;
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "INSTANCE":
                        clsInfInstance instance = new clsInfInstance(child, this);
                        // Instances is keyed by "TRANSFORMATION_TYPE.NAME", so a later instance
                        // with the same type and name replaces the earlier one there, while both
                        // stay in Children.
                        Instances[instance.Key] = instance;
                        Children.Add(instance);
                        break;
                    case "CONNECTOR":
                        Connectors.Add(new clsInfConnector(child));
                        break;
                    case "MAPPINGVARIABLE":
                        clsInfMappingVariable variable = new clsInfMappingVariable(child, this);
                        MappingVariables[variable.Key] = variable;
                        break;
                    // Create returns null for elements it does not know, and that result is
                    // dropped here.
                    default:
                        // its own (not reusable) transformations
                        Create(child, this);
                        break;
                }
            }
        }
        #endregion

        #region " properties "
        /// <summary>
        /// The ports of a mapplet: the fields of its input (PORTTYPE INPUT) and output (OUTPUT)
        /// transformations.
        /// </summary>
        public DataTable MappletPorts
        {
            get
            {
                DataTable table = new DataTable("Ports");
                foreach (string column in new string[] { "TRANSFORMATION", "NAME", "DATATYPE", "PRECISION", "SCALE", "PORTTYPE" })
                {
                    table.Columns.Add(column);
                }
                // Only Input and Output Transformation elements directly under this element are
                // read; a TYPE starting with "Input" gives INPUT, anything else gives OUTPUT.
                foreach (XmlNode field in XmlNode.SelectNodes("TRANSFORMATION[@TYPE='Input Transformation' or @TYPE='Output Transformation']/TRANSFORMFIELD"))
                {
                    table.Rows.Add(Attr(field.ParentNode, "NAME"), Attr(field, "NAME"), Attr(field, "DATATYPE"), Attr(field, "PRECISION"), Attr(field, "SCALE"), Attr(field.ParentNode, "TYPE").StartsWith("Input") ? "INPUT" : "OUTPUT");
                }
                return table;
            }
        }
        #endregion

        #region " class methods "
        internal override void Link()
        {
            foreach (clsInfInstance instance in Instances.Values)
            {
                // LinkInstance searches this mapping before the folder, so an own transformation
                // wins over a folder one of the same name.
                instance.LinkInstance();
                // AddUse skips null and objects whose Parent is this mapping, so only objects
                // outside it reach Uses.
                AddUse(instance.AssociatedObject);

                // BaseObject follows a shortcut to the object clsInfFile resolved before Link; an
                // unresolved shortcut gives null and is skipped.
                clsInfObjectBase obj = instance.AssociatedObject == null ? null : instance.AssociatedObject.BaseObject;
                if (obj == null) { continue; }
                foreach (Match match in _udfCall.Matches(obj.XmlNode.InnerXml))
                {
                    // Searches the whole file in any case: ":UDF.TRIM_ALL(x)" gives group
                    // "TRIM_ALL"; a name with no EXPRMACRO in the file is skipped.
                    clsInfUserDefinedFunction udf = Find(null, ObjectTypeEnum.EXPRMACRO, match.Groups[1].Value) as clsInfUserDefinedFunction;
                    if (udf == null) { continue; }
                    // Keyed by Key, so a function called from several instances is stored once.
                    UdfDependancies[udf.Key] = udf;
                    AddUse(udf);
                }
            }
        }
        #endregion
    }
}
