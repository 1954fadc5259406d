/*
 * Copies an element's NAME and VALUE attributes into strings; either is empty when the attribute
 * is missing, never null.
 */
using System.Xml;

namespace iValidator.Core.Informatica
{
    /// <summary>
    /// A NAME/VALUE attribute element (ATTRIBUTE, TABLEATTRIBUTE).
    /// </summary>
    public class clsInfProperty
    {
        public string Name;
        public string Value;

        public clsInfProperty(XmlNode node)
        {
            Name = clsInfObjectBase.Attr(node, "NAME");
            Value = clsInfObjectBase.Attr(node, "VALUE");
        }
    }
}
