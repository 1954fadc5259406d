using System.Xml;

namespace iValidator.Core.Informatica
{
    /// <summary>
    /// A WORKFLOWLINK between two task instances, by their names.
    /// </summary>
    public class clsInfWorkflowLink
    {
        public string FromTask;
        public string ToTask;
        public string Condition;

        public clsInfWorkflowLink(XmlNode node)
        {
            FromTask = clsInfObjectBase.Attr(node, "FROMTASK");
            ToTask = clsInfObjectBase.Attr(node, "TOTASK");
            Condition = clsInfObjectBase.Attr(node, "CONDITION");
        }
    }
}
