/*
 * Checks the object model built from two export files: instance keys and links, sessions and
 * partitions, shortcut resolution, check results, and the text and detail helpers. The two files
 * are loaded once into static fields that every test only reads. Objects are found by a
 * depth-first search on name and type.
 */
using System.Data;
using System.Linq;
using System.Xml;

using iValidator.Core;
using iValidator.Core.Informatica;
using Xunit;

namespace iValidator.Tests
{
    public class ModelTests
    {
        private static clsInfFile _customer = new clsInfFile(clsTestApp.Data("wf_load_customer.xml"));
        private static clsInfFile _orders = new clsInfFile(clsTestApp.Data("export_orders.xml"));

        /// <summary>
        /// Searches depth first and returns the first match, or null when there is none; a child
        /// that has the right name but the wrong type is still searched below.
        /// </summary>
        private static T Object<T>(clsInfObjectBase parent, string name) where T : clsInfObjectBase
        {
            foreach (clsInfObjectBase child in parent.Children)
            {
                if (child.Name == name && child is T) { return (T)child; }
                T found = Object<T>(child, name);
                if (found != null) { return found; }
            }
            return null;
        }

        [Fact]
        public void KeysAndLinksFollowTheFile()
        {
            clsInfMapping mapping = Object<clsInfMapping>(_customer, "m_load_customer");
            // Instance keys use the upper-case type, such as "LOOKUP PROCEDURE.LKP_REGION", while
            // TransformationTypeDotName keeps the mixed case.
            clsInfInstance lookup = mapping.Instances["LOOKUP PROCEDURE.LKP_REGION"];
            Assert.Equal("Lookup Procedure.LKP_REGION", lookup.TransformationTypeDotName);
            // The instance must point at the very transformation object found below the file's
            // first child's first child, not at a copy of it.
            Assert.Same(Object<clsInfTransformation>(_customer.Children[0].Children[0], "LKP_REGION"), lookup.AssociatedObject);
            // Each connector's from-key must equal the key of the instance whose type and name
            // match it, for example "Lookup Procedure" plus ".LKP_REGION".
            Assert.All(mapping.Connectors, c => Assert.Equal(c.FromInstanceKey, mapping.Instances.Values.First(i => i.TransformationTypeDotName == c.FromInstanceType + "." + c.FromInstance).Key));

            clsInfSession session = mapping.Session;
            Assert.Equal("s_m_load_customer", session.Name);
            Assert.Equal("wf_load_customer", session.TaskInstance.Workflow.Name);
            Assert.Equal("1", session.ConfigReference.Properties["stop on errors"].Value);
            Assert.Contains("TARGET DEFINITION.DIM_CUSTOMER", session.TaskInstance.SessionExtensionOverrides.Keys);

            // Two partitions give two entries and make the instance a partition instance.
            Assert.Equal(InfInstanceTypeEnum.Partition, mapping.Instances["SOURCE QUALIFIER.SQ_CUSTOMERS"].Type);
            // Partition entries are keyed "SOURCE QUALIFIER.SQ_CUSTOMERS.PARTITION #n" and named
            // "Partition #n.SQ_CUSTOMERS".
            Assert.Equal(new string[] { "Partition #1.SQ_CUSTOMERS", "Partition #2.SQ_CUSTOMERS" }, session.SessTransformationInsts.Values.Where(s => s.Key.Contains(".SQ_CUSTOMERS.")).Select(s => s.Name).ToArray());
            Assert.NotNull(session.SessTransformationInsts["SOURCE QUALIFIER.SQ_CUSTOMERS.PARTITION #1"].SessionExtension);
            // The task instance's override of the partitioned instance is held once per partition.
            Assert.Equal(new string[] { "SOURCE QUALIFIER.SQ_CUSTOMERS.PARTITION #1:Partition #1.SQ_CUSTOMERS", "SOURCE QUALIFIER.SQ_CUSTOMERS.PARTITION #2:Partition #2.SQ_CUSTOMERS", "TARGET DEFINITION.DIM_CUSTOMER:DIM_CUSTOMER" }, session.TaskInstance.SessionExtensionOverrides.Values.Select(s => s.Key + ":" + s.Name).OrderBy(t => t, System.StringComparer.Ordinal).ToArray());
        }

