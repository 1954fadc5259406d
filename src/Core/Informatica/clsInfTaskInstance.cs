/*
 * Wraps a task instance element: its task type, its enabled and reusable flags, and its own
 * SESSIONEXTENSION overrides keyed like session entries. LinkTaskInstance, called from the owning
 * workflow's Link, resolves the task, session or worklet it runs. It also claims a session that
 * has no task instance yet and splits overrides of partitioned instances into one per partition. A
 * disabled instance yields a warning.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace iValidator.Core.Informatica
{
    /// <summary>
    /// A TASKINSTANCE of a workflow or worklet.
    /// </summary>
    public class clsInfTaskInstance : clsInfObjectBase
    {
        #region " public variables "
        // TASKTYPE as the file writes it, e.g. "Session".
        public string TaskType;
        public bool IsEnabled;
        public bool IsReusable;
        // The task, session or worklet it names.
        public clsInfObjectBase AssociatedObject;
        // Its own SESSIONEXTENSION elements, keyed like the mapping's instances.
        public Dictionary<string, clsInfSessionExtension> SessionExtensionOverrides = new Dictionary<string, clsInfSessionExtension>(StringComparer.OrdinalIgnoreCase);
        #endregion

        #region " constructors "
        public clsInfTaskInstance(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
            TaskType = Attr(node, "TASKTYPE");
            // Any value but exactly "NO" counts as enabled, while only exactly "YES" counts as
            // reusable; both comparisons are case-sensitive.
            IsEnabled = Attr(node, "ISENABLED") != "NO";
            IsReusable = Attr(node, "REUSABLE") == "YES";
            foreach (XmlNode child in node.SelectNodes("SESSIONEXTENSION"))
            {
                string key = SessionKey(child);
                // A second override with the same key replaces the first.
                SessionExtensionOverrides[key] = new clsInfSessionExtension(child, this, Attr(child, "SINSTANCENAME"), key);
            }
        }
        #endregion

        #region " properties "
        public clsInfWorkflow Workflow
        {
            // The cast throws if the parent is some other type of object.
            get { return (clsInfWorkflow)Parent; }
        }

        public override string ObjectSummary
        {
            // Once linked, the associated object's summary follows the instance's own summary
            // after a blank line.
            get { return AssociatedObject == null ? base.ObjectSummary : string.Format("{0}\n\n{1}", base.ObjectSummary, AssociatedObject.ObjectSummary); }
        }

        protected override bool IsChecked
        {
            get { return true; }
        }
        #endregion

        #region " class methods "
        /// <summary>
        /// Finds what it runs inside its workflow first, then in the folder.
        /// </summary>
        internal void LinkTaskInstance()
        {
            ObjectTypeEnum type = ObjectTypeEnum.TASK;
            // Case is ignored; any TaskType other than Session or Worklet is looked up as a plain
            // task.
            if (TaskType.Equals("Session", StringComparison.OrdinalIgnoreCase)) { type = ObjectTypeEnum.SESSION; }
            if (TaskType.Equals("Worklet", StringComparison.OrdinalIgnoreCase)) { type = ObjectTypeEnum.WORKLET; }

            string name = Attr(XmlNode, "TASKNAME");
            // The parent workflow is searched first, so a task defined inside the workflow wins
            // over a folder object of the same name.
            AssociatedObject = Find(Parent, type, name) ?? Find(Folder, type, name);
            AddUse(AssociatedObject);

            clsInfSession session = AssociatedObject as clsInfSession;
            // Only the first task instance to link claims the session.
            if (session != null && session.TaskInstance == null)
            {
                session.TaskInstance = this;
            }
            if (session == null) { return; }

            // An override of an instance the session partitions is held once per partition,
            // named and keyed like that partition's session entry.
            foreach (clsInfSessionExtension sessionExtension in new List<clsInfSessionExtension>(SessionExtensionOverrides.Values))
            {
                foreach (clsInfSessTransformationInst entry in session.SessTransformationInsts.Values)
                {
                    // For example, an override of an instance split into two partitions is removed
                    // from under the instance key and re-added twice, both wrapping the same XML
                    // node, under each partition entry's key and name. The outer loop walks a copy
                    // of the values because the dictionary changes inside it.
                    if (entry.InstanceKey == sessionExtension.Key && entry.Key != entry.InstanceKey)
                    {
                        SessionExtensionOverrides.Remove(entry.InstanceKey);
                        SessionExtensionOverrides[entry.Key] = new clsInfSessionExtension(sessionExtension.XmlNode, this, entry.Name, entry.Key);
                    }
                }
            }
        }

        protected override void AddChecks(List<clsInfResult> results)
        {
            if (!IsEnabled)
            {
                results.Add(new clsInfResult(InfResultTypeEnum.Warn, this, string.Format("Task instance {0} is disabled", Name)));
            }
        }
        #endregion
    }
}
