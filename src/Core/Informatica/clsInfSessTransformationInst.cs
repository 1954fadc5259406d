using System.Xml;

namespace iValidator.Core.Informatica
{
    /// <summary>
    /// A session's entry for one instance, or for one partition of a partitioned instance: then
    /// Name is "PARTITION.SINSTANCENAME" and Key upper "TRANSFORMATIONTYPE.SINSTANCENAME.PARTITION".
    /// </summary>
    public class clsInfSessTransformationInst : clsInfObjectBase
    {
        // The session's SESSIONEXTENSION for the same instance, or null.
        public clsInfSessionExtension SessionExtension;
        // The Key of the mapping's instance.
        internal string InstanceKey;

        public clsInfSessTransformationInst(XmlNode node, clsInfObjectBase parent, string partition) : base(node, parent)
        {
            InstanceKey = SessionKey(node);
            Name = Attr(node, "SINSTANCENAME");
            Key = InstanceKey;
            if (partition != null)
            {
                Name = string.Format("{0}.{1}", partition, Name);
                Key = string.Format("{0}.{1}", InstanceKey, partition.ToUpper());
            }
        }

        // Its session overrides of the instance's properties.
        public string MappingDescription
        {
            get { return Summarize(XmlNode, false); }
        }
    }
}
