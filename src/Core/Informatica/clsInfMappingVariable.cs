/*
 * A mapping's MAPPINGVARIABLE: the base gives its upper name as Key, and DATATYPE gives Type.
 */
using System.Xml;

namespace iValidator.Core.Informatica
{
    public class clsInfMappingVariable : clsInfObjectBase
    {
        // The data type, e.g. "string".
        public string Type;

        public clsInfMappingVariable(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
            Type = Attr(node, "DATATYPE");
        }
    }
}
