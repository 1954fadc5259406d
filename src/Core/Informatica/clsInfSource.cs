/*
 * A source definition; it adds nothing to the base object.
 */
using System.Xml;

namespace iValidator.Core.Informatica
{
    public class clsInfSource : clsInfObjectBase
    {
        public clsInfSource(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
        }
    }
}
