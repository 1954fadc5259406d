using System.Xml;

namespace iValidator.Core.Informatica
{
    // A user-defined function (element EXPRMACRO); expressions call it as :UDF.NAME.
    public class clsInfUserDefinedFunction : clsInfObjectBase
    {
        public clsInfUserDefinedFunction(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
        }
    }
}
