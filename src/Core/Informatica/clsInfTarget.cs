/*
 * A target definition; it adds nothing to the base object.
 */
using System.Xml;

namespace iValidator.Core.Informatica
{
    public class clsInfTarget : clsInfObjectBase
    {
        public clsInfTarget(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
        }
    }
}