        [Fact]
        public void ShortcutsResolveWhereTheFileHoldsTheirObject()
        {
            // The shortcut's base object is found in the SHARED folder of the same file.
            clsInfObjectBase resolved = Object<clsInfSource>(_orders, "Shortcut_to_ORDERS");
            Assert.True(resolved.IsShortCut);
            Assert.Equal("SHARED", resolved.BaseObject.Folder.Name);

            clsInfObjectBase missing = Object<clsInfTransformation>(_orders, "Shortcut_to_LKP_CURRENCY");
            // When the file lacks the referenced object, BaseObject stays null and the shortcut
            // carries exactly one Warn result.
            Assert.Null(missing.BaseObject);
            Assert.Equal(InfResultTypeEnum.Warn, missing.Results.Single().ResultType);

            clsInfMapping mapplet = Object<clsInfMapping>(_orders, "mplt_order_total");
            Assert.True(mapplet.IsMapplet);
            // A mapplet counts as its own base object; the file's primary object is the mapping.
            Assert.Same(mapplet, mapplet.BaseObject);
            Assert.Same(Object<clsInfMapping>(_orders, "m_load_orders"), _orders.PrimaryObject);
        }

        [Fact]
        public void ChecksReportOnTheObjectTheyConcern()
        {
            clsInfMapping mapping = Object<clsInfMapping>(_customer, "m_load_customer");

            // Only the variable the mapping lacks is an error; the lookup and $$LOAD_DATE resolve.
            clsInfResult error = mapping.Results.Single(r => r.ResultType == InfResultTypeEnum.Error);
            Assert.Equal("EXP_CUSTOMER", error.Object.Name);
            Assert.Contains("$$BATCH_ID", error.Text);
            // The Info results fall on two instances, possibly more than one each, so the names
            // are made distinct and sorted.
            Assert.Equal(new string[] { "LKP_REGION", "SQ_CUSTOMERS" }, mapping.Results.Where(r => r.ResultType == InfResultTypeEnum.Info).Select(r => r.Object.Name).Distinct().OrderBy(n => n).ToArray());

            clsInfWorkflow workflow = Object<clsInfWorkflow>(_customer, "wf_load_customer");
            // The workflow has exactly one warning, and it concerns the cmd_archive task.
            Assert.Equal("cmd_archive", workflow.Results.Single(r => r.ResultType == InfResultTypeEnum.Warn).Object.Name);

            // Info alone gives the Info overlay; an object without checks has no overlay.
            Assert.Equal("Info", mapping.Instances["SOURCE QUALIFIER.SQ_CUSTOMERS"].ResultIconSuffix);
            // The mapping's overlay is Error because one of its results is an error, even though
            // it also holds Info results.
            Assert.Equal("Error", mapping.ResultIconSuffix);
            Assert.Equal(string.Empty, Object<clsInfSource>(_customer, "CUSTOMERS").ResultIconSuffix);
        }

        [Fact]
        public void WrapTextBreaksAtSpacesAndInsideLongWords()
        {
            // With width 8, "one two" (7 characters) fits, but adding " three" would make 13, so
            // the break comes before "three".
            Assert.Equal("one two\nthree", clsUtility.WrapText("one two three", 8));
            // A newline already in the text is kept, and "b c" is short enough to stay on one
            // line.
            Assert.Equal("a\nb c", clsUtility.WrapText("a\nb c", 8));
            // WrapLine breaks inside the long word, after the first 8 characters, "/tmp/abc".
            Assert.Equal("/tmp/abc\ndef.xml", clsUtility.WrapLine("/tmp/abcdef.xml", 8));
        }

        [Fact]
        public void BuildDetailMakesOneTablePerChildElementName()
        {
            XmlDocument doc = new XmlDocument();
            doc.LoadXml("<T><ATTRIBUTE NAME='a' VALUE='1'/><ATTRIBUTE NAME='b' VALUE='2' EXTRA='x'/><FIELD NAME='f'/></T>");

            DataSet ds = clsUtility.BuildDetail(doc.DocumentElement);

            Assert.Equal(new string[] { "ATTRIBUTE", "FIELD" }, ds.Tables.Cast<DataTable>().Select(t => t.TableName).ToArray());
            // The columns are the union of attributes in the order first seen, so EXTRA from the
            // second row comes after NAME and VALUE.
            Assert.Equal(new string[] { "NAME", "VALUE", "EXTRA" }, ds.Tables["ATTRIBUTE"].Columns.Cast<DataColumn>().Select(c => c.ColumnName).ToArray());
            Assert.Equal(2, ds.Tables["ATTRIBUTE"].Rows.Count);
            // Only the second ATTRIBUTE row has EXTRA; the grouping into tables follows element
            // names in order of first appearance.
            Assert.Equal("x", ds.Tables["ATTRIBUTE"].Rows[1]["EXTRA"]);
        }
    }
}
