using System.Xml;

namespace iValidator.Core.Informatica
{
    public class clsInfRepository : clsInfObjectBase
    {
        // The file's CREATION_DATE, as the file writes it.
        public string ExportDate;

        public clsInfRepository(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
            ExportDate = Attr(node.ParentNode, "CREATION_DATE");
            AddChildren();
        }
    }
}
