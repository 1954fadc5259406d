/*
 * Builds a FOLDER's tree node; AddChildren creates objects for its folder-level child elements.
 */
using System.Xml;

namespace iValidator.Core.Informatica
{
    public class clsInfFolder : clsInfObjectBase
    {
        public clsInfFolder(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
            AddChildren();
        }
    }
}
