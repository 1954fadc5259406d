using System.Xml;

namespace iValidator.Core.Informatica
{
    public class clsInfTask : clsInfObjectBase
    {
        // TYPE as the file writes it, e.g. "Command".
        public string TaskType;

        public clsInfTask(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
            TaskType = Attr(node, "TYPE");
        }
    }
}
