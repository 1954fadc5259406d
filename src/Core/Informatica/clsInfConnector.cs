/*
 * Reads one CONNECTOR element's six endpoint attributes into strings, each empty when missing, and
 * builds the key of the instance the link comes from.
 */
using System.Xml;

namespace iValidator.Core.Informatica
{
    /// <summary>
    /// A CONNECTOR: one field link between two instances of a mapping.
    /// </summary>
    public class clsInfConnector
    {
        public string FromField;
        public string FromInstance;
        public string FromInstanceType;
        public string ToField;
        public string ToInstance;
        public string ToInstanceType;
        // The Key of the from-instance.
        public string FromInstanceKey;

        public clsInfConnector(XmlNode node)
        {
            FromField = clsInfObjectBase.Attr(node, "FROMFIELD");
            FromInstance = clsInfObjectBase.Attr(node, "FROMINSTANCE");
            FromInstanceType = clsInfObjectBase.Attr(node, "FROMINSTANCETYPE");
            ToField = clsInfObjectBase.Attr(node, "TOFIELD");
            ToInstance = clsInfObjectBase.Attr(node, "TOINSTANCE");
            ToInstanceType = clsInfObjectBase.Attr(node, "TOINSTANCETYPE");
            // Upper "TYPE.NAME" in the same form as clsInfInstance.Key: FROMINSTANCETYPE
            // "Expression" with FROMINSTANCE "exp_A" gives "EXPRESSION.EXP_A".
            FromInstanceKey = string.Format("{0}.{1}", FromInstanceType, FromInstance).ToUpper();
        }
    }
}
