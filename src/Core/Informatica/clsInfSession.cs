/*
 * Builds a session from its XML element: one entry per transformation instance, or one entry per
 * partition when an instance has two or more PARTITION children. It also reads the config
 * reference and the SESSIONEXTENSION elements, which are matched to entries by instance key. Link
 * runs later and ties the session to the mapping named by MAPPINGNAME, then resolves the config.
 * TaskInstance is not set here but by the task instance that runs the session.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace iValidator.Core.Informatica
{
    public class clsInfSession : clsInfObjectBase
    {
        #region " public variables "
        public clsInfConfigReference ConfigReference;
        // Keyed like the mapping's instances; a partitioned instance gives one entry per partition.
        public Dictionary<string, clsInfSessTransformationInst> SessTransformationInsts = new Dictionary<string, clsInfSessTransformationInst>(StringComparer.OrdinalIgnoreCase);
        // The workflow task instance that runs it.
        public clsInfTaskInstance TaskInstance;
        #endregion

        #region " constructors "
        public clsInfSession(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
            Dictionary<string, XmlNode> extensions = new Dictionary<string, XmlNode>(StringComparer.OrdinalIgnoreCase);
            foreach (XmlNode child in node.ChildNodes)
            {
                switch (child.Name)
                {
                    case "SESSTRANSFORMATIONINST":
                        XmlNodeList partitions = child.SelectNodes("PARTITION");
                        // Zero or one PARTITION gives a single entry with no partition name; two
                        // or more give one entry per partition, all built from the same element.
                        if (partitions.Count < 2)
                        {
                            AddEntry(new clsInfSessTransformationInst(child, this, null));
                            break;
                        }
                        foreach (XmlNode partition in partitions)
                        {
                            AddEntry(new clsInfSessTransformationInst(child, this, Attr(partition, "NAME")));
                        }
                        break;
                    case "CONFIGREFERENCE":
                        ConfigReference = new clsInfConfigReference(child);
                        break;
                    case "SESSIONEXTENSION":
                        // A later extension with the same key replaces an earlier one.
                        extensions[SessionKey(child)] = child;
                        break;
                }
            }

            // Extensions are attached only after every child is read, so an extension is found
            // even when it comes before its entry. All partition entries of one instance share the
            // same extension node, each wrapped under its own name and key; an extension with no
            // matching entry is dropped.
            foreach (clsInfSessTransformationInst entry in SessTransformationInsts.Values)
            {
                if (extensions.ContainsKey(entry.InstanceKey))
                {
                    entry.SessionExtension = new clsInfSessionExtension(extensions[entry.InstanceKey], entry, entry.Name, entry.Key);
                }
            }
        }
        #endregion

        #region " class methods "
        private void AddEntry(clsInfSessTransformationInst entry)
        {
            // A duplicate key overwrites the earlier entry.
            SessTransformationInsts[entry.Key] = entry;
        }

        /// <summary>
        /// Links it to its mapping (marking partitioned instances) and its config.
        /// </summary>
        internal override void Link()
        {
            clsInfMapping mapping = Find(Folder, ObjectTypeEnum.MAPPING, Attr(XmlNode, "MAPPINGNAME")) as clsInfMapping;
            if (mapping != null)
            {
                AddUse(mapping);
                // Only the first session linked to a mapping is recorded on it.
                if (mapping.Session == null) { mapping.Session = this; }
                foreach (clsInfSessTransformationInst entry in SessTransformationInsts.Values)
                {
                    // An entry whose Key differs from its InstanceKey is taken as a partition, and
                    // the mapping instance it belongs to is marked Partition.
                    if (entry.Key != entry.InstanceKey && mapping.Instances.ContainsKey(entry.InstanceKey))
                    {
                        mapping.Instances[entry.InstanceKey].Type = InfInstanceTypeEnum.Partition;
                    }
                }
            }

            string name = ConfigReference.RefObjectName;
            // The session's folder is searched first, then with no folder, so a config in the
            // folder wins over one of the same name elsewhere.
            ConfigReference.Config = (Find(Folder, ObjectTypeEnum.CONFIG, name) ?? Find(null, ObjectTypeEnum.CONFIG, name)) as clsInfConfig;
            AddUse(ConfigReference.Config);
        }
        #endregion
    }
}
