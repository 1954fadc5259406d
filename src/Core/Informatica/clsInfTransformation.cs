/*
 * Wraps a transformation element: its type, read from OBJECTSUBTYPE for a shortcut and from TYPE
 * otherwise, and its TABLEATTRIBUTE properties. TypeTexts pairs each type with its file text and
 * icon key. ParseType and the tree icon code index that table by the enum's numeric value. Checks
 * cover shortcuts, lookups and source qualifiers, and add an info result when a SQL override or
 * query is set.
 */
using System;
using System.Collections.Generic;
using System.Xml;

namespace iValidator.Core.Informatica
{
    public class clsInfTransformation : clsInfObjectBase
    {
        #region " public variables "
        // For each TransformationTypeEnum value, in its order: the type's text in the file and
        // the type part of its tree icon key.
        internal static readonly string[,] TypeTexts =
        {
            { "", "TransUnknown" },
            { "Source Definition", "Source" },
            { "Target Definition", "Target" },
            { "Mapplet", "Mapplet" },
            { "Source Qualifier", "TransSourceQualifier" },
            { "Lookup Procedure", "TransLookup" },
            { "Aggregator", "TransAggregator" },
            { "Custom Transformation", "TransCustomTransformation" },
            { "Expression", "TransExpression" },
            { "Filter", "TransFilter" },
            { "Input Transformation", "TransInput" },
            { "Joiner", "TransJoiner" },
            { "XML Generator", "TransMidstreamXMLGenerator" },
            { "XML Parser", "TransMidstreamXMLParser" },
            { "Normalizer", "TransNormalizer" },
            { "Output Transformation", "TransOutput" },
            { "Rank", "TransRank" },
            { "Router", "TransRouter" },
            { "Sequence", "TransSequenceGenerator" },
            { "Sorter", "TransSorter" },
            { "Application Source Qualifier", "TransSourceQualifierApp" },
            { "App Multi-Group Source Qualifier", "TransSourceQualifierAppMultiGroup" },
            { "MQ Source Qualifier", "TransSourceQualifierMQSeries" },
            { "XML Source Qualifier", "TransSourceQualifierXML" },
            { "Stored Procedure", "TransStoredProcedure" },
            { "Transaction Control", "TransTransactionControl" },
            { "Union Transformation", "TransUnion" },
            { "Update Strategy", "TransUpdateStrategy" }
        };

        /// <summary>
        /// This value is also used as a row index into TypeTexts, so the enum's order must match
        /// the table's rows exactly.
        /// </summary>
        public TransformationTypeEnum TransformationType;
        // Its TABLEATTRIBUTE elements.
        public List<clsInfProperty> Properties = new List<clsInfProperty>();
        #endregion

        #region " constructors "
        public clsInfTransformation(XmlNode node, clsInfObjectBase parent) : base(node, parent)
        {
            TransformationType = ParseType(Attr(node, IsShortCut ? "OBJECTSUBTYPE" : "TYPE"));
            foreach (XmlNode child in node.SelectNodes("TABLEATTRIBUTE"))
            {
                Properties.Add(new clsInfProperty(child));
            }
        }
        #endregion

        #region " class methods "
        internal static TransformationTypeEnum ParseType(string text)
        {
            // The loop starts at 1, so the empty text of row 0 never matches; case is ignored, so
            // "expression" gives row 8, and unknown text such as "Java" falls through to Unknown.
            for (int i = 1; i < TypeTexts.GetLength(0); i++)
            {
                if (string.Equals(TypeTexts[i, 0], text, StringComparison.OrdinalIgnoreCase)) { return (TransformationTypeEnum)i; }
            }
            return TransformationTypeEnum.Unknown;
        }

        protected override bool IsChecked
        {
            get { return IsShortCut || TransformationType == TransformationTypeEnum.LOOKUP_PROCEDURE || TransformationType == TransformationTypeEnum.SOURCEQUALIFIER; }
        }

        protected override void AddChecks(List<clsInfResult> results)
        {
            // Base checks run first, then the SQL check reports on this object itself.
            base.AddChecks(results);
            AddSqlCheck(results, this);
        }

        /// <summary>
        /// Info on obj when this lookup has a SQL override or this source qualifier a SQL query.
        /// </summary>
        internal void AddSqlCheck(List<clsInfResult> results, clsInfObjectBase obj)
        {
            // The property name depends on the type: lookups use "Lookup Sql Override", source
            // qualifiers use "Sql Query", and every other type gives null.
            string name = TransformationType == TransformationTypeEnum.LOOKUP_PROCEDURE ? "Lookup Sql Override" : TransformationType == TransformationTypeEnum.SOURCEQUALIFIER ? "Sql Query" : null;
            // Names are matched ignoring case, and the first match wins.
            clsInfProperty property = Properties.Find(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
            // An empty value counts as unset; the result is reported on obj, which can be an
            // object other than this transformation.
            if (property != null && property.Value.Length > 0)
            {
                results.Add(new clsInfResult(InfResultTypeEnum.Info, obj, string.Format("{0} is set on {1}", property.Name, Name)));
            }
        }
        #endregion
    }
}
