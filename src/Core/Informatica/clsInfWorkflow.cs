/*
 * Builds a workflow or worklet from its element. Task instances are kept both in TaskInstances and
 * as tree children, links are recorded by task name, and any other child element is passed to
 * Create. Link then resolves each task instance and records what it runs as used by the workflow.
 */
using System.Collections.Generic;
using System.Xml;

namespace iValidator.Core.Informatica
{
    /// <summary>
    /// A workflow or a worklet; the tree shows its task instances under it.
    /// </summary>
    public class clsInfWorkflow : clsInfObjectBase
    {
        public List<clsInfTaskInstance> TaskInstances = new List<clsInfTaskInstance>();
        public List<clsInfWorkflowLink> WorkflowLinks = new List<clsInfWorkflowLink>();

        public clsInfWorkflow(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "TASKINSTANCE":
                        clsInfTaskInstance taskInstance = new clsInfTaskInstance(child, this);
                        TaskInstances.Add(taskInstance);
                        // Added to Children so the tree shows it under the workflow.
                        Children.Add(taskInstance);
                        break;
                    case "WORKFLOWLINK":
                        WorkflowLinks.Add(new clsInfWorkflowLink(child));
                        break;
                    default:
                        // its own tasks, sessions and worklets
                        Create(child, this);
                        break;
                }
            }
        }

        internal override void Link()
        {
            foreach (clsInfTaskInstance taskInstance in TaskInstances)
            {
                // This call must come first because it sets the AssociatedObject that AddUse
                // records.
                taskInstance.LinkTaskInstance();
                AddUse(taskInstance.AssociatedObject);
            }
        }
    }
}
