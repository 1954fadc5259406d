/*
 * Holds a CONFIG element; the base constructor reads its name and type.
 */
using System.Xml;

namespace iValidator.Core.Informatica
{
    public class clsInfConfig : clsInfObjectBase
    {
        public clsInfConfig(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
        }
    }
}
