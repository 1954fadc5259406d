using System.Xml;

namespace iValidator.Core.Informatica
{
    /// <summary>
    /// A SESSIONEXTENSION (reader, writer, connections) of a session entry or a task instance,
    /// named and keyed like the entry or instance it is for.
    /// </summary>
    public class clsInfSessionExtension : clsInfObjectBase
    {
        public clsInfSessionExtension(XmlNode node, clsInfObjectBase parent, string name, string key) : base(node, parent)
        {
            Name = name;
            Key = key;
        }

        // Its connections and attributes.
        public override string ObjectSummary
        {
            get { return Summarize(XmlNode, false); }
        }
    }
}
