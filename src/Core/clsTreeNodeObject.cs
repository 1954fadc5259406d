using System;
using System.Windows.Forms;

using iValidator.Core.Informatica;

namespace iValidator.Core
{
    /// <summary>
    /// A tree node for an object of an export file, with the icon key frmApp's image list holds
    /// ("IconInformatica" + type + Shortcut/Reusable + result).
    /// </summary>
    public class clsTreeNodeObject : TreeNode
    {
        #region " public variables "
        public clsInfObjectBase usrInformaticaObject;

        // The type part of the task icon keys (a task type names them without "Task" or "-").
        private static readonly string[] _taskIcons = { "TaskAssignment", "TaskCommand", "TaskControl", "TaskDecision", "TaskEmail", "TaskEventRaise", "TaskEventWait", "TaskStart", "TaskTimer", "Session", "Worklet" };

        private bool _isPopulateOnDemand;
        #endregion

        #region " constructors "
        /// <summary>
        /// With isPopulateOnDemand an object with children gets one child with empty text until
        /// Populate adds the real ones; without it the whole subtree is added now.
        /// </summary>
        public clsTreeNodeObject(object informaticaObject, bool isPopulateOnDemand)
        {
            usrInformaticaObject = (clsInfObjectBase)informaticaObject;
            _isPopulateOnDemand = isPopulateOnDemand;
            Text = usrInformaticaObject.Name;
            ImageKey = usrImageKey();
            SelectedImageKey = ImageKey;

            if (usrInformaticaObject.Children.Count == 0) { return; }
            if (isPopulateOnDemand)
            {
                Nodes.Add(string.Empty);
            }
            else
            {
                Populate();
            }
        }
        #endregion

        #region " class methods "
        public void Populate()
        {
            foreach (clsInfObjectBase child in usrInformaticaObject.Children)
            {
                Nodes.Add(new clsTreeNodeObject(child, _isPopulateOnDemand));
            }
        }

        private string usrImageKey()
        {
            clsInfObjectBase obj = usrInformaticaObject;
            string overlay = obj.IsShortCut ? "Shortcut" : clsInfObjectBase.Attr(obj.XmlNode, "REUSABLE") == "YES" ? "Reusable" : string.Empty;
            string type = obj.ObjectType.ToString();

            if (obj is clsInfInstance)
            {
                clsInfInstance instance = obj as clsInfInstance;
                type = clsInfTransformation.TypeTexts[(int)instance.TransformationType, 1];
                if (instance.AssociatedObject != null && instance.AssociatedObject.IsShortCut) { overlay = "Shortcut"; }
            }
            else if (obj is clsInfTransformation)
            {
                type = clsInfTransformation.TypeTexts[(int)(obj as clsInfTransformation).TransformationType, 1];
            }
            else if (obj is clsInfTaskInstance || obj is clsInfTask)
            {
                string taskType = (obj is clsInfTask) ? (obj as clsInfTask).TaskType : (obj as clsInfTaskInstance).TaskType;
                taskType = taskType.Replace("-", string.Empty).Replace(" ", string.Empty);
                type = Array.Find(_taskIcons, t => t.Equals(taskType, StringComparison.OrdinalIgnoreCase) || t.Equals("Task" + taskType, StringComparison.OrdinalIgnoreCase)) ?? "Unknown";
            }
            else if (obj.ObjectType == ObjectTypeEnum.FOLDER && clsInfObjectBase.Attr(obj.XmlNode, "SHARED") == "SHARED")
            {
                type = "FolderShared";
            }
            else if (obj.ObjectType == ObjectTypeEnum.EXPRMACRO)
            {
                type = "UDF";
            }
            else if (obj.ObjectType == ObjectTypeEnum.CONFIG)
            {
                type = "Unknown";
            }
            else
            {
                // FILE gives "File", MAPPING "Mapping" and so on.
                type = type.Substring(0, 1) + type.Substring(1).ToLower();
            }

            return string.Format("IconInformatica{0}{1}{2}", type, overlay, obj.ResultIconSuffix);
        }
        #endregion
    }
}
