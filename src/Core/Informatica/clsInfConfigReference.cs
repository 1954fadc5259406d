using System;
using System.Collections.Generic;
using System.Xml;

namespace iValidator.Core.Informatica
{
    /// <summary>
    /// A session's CONFIGREFERENCE: the CONFIG it names and the attributes it overrides.
    /// </summary>
    public class clsInfConfigReference
    {
        public clsInfConfig Config;
        // Its ATTRIBUTE overrides by lower-case name.
        public Dictionary<string, clsInfProperty> Properties = new Dictionary<string, clsInfProperty>(StringComparer.OrdinalIgnoreCase);
        public string MappingDescription;
        internal string RefObjectName;

        public clsInfConfigReference(XmlNode node)
        {
            RefObjectName = clsInfObjectBase.Attr(node, "REFOBJECTNAME");
            foreach (XmlNode child in node.SelectNodes("ATTRIBUTE"))
            {
                clsInfProperty property = new clsInfProperty(child);
                Properties[property.Name.ToLower()] = property;
            }
            MappingDescription = string.Format("config: {0}\n{1}", RefObjectName, clsInfObjectBase.Summarize(node, false)).TrimEnd();
        }
    }
}
