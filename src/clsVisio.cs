/*
 * Draws mapping and workflow diagrams on a Visio page from parsed repository export objects, then
 * arranges them on a grid. Each build method stores the source export file in the document as
 * solution XML and drops a title shape. It then drops one entity shape per instance or task, glues
 * one west-east connector per distinct from/to pair, fills in each entity's detail text and locks
 * the shapes against editing. Mapping diagrams also get dotted north-south connectors from flagged
 * dependency shapes found in expression text. GraphStartLayout2 has to run last, because it reads
 * the connectors' glue back from the page to place shapes column by column and size the page;
 * StatusUpdated reports each stage.
 */
using iValidator.Core;
using iValidator.Core.Informatica;
using Microsoft.Office.Interop.Visio;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Text;
using System.Text.RegularExpressions;
using System.Web;
using System.Xml.XPath;
using Color = System.Drawing.Color;

namespace iValidator
{
    /// <summary>
    /// Keeps no diagram state between calls: every lookup table lives inside the build methods, so
    /// the only members shared across calls are the StatusUpdated event and the progress step
    /// count.
    /// </summary>
    public class clsVisio
    {

        #region " constants "
        /// <summary>
        /// Master names looked up in the supplied stencil; the layout also compares
        /// shape.Master.Name with _MASTER_ENTITY, so entity, session and dependency shapes must all
        /// come from a master with exactly this name.
        /// </summary>
        private const string _MASTER_TITLE = "Title";
        private const string _MASTER_ENTITY = "Entity";
        private const string _MASTER_CONNECTOR_NS = "ConnectorNS";
        private const string _MASTER_CONNECTOR_WE = "ConnectorWE";

        /// <summary>
        /// ShapeSheet cell names of custom properties on the entity master; Prop.IsDisconnect is
        /// set to 1 on dependency shapes, and the layout reads it to stack them with their instance
        /// instead of treating them as flow roots.
        /// </summary>
        private const string _PROPERTY_NAME = "Prop.Name";
        private const string _PROPERTY_ISDISCONNECT = "Prop.IsDisconnect";
        private const string _PROPERTY_TYPE = "Prop.Type";

        /// <summary>
        /// Wrap width for instance detail text in mapping diagrams; the title text wraps at 40 and
        /// instance names at 50.
        /// </summary>
        private const int WRAP_TEXT_LEN2 = 45;
        #endregion

        #region " public variables "
        /// <summary>
        /// Raised with a stage label and a step number: mapping builds emit 1 to 5, workflow builds
        /// 1 to 4, and the shared layout then emits 6, 7 and 8.
        /// </summary>
        public event StatusUpdateHandler StatusUpdated;
        public delegate void StatusUpdateHandler(string status, int progress);
        /// <summary>
        /// Step count offered to progress displays; no value passed to StatusUpdated in this class
        /// is higher than 8.
        /// </summary>
        public int BuildDiagramProgressSteps = 9;
        #endregion

        #region " constructors "
        public clsVisio()
        {

        }
        #endregion

        #region " class methods "




        /// <summary>
        /// build the mapping diagram.
        /// </summary>
        public void BuildMappingDiagram(String fileName, clsInfMapping mapping, Microsoft.Office.Interop.Visio.Page page, Microsoft.Office.Interop.Visio.Document stencil, bool isIncludeDetail)
        {
            // if the mapping is a shorcut, get the baseobject mapping
            if (mapping.IsShortCut && (mapping.BaseObject != null))
            {
                // Everything below, including the repository, folder and map keys written into the
                // solution XML, then describes the base mapping rather than the shortcut.
                mapping = (clsInfMapping)mapping.BaseObject;
            }

            // store the xml as custom properties for the document
            if (System.IO.File.Exists(fileName))
            {
                // get contents of xml
                String xml = new System.IO.StreamReader(fileName).ReadToEnd();

                // split the contents of the xml
                string xmlHeader = xml.Substring(0, xml.IndexOf("<POWERMART"));
                // The split point is the first occurrence of the root tag marker: the text before
                // it becomes the header, and the rest, starting at the tag, becomes the body. Both
                // Substring calls need that marker to be present in the file.
                string xmlBody = xml.Substring(xml.IndexOf("<POWERMART"));

                // store the information in the cutom properties of the visio doc
                System.Text.StringBuilder newXml = new System.Text.StringBuilder();
                // The Name attribute repeats the key passed to SolutionXMLElement below, so the
                // two strings have to be changed together.
                newXml.Append("<SolutionXML Name='iValidatorMapping'>");
                newXml.Append("<version>1.0</version>");
                // File, repository, folder and map values are HTML-encoded so that characters such
                // as & or < in them stay element text instead of markup.
                newXml.Append(string.Format("<file>{0}</file>", HttpUtility.HtmlEncode(fileName)));
                newXml.Append(string.Format("<repository>{0}</repository>", HttpUtility.HtmlEncode(mapping.Repository.Key)));
                newXml.Append(string.Format("<folder>{0}</folder>", HttpUtility.HtmlEncode(mapping.Folder.Key)));
                newXml.Append(string.Format("<map>{0}</map>", HttpUtility.HtmlEncode(mapping.Key)));
                // The header is stored as Base64 of its UTF-16 bytes, so any markup it holds
                // travels as opaque text; reading it back means decoding Base64 and then Unicode.
                newXml.Append(string.Format("<header>{0}</header>", Convert.ToBase64String(Encoding.Unicode.GetBytes(xmlHeader))));
                // Unlike the header, the body goes in as raw markup, so the stored element holds
                // the export's XML tree itself.
                newXml.Append(string.Format("<body>{0}</body>", xmlBody));
                newXml.Append("</SolutionXML>");

                // set the document properties
                page.Document.SolutionXMLElement["iValidatorMapping"] = newXml.ToString();
            }



            // add the title shape
            Microsoft.Office.Interop.Visio.Shape titleShape = page.Drop(stencil.Masters[_MASTER_TITLE], 1, 1);
            // Shapes[1] of a dropped master is the header sub-shape and Shapes[2] the body
            // sub-shape; this file and LockEntity rely on that layout throughout.
            titleShape.Shapes[1].Text = mapping.Name;

            System.Text.StringBuilder titleDescription = new StringBuilder();
            // The file path goes through WrapLine at 40, while the description blocks below use
            // WrapText at the same width.
            titleDescription.Append(string.Format("file: {0}\n", clsUtility.WrapLine(fileName, 40)));
            titleDescription.Append(string.Format("repository: {0} at {1}\n", mapping.Repository.Name, mapping.Repository.ExportDate));
            titleDescription.Append(string.Format("folder: {0}\n", mapping.Folder.Name));
            // The workflow and session lines appear only when the mapping is tied to a session,
            // and the workflow line also needs the session's task instance.
            if (mapping.Session != null)
            {
                if (mapping.Session.TaskInstance != null)
                {
                    titleDescription.Append(string.Format("workflow: {0}\n", mapping.Session.TaskInstance.Workflow.Name));
                }
                titleDescription.Append(string.Format("session: {0}\n", mapping.Session.Name));
            }
            // The label reads mapplet or mapping depending on IsMapplet.
            titleDescription.Append(string.Format("{0}: {1}\n", (mapping.IsMapplet) ? "mapplet" : "mapping", mapping.Name));
            // Each description block is added only when it is non-empty, preceded by a blank line
            // and a 40-dash separator, so Description must not be null.
            if (mapping.Description.Length > 0)
            {
                titleDescription.Append("\n");
                titleDescription.Append("----------------------------------------\n");
                titleDescription.Append("\nMapping Description:\n");
                titleDescription.Append(clsUtility.WrapText(mapping.Description, 40));
            }
            if ((mapping.Session != null) && (mapping.Session.Description.Length > 0))
            {
                titleDescription.Append("\n");
                titleDescription.Append("----------------------------------------\n");
                titleDescription.Append("\nSession Description:\n");
                titleDescription.Append(clsUtility.WrapText(mapping.Session.Description, 40));
            }
            titleDescription.Append("\n");
            titleDescription.Append("----------------------------------------\n");
            titleDescription.Append("Diagram created by iValidator (jane sample)");
            titleShape.Shapes[2].Text = titleDescription.ToString();
            // Locks the title group and both of its sub-shapes so that users cannot delete, retype
            // or reformat them.
            LockEntity(titleShape);


            // A session adds two more entity shapes with no connectors; the layout later gathers
            // such unconnected entities into rows below the flow.
            if (mapping.Session != null)
            {
                // add the session config shape
                Microsoft.Office.Interop.Visio.Shape sessionConfigShape = page.Drop(stencil.Masters[_MASTER_ENTITY], 1, 1);
                sessionConfigShape.Shapes[1].Text = "Session Config";
                // ConfigReference is read with no null check, so a mapping with a session needs a
                // config reference.
                sessionConfigShape.Shapes[2].Text = mapping.Session.ConfigReference.MappingDescription;
                LockEntity(sessionConfigShape);


                // add the session shape
                Microsoft.Office.Interop.Visio.Shape sessionShape = page.Drop(stencil.Masters[_MASTER_ENTITY], 1, 1);
                sessionShape.Shapes[1].Text = "Session";
                sessionShape.Shapes[2].Text = mapping.Session.ObjectSummary;
                LockEntity(sessionShape);
            }




            // notification event
            StatusUpdated?.Invoke("Adding Instances", 1);

            // create all the sources, targets, transformations
            List<String> connectionsMade = new List<String>();
            String connectionKey;
            // Maps each instance's type.name key to its shape. The connector loop rebuilds the
            // same key from a connector's type and instance name, so TransformationTypeDotName
            // must produce exactly that form, and a duplicate key makes Add throw.
            Dictionary<String, clsDiagramObject> instanceVisioShapes = new Dictionary<String, clsDiagramObject>();
            // Every shape is dropped at (1,1); real positions are set only by the layout at the
            // end.
            foreach (clsInfInstance instance in mapping.Instances.Values)
            {
                // create an entry
                clsDiagramObject diagramObject = new clsDiagramObject();
                diagramObject.InformaticaObject = instance;
                diagramObject.VisioShape = page.Drop(stencil.Masters[_MASTER_ENTITY], 1, 1);
                // Instance names are wrapped at 50 characters in the header.
                diagramObject.VisioShape.Shapes[1].Text = clsUtility.WrapText(instance.Name, 50);
                instanceVisioShapes.Add(instance.TransformationTypeDotName, diagramObject);

                // set the color
                Color shapeColor;
                // Sources, targets and mapplets each get their own configured colour; every other
                // transformation type shares one colour.
                switch (instance.TransformationType)
                {
                    case TransformationTypeEnum.Source:
                        shapeColor = clsAppSettings.Application_DiagramSourceColor;
                        break;
                    case TransformationTypeEnum.Target:
                        shapeColor = clsAppSettings.Application_DiagramTargetColor;
                        break;
                    case TransformationTypeEnum.Mapplet:
                        shapeColor = clsAppSettings.Application_DiagramMappletColor;
                        break;
                    default:
                        shapeColor = clsAppSettings.Application_DiagramTransformationColor;
                        break;
                }
                // Only the header sub-shape is filled, using the RGB(...) formula string from
                // BuildVisioColorFormula.
                diagramObject.VisioShape.Shapes[1].CellsU["FillForegnd"].Formula = BuildVisioColorFormula(shapeColor);

                // set the custom properties
                diagramObject.VisioShape.CellsU[_PROPERTY_NAME].Formula = String.Format("\"{0}\"", instance.Name);
                diagramObject.VisioShape.CellsU[_PROPERTY_TYPE].Formula = String.Format("\"{0}\"", instance.TransformationTypeAsString);
            }

            // notification event
            StatusUpdated?.Invoke("Adding Connectors", 2);

            // create all the connections. only add one connection between entities
            foreach (clsInfConnector connector in mapping.Connectors)
            {
                // The dedup key uses instance names only, so several field connectors between the
                // same two instances, for example three ports from A to B that all give A.B,
                // become one drawn connector.
                connectionKey = String.Format("{0}.{1}", connector.FromInstance, connector.ToInstance);
                if (!connectionsMade.Contains(connectionKey))
                {
                    connectionsMade.Add(connectionKey);
                    // Both lookups throw KeyNotFoundException if a connector names an instance
                    // whose type.name key is not in the shape table.
                    Microsoft.Office.Interop.Visio.Shape fromShape = instanceVisioShapes[String.Format("{0}.{1}", connector.FromInstanceType, connector.FromInstance)].VisioShape;
                    Microsoft.Office.Interop.Visio.Shape toShape = instanceVisioShapes[String.Format("{0}.{1}", connector.ToInstanceType, connector.ToInstance)].VisioShape;
                    Microsoft.Office.Interop.Visio.Shape connectorShape = page.Drop(stencil.Masters[_MASTER_CONNECTOR_WE], 0, 0);
                    // The connector is glued from the right side of the source to the left side of
                    // the target so that flow reads west to east; the layout later parses these
                    // glue formulas to find each connector's two ends.
                    connectorShape.CellsU["BeginX"].GlueTo(fromShape.CellsU["AlignRight"]);
                    connectorShape.CellsU["EndX"].GlueTo(toShape.CellsU["AlignLeft"]);

                    // router instances only
                    if (connector.FromInstanceType.Equals("Router"))
                    {
                        // A connector leaving a router is labelled with the GROUP attribute of its
                        // from-field, read from the router's base XML node. Only the first
                        // connector per pair is drawn, so only that field's group is shown. Here
                        // the router instance is looked up by FromInstanceKey, not by the
                        // type.name shape key.
                        connectorShape.Text = mapping.Instances[connector.FromInstanceKey].AssociatedObject.BaseObject.XmlNode.SelectSingleNode(String.Format("TRANSFORMFIELD[@NAME='{0}']/@GROUP", connector.FromField)).Value;
                    }
                    LockConnector(connectorShape);
                }
            }

            // notification event
            StatusUpdated?.Invoke("Configuring Instances", 3);

            // now add instance details 
            foreach (clsDiagramObject diagramObject in instanceVisioShapes.Values)
            {
                // only instances are visio shapes
                if (diagramObject.InformaticaObject is clsInfInstance)
                {
                    // cast back into instances to get more detail
                    clsInfInstance instance = (clsInfInstance)diagramObject.InformaticaObject;

                    // build the mapping portion
                    System.Text.StringBuilder instanceDescription = new StringBuilder();
                    // Detail text starts with the instance's mapping description. Session sections
                    // are appended in a fixed order (transformation instance, extension, extension
                    // override), each only when its text is non-empty.
                    instanceDescription.Append(instance.MappingDescription);

                    // check to see if it exists in the session
                    if (mapping.Session != null)
                    {
                        // Partition instances gather every session entry whose key contains the
                        // upper-cased instance name between dots; for example, name sq_a matches
                        // any key containing .SQ_A. All other instances use exact lookups by
                        // instance.Key in the else branch.
                        if (instance.Type == InfInstanceTypeEnum.Partition)
                        {
                            // build the session transformation instance session description
                            System.Text.StringBuilder sessTransformationInstSummary = new StringBuilder();
                            foreach (clsInfSessTransformationInst sessTransformationInst in mapping.Session.SessTransformationInsts.Values)
                            {
                                if (sessTransformationInst.Key.Contains(String.Format(".{0}.", instance.Name.ToUpper())) &&
                                    (sessTransformationInst.MappingDescription.Length > 0))
                                {
                                    // Each line shows the entry name after its first dot, then a
                                    // dot and the summary. A name A.B gives B; a name with no dot
                                    // is kept whole, because IndexOf returns -1 and Substring(0)
                                    // returns the full string.
                                    sessTransformationInstSummary.Append(String.Format("{0}.{1}\n", sessTransformationInst.Name.Substring(sessTransformationInst.Name.IndexOf('.') + 1), sessTransformationInst.MappingDescription));
                                }
                            }
                            if (sessTransformationInstSummary.Length > 0)
                            {
                                instanceDescription.Append("\n");
                                instanceDescription.Append("----------------------------------------\n");
                                instanceDescription.Append("SESSION TRANSFORMATION INSTANCE\n");
                                instanceDescription.Append("\n");
                                instanceDescription.Append(sessTransformationInstSummary.ToString());
                            }

                            // build the session extension summary
                            sessTransformationInstSummary = new StringBuilder();
                            foreach (clsInfSessTransformationInst sessTransformationInst in mapping.Session.SessTransformationInsts.Values)
                            {
                                // Entries without a session extension are skipped before its key
                                // is read.
                                if ((sessTransformationInst.SessionExtension != null) &&
                                    sessTransformationInst.SessionExtension.Key.Contains(String.Format(".{0}.", instance.Name.ToUpper())) &&
                                    (sessTransformationInst.SessionExtension.ObjectSummary.Length > 0))
                                {
                                    sessTransformationInstSummary.Append(String.Format("{0}.{1}\n", sessTransformationInst.SessionExtension.Name.Substring(sessTransformationInst.SessionExtension.Name.IndexOf('.') + 1), sessTransformationInst.SessionExtension.ObjectSummary));
                                }
                            }
                            if (sessTransformationInstSummary.Length > 0)
                            {
                                instanceDescription.Append("\n");
                                instanceDescription.Append("----------------------------------------\n");
                                instanceDescription.Append("SESSION EXTENSION\n");
                                instanceDescription.Append("\n");
                                instanceDescription.Append(sessTransformationInstSummary.ToString());
                            }

                            // build the session extension overrides summary
                            if (mapping.Session.TaskInstance != null)
                            {
                                // Overrides come from the workflow task instance and are matched
                                // with the same .NAME. substring rule.
                                sessTransformationInstSummary = new StringBuilder();
                                foreach (clsInfSessionExtension sessionExtension in mapping.Session.TaskInstance.SessionExtensionOverrides.Values)
                                {
                                    if (sessionExtension.Key.Contains(String.Format(".{0}.", instance.Name.ToUpper())) &&
                                        (sessionExtension.ObjectSummary.Length > 0))
                                    {
                                        sessTransformationInstSummary.Append(String.Format("{0}.{1}\n", sessionExtension.Name.Substring(sessionExtension.Name.IndexOf('.') + 1), sessionExtension.ObjectSummary));
                                    }
                                }
                                if (sessTransformationInstSummary.Length > 0)
                                {
                                    instanceDescription.Append("\n");
                                    instanceDescription.Append("----------------------------------------\n");
                                    instanceDescription.Append("SESSION EXTENSION OVERRIDE\n");
                                    instanceDescription.Append("\n");
                                    instanceDescription.Append(sessTransformationInstSummary.ToString());
                                }
                            }

                        }
                        else
                        {

                            // check to see if it exists in the session
                            if (mapping.Session.SessTransformationInsts.ContainsKey(instance.Key))
                            {
                                // On this path, ContainsKey is checked before each indexer read,
                                // so an instance missing from the session just leaves its section
                                // out.
                                String sessTransformationInstSummary = mapping.Session.SessTransformationInsts[instance.Key].MappingDescription;
                                if (sessTransformationInstSummary.Length > 0)
                                {
                                    instanceDescription.Append("\n");
                                    instanceDescription.Append("----------------------------------------\n");
                                    instanceDescription.Append("SESSION TRANSFORMATION INSTANCE\n");
                                    instanceDescription.Append("\n");
                                    instanceDescription.Append(sessTransformationInstSummary);
                                }
                            }



                            // check if session extension attributes
                            if (mapping.Session.SessTransformationInsts.ContainsKey(instance.Key))
                            {
                                // The session extension can be null for an entry, in which case no
                                // extension section is added.
                                clsInfSessionExtension sessionExtension = mapping.Session.SessTransformationInsts[instance.Key].SessionExtension;
                                if (sessionExtension != null)
                                {
                                    string sessionExtensionSummary = sessionExtension.ObjectSummary;
                                    if (sessionExtensionSummary.Length > 0)
                                    {
                                        instanceDescription.Append("\n");
                                        instanceDescription.Append("----------------------------------------\n");
                                        instanceDescription.Append("SESSION EXTENSION\n");
                                        instanceDescription.Append("\n");
                                        instanceDescription.Append(sessionExtensionSummary);
                                    }
                                }
                            }

                            // check if session overrides apply
                            if ((mapping.Session.TaskInstance != null) &&
                                mapping.Session.TaskInstance.SessionExtensionOverrides.ContainsKey(instance.Key))
                            {
                                // The override summary comes from the task instance and is keyed
                                // by instance.Key, just like the session entries above.
                                String sessionExtensionOverrideSummary = mapping.Session.TaskInstance.SessionExtensionOverrides[instance.Key].ObjectSummary;
                                if (sessionExtensionOverrideSummary.Length > 0)
                                {
                                    instanceDescription.Append("\n");
                                    instanceDescription.Append("----------------------------------------\n");
                                    instanceDescription.Append("SESSION EXTENSION OVERRIDE\n");
                                    instanceDescription.Append("\n");
                                    instanceDescription.Append(sessionExtensionOverrideSummary);
                                }
                            }
                        }
                    }

                    // set the description
                    diagramObject.VisioShape.Shapes[2].Text = clsUtility.WrapText(instanceDescription.ToString(), WRAP_TEXT_LEN2);
                    // Instance shapes are locked only after their body text has been written.
                    LockEntity(diagramObject.VisioShape);
                }
            }


            // arrange the page and connect disconnected items

            StatusUpdated?.Invoke("Adding Disconnected Instances", 4);

            // add missing expression dependencies
            Regex regex = new Regex(@"(\:(LKP|SP|UDF)\.\w+)|(\$\$\w+)", RegexOptions.None);
            // The pattern above finds :LKP., :SP. or :UDF. references followed by word characters,
            // and also $$ variables. For example, text containing :LKP.LKP_A(x) yields the match
            // :LKP.LKP_A.
            foreach (clsDiagramObject diagramObject in instanceVisioShapes.Values)
            {
                // must cast back to instance to get more details
                clsInfInstance instance = (clsInfInstance)diagramObject.InformaticaObject;
                // Mapplet instances are not scanned for references.
                if (instance.TransformationType != TransformationTypeEnum.Mapplet)
                {
                    // Duplicates are suppressed per instance only, so a lookup used by two
                    // instances gets two separate dependency shapes, one stacked with each
                    // instance.
                    List<String> dependenciesAdded = new List<String>();

                    // find expression dependencies
                    for (Match match = regex.Match(instance.AssociatedObject.BaseObject.XmlNode.InnerXml); match.Success; match = match.NextMatch())
                    {
                        // Colon forms keep the text after the first dot, so :SP.SP_X becomes SP_X;
                        // $$ variables keep the whole match, such as $$RUN.
                        string dependancey;
                        if (match.Value.StartsWith(":"))
                        {
                            dependancey = match.Value.Substring(match.Value.IndexOf('.') + 1);
                        }
                        else
                        {
                            dependancey = match.Value;
                        }
                        if (!dependenciesAdded.Contains(dependancey))
                        {
                            dependenciesAdded.Add(dependancey);
                            Microsoft.Office.Interop.Visio.Shape dependancyShape = page.Drop(stencil.Masters[_MASTER_ENTITY], 1, 1);
                            // This flag marks the shape as a dependency: the layout stacks flagged
                            // shapes with the instance they point to and never uses them as flow
                            // roots.
                            dependancyShape.CellsU[_PROPERTY_ISDISCONNECT].ResultIU = 1; // visTrue
                            String key;
                            // Lookups and stored procedures are searched in mapping.Instances
                            // under LOOKUP PROCEDURE.name or STORED PROCEDURE.name without
                            // changing case, while UDFs and variables are looked up upper-cased. A
                            // reference that is not found is drawn red, except a UDF, which keeps
                            // the UDF colour either way.
                            if (match.Value.StartsWith(":LKP"))
                            {
                                key = String.Format("LOOKUP PROCEDURE.{0}", dependancey);
                                if (mapping.Instances.ContainsKey(key))
                                {
                                    dependancyShape.Shapes[1].Text = clsUtility.WrapText(mapping.Instances[key].Name, 50);
                                    dependancyShape.Shapes[1].CellsU["FillForegnd"].Formula = BuildVisioColorFormula(clsAppSettings.Application_DiagramDisconnectedLookupColor);
                                }
                                else
                                {
                                    dependancyShape.Shapes[1].Text = clsUtility.WrapText(dependancey, 50);
                                    dependancyShape.Shapes[1].CellsU["FillForegnd"].Formula = BuildVisioColorFormula(Color.Red);
                                }
                            }
                            else if (match.Value.StartsWith(":SP"))
                            {
                                key = String.Format("STORED PROCEDURE.{0}", dependancey);
                                if (mapping.Instances.ContainsKey(key))
                                {
                                    dependancyShape.Shapes[1].Text = clsUtility.WrapText(mapping.Instances[key].Name, 50);
                                    dependancyShape.Shapes[1].CellsU["FillForegnd"].Formula = BuildVisioColorFormula(clsAppSettings.Application_DiagramDisconnectedStoredProcedureColor);
                                }
                                else
                                {
                                    dependancyShape.Shapes[1].Text = clsUtility.WrapText(dependancey, 50);
                                    dependancyShape.Shapes[1].CellsU["FillForegnd"].Formula = BuildVisioColorFormula(Color.Red);
                                }
                            }
                            else if (match.Value.StartsWith(":UDF"))
                            {
                                key = dependancey.ToUpper();
                                if (mapping.UdfDependancies.ContainsKey(key))
                                {
                                    dependancyShape.Shapes[1].Text = clsUtility.WrapText(mapping.UdfDependancies[key].Name, 50);
                                    dependancyShape.Shapes[1].CellsU["FillForegnd"].Formula = BuildVisioColorFormula(clsAppSettings.Application_DiagramUserDefinedFunctionColor);
                                }
                                else
                                {
                                    dependancyShape.Shapes[1].Text = clsUtility.WrapText(dependancey, 50);
                                    dependancyShape.Shapes[1].CellsU["FillForegnd"].Formula = BuildVisioColorFormula(clsAppSettings.Application_DiagramUserDefinedFunctionColor);
                                }
                            }
                            else
                            {
                                key = dependancey.ToUpper();
                                if (mapping.MappingVariables.ContainsKey(key))
                                {
                                    dependancyShape.Shapes[1].Text = clsUtility.WrapText(mapping.MappingVariables[key].Name, 50);
                                    dependancyShape.Shapes[1].CellsU["FillForegnd"].Formula = BuildVisioColorFormula(clsAppSettings.Application_DiagramMappingVariableColor);
                                    // A mapping variable found in the mapping also shows its type
                                    // in the body sub-shape; the other dependency shapes get no
                                    // body text from this method.
                                    dependancyShape.Shapes[2].Text = mapping.MappingVariables[key].Type;
                                }
                                else
                                {
                                    dependancyShape.Shapes[1].Text = clsUtility.WrapText(dependancey, 50);
                                    dependancyShape.Shapes[1].CellsU["FillForegnd"].Formula = BuildVisioColorFormula(Color.Red);
                                }
                            }

                            // add the connector
                            Microsoft.Office.Interop.Visio.Shape connectorShape = page.Drop(stencil.Masters[_MASTER_CONNECTOR_NS], 0, 0);
                            // Dependency connectors are dotted with a sharp end arrow and run from
                            // the dependency's bottom to the instance's top, which is why the
                            // layout places dependencies above their instance.
                            connectorShape.CellsU["LinePattern"].ResultIU = 2; // visLinePatDot
                            connectorShape.CellsU["EndArrow"].ResultIU = 16; // visSharpArrow
                            connectorShape.CellsU["BeginX"].GlueTo(dependancyShape.CellsU["AlignBottom"]);
                            connectorShape.CellsU["EndX"].GlueTo(diagramObject.VisioShape.CellsU["AlignTop"]);

                            // set the custom properties
                            dependancyShape.CellsU[_PROPERTY_NAME].Formula = String.Format("\"{0}\"", instance.Name);
                            dependancyShape.CellsU[_PROPERTY_TYPE].Formula = String.Format("\"{0}\"", instance.TransformationTypeAsString);

                            LockEntity(dependancyShape);
                            LockConnector(connectorShape);
                        }
                    }

                }
            }

            // The layout has to follow all drops and glues, since it reads the connections back
            // from the page.
            StatusUpdated?.Invoke("Arranging Diagram", 5);

            // now layout all the shapes
            GraphStartLayout2(page);
        }


        /// <summary>
        /// Builds a workflow diagram in the same steps as BuildMappingDiagram, with task instances
        /// in place of transformation instances and workflow links as connectors. It adds no
        /// dependency shapes or session sections, and most text wraps at 120.
        /// </summary>
        public void BuildWorkflowDiagram(String fileName, clsInfWorkflow workflow, Microsoft.Office.Interop.Visio.Page page, Microsoft.Office.Interop.Visio.Document stencil, bool isIncludeDetail)
        {
            // store the xml as custom properties for the document
            if (System.IO.File.Exists(fileName))
            {
                // get contents of xml
                String xml = new System.IO.StreamReader(fileName).ReadToEnd();

                // split the contents of the xml
                string xmlHeader = xml.Substring(0, xml.IndexOf("<POWERMART"));
                string xmlBody = xml.Substring(xml.IndexOf("<POWERMART"));

                // store the information in the cutom properties of the visio doc
                System.Text.StringBuilder newXml = new System.Text.StringBuilder();
                // Uses the same header and body split and solution XML layout as the mapping case,
                // under the name iValidatorWorkflow and with a workflow key in place of map.
                newXml.Append("<SolutionXML Name='iValidatorWorkflow'>");
                newXml.Append("<version>1.0</version>");
                newXml.Append(string.Format("<file>{0}</file>", HttpUtility.HtmlEncode(fileName)));
                newXml.Append(string.Format("<repository>{0}</repository>", HttpUtility.HtmlEncode(workflow.Repository.Key)));
                newXml.Append(string.Format("<folder>{0}</folder>", HttpUtility.HtmlEncode(workflow.Folder.Key)));
                newXml.Append(string.Format("<workflow>{0}</workflow>", HttpUtility.HtmlEncode(workflow.Key)));
                newXml.Append(string.Format("<header>{0}</header>", Convert.ToBase64String(Encoding.Unicode.GetBytes(xmlHeader))));
                newXml.Append(string.Format("<body>{0}</body>", xmlBody));
                newXml.Append("</SolutionXML>");

                // set the document properties
                page.Document.SolutionXMLElement["iValidatorWorkflow"] = newXml.ToString();
            }

            // add the title shape
            Microsoft.Office.Interop.Visio.Shape titleShape = page.Drop(stencil.Masters[_MASTER_TITLE], 1, 1);
            titleShape.Shapes[1].Text = workflow.Name;
            StringBuilder titleDescription = new StringBuilder();
            titleDescription.Append(string.Format("file: {0}\n", clsUtility.WrapLine(fileName, 40)));
            titleDescription.Append(string.Format("repository: {0} at {1}\n", workflow.Repository.Name, workflow.Repository.ExportDate));
            titleDescription.Append(string.Format("folder: {0}\n", workflow.Folder.Name));
            if (workflow.Description.Length > 0)
            {
                titleDescription.Append("\n");
                titleDescription.Append("----------------------------------------\n");
                titleDescription.Append("\nWorkflow Description:\n");
                // The workflow description wraps at 120, unlike the 40 used for mapping titles.
                titleDescription.Append(clsUtility.WrapText(workflow.Description, 120));
            }
            titleDescription.Append("\n");
            titleDescription.Append("----------------------------------------\n");
            titleDescription.Append("Diagram created by iValidator (jane sample)");
            titleShape.Shapes[2].Text = titleDescription.ToString();
            LockEntity(titleShape);


            // notification event
            StatusUpdated?.Invoke("Adding Instances", 1);

            // create all the sources, targets, transformations
            List<String> connectionsMade = new List<String>();
            string connectionKey;
            Dictionary<String, clsDiagramObject> instanceVisioShapes = new Dictionary<String, clsDiagramObject>();
            foreach (clsInfTaskInstance taskInstance in workflow.TaskInstances)
            {
                // create an entry
                clsDiagramObject diagramObject = new clsDiagramObject();
                diagramObject.InformaticaObject = taskInstance;
                diagramObject.VisioShape = page.Drop(stencil.Masters[_MASTER_ENTITY], 1, 1);
                // The label is the task name followed by a bracketed line. An enabled,
                // non-reusable session gives "(  session)", because the empty flags keep their
                // spaces; a disabled reusable command gives "(*DISABLED* reusable command)".
                diagramObject.VisioShape.Shapes[1].Text = clsUtility.WrapText(String.Format("{0}\n({1} {2} {3})", taskInstance.Name, (taskInstance.IsEnabled == false) ? "*DISABLED*" : String.Empty, (taskInstance.IsReusable == true) ? "reusable" : String.Empty, taskInstance.TaskType.ToLower()), 120);
                // Tasks are keyed by name alone: links are resolved by these names, and a
                // duplicate task name makes Add throw.
                instanceVisioShapes.Add(taskInstance.Name, diagramObject);

                // set the color
                Color shapeColor;
                // Only tasks whose type is session, in any letter case, get the session colour.
                if (taskInstance.TaskType.ToLower() == "session")
                {
                    shapeColor = clsAppSettings.Application_DiagramSessionColor;
                }
                else
                {
                    shapeColor = clsAppSettings.Application_DiagramTaskColor;
                }
                diagramObject.VisioShape.Shapes[1].CellsU["FillForegnd"].Formula = BuildVisioColorFormula(shapeColor);

                // set the custom properties
                diagramObject.VisioShape.CellsU[_PROPERTY_NAME].Formula = String.Format("\"{0}\"", taskInstance.Name);
                diagramObject.VisioShape.CellsU[_PROPERTY_TYPE].Formula = String.Format("\"{0}\"", taskInstance.TaskType);

            }


            // notification event
            StatusUpdated?.Invoke("Adding Connectors", 2);

            // create all the connections. only add one connection between entities
            foreach (clsInfWorkflowLink link in workflow.WorkflowLinks)
            {
                // Links are deduplicated by from and to task names, so repeated links between two
                // tasks are drawn once, labelled with the first link's condition.
                connectionKey = String.Format("{0}.{1}", link.FromTask, link.ToTask);
                if (!(connectionsMade.Contains(connectionKey)))
                {
                    connectionsMade.Add(connectionKey);
                    Microsoft.Office.Interop.Visio.Shape fromShape = instanceVisioShapes[link.FromTask].VisioShape;
                    Microsoft.Office.Interop.Visio.Shape toShape = instanceVisioShapes[link.ToTask].VisioShape;
                    Microsoft.Office.Interop.Visio.Shape connectorShape = page.Drop(stencil.Masters[_MASTER_CONNECTOR_WE], 0, 0);
                    connectorShape.CellsU["BeginX"].GlueTo(fromShape.CellsU["AlignRight"]);
                    connectorShape.CellsU["EndX"].GlueTo(toShape.CellsU["AlignLeft"]);
                    // The link condition is wrapped at 20 characters as the connector's text.
                    connectorShape.Text = clsUtility.WrapText(link.Condition, 20);
                    LockConnector(connectorShape);
                }
            }


            // notification event
            StatusUpdated?.Invoke("Configuring Instances", 3);

            // now add instance details 
            foreach (clsDiagramObject diagramObject in instanceVisioShapes.Values)
            {
                // only instances are visio shapes
                if (diagramObject.InformaticaObject is clsInfTaskInstance)
                {
                    // cast back into task_instances to get more detail
                    clsInfTaskInstance taskInstance = (clsInfTaskInstance)diagramObject.InformaticaObject;

                    // build the mapping portion
                    StringBuilder instanceDescription = new StringBuilder();
                    // Task detail text is the object summary alone, with no session sections.
                    instanceDescription.Append(taskInstance.ObjectSummary);

                    // set the description
                    diagramObject.VisioShape.Shapes[2].Text = clsUtility.WrapText(instanceDescription.ToString(), 120);
                    LockEntity(diagramObject.VisioShape);
                }
            }

            // Workflow builds skip step 5 and go straight to the layout's step 6.
            StatusUpdated?.Invoke("Arranging Diagram", 4);

            GraphStartLayout2(page);
        }


        /// <summary>
        /// Sets the lock cells to 1 on the group and on its first two sub-shapes, and SelectMode to
        /// 0 on the group only. The sub-shapes also get LockRotate, while the group does not.
        /// Callers pass title, entity and dependency shapes, all of which are used above through
        /// Shapes[1] and Shapes[2].
        /// </summary>
        public static void LockEntity(Microsoft.Office.Interop.Visio.Shape entity)
        {
            entity.CellsU["LockDelete"].ResultIU = 1; // true
            entity.CellsU["LockTextEdit"].ResultIU = 1; // true
            entity.CellsU["LockFormat"].ResultIU = 1; // true
            entity.CellsU["LockBegin"].ResultIU = 1; // TRUE
            entity.CellsU["LockEnd"].ResultIU = 1; // TRUE
            entity.CellsU["SelectMode"].ResultIU = 0; // visDefaultModifiers
            entity.Shapes[1].CellsU["LockDelete"].ResultIU = 1; // TRUE
            entity.Shapes[1].CellsU["LockTextEdit"].ResultIU = 1; // TRUE
            entity.Shapes[1].CellsU["LockFormat"].ResultIU = 1; // TRUE
            entity.Shapes[1].CellsU["LockRotate"].ResultIU = 1; // TRUE
            entity.Shapes[1].CellsU["LockBegin"].ResultIU = 1; // TRUE
            entity.Shapes[1].CellsU["LockEnd"].ResultIU = 1; // TRUE
            entity.Shapes[2].CellsU["LockDelete"].ResultIU = 1; // TRUE
            entity.Shapes[2].CellsU["LockTextEdit"].ResultIU = 1; // TRUE
            entity.Shapes[2].CellsU["LockFormat"].ResultIU = 1; // TRUE
            entity.Shapes[2].CellsU["LockRotate"].ResultIU = 1; // TRUE
            entity.Shapes[2].CellsU["LockBegin"].ResultIU = 1; // TRUE
            entity.Shapes[2].CellsU["LockEnd"].ResultIU = 1; // TRUE
        }


        /// <summary>
        /// Locks a connector's ends, text, format and rotation; with LockBegin and LockEnd set, its
        /// glued ends cannot be dragged off the entities it joins.
        /// </summary>
        public static void LockConnector(Microsoft.Office.Interop.Visio.Shape connector)
        {
            connector.CellsU["LockDelete"].ResultIU = 1; // TRUE
            connector.CellsU["LockTextEdit"].ResultIU = 1; // TRUE
            connector.CellsU["LockFormat"].ResultIU = 1; // TRUE
            connector.CellsU["LockRotate"].ResultIU = 1; // TRUE
            connector.CellsU["LockBegin"].ResultIU = 1; // TRUE
            connector.CellsU["LockEnd"].ResultIU = 1; // TRUE
        }


        /// <summary>
        /// Places every entity on a grid of shape stacks and sizes the page to fit. Flow roots and
        /// everything reachable downstream through glued connectors go in first through
        /// LayoutShapes2, with the column equal to connector depth. Entities with no connections at
        /// all then fill rows of up to eight below a spacer row. Column widths and row heights give
        /// the page size, which is rounded up to whole 22 by 17 sheets, and a final pass sets each
        /// shape's PinX and PinY.
        /// </summary>
        private void GraphStartLayout2(Microsoft.Office.Interop.Visio.Page page)
        {
            StatusUpdated?.Invoke("Arranging Diagram - Populate Grid", 6);

            // create the map
            List<Shape> mappedShapes = new List<Shape>();
            // The grid is square, with one row and one column per shape on the page at this point
            // (entities, connectors and title). Each cell holds a list so that dependencies can
            // stack with their instance.
            List<Shape>[,] grid = new List<Shape>[page.Shapes.Count, page.Shapes.Count];
            // minRow stays 0 and is passed as the depth argument. newRow is passed by reference as
            // the callee's starting row, which the callee moves to the row of each root it places.
            int minRow = 0;
            int newRow = 0;

            // create the start shape starting with source shapes
            foreach (Shape shape in page.Shapes)
            {
                // A root is an entity that has at least one connection, none ending on it, and is
                // not a dependency. Shapes already reached from an earlier root are skipped inside
                // LayoutShapes2.
                if ((shape.Master.Name == _MASTER_ENTITY) &&
                    (shape.FromConnects.Count > 0) &&
                    (!HasIncomingConnector(shape)) &&
                    (shape.Cells[_PROPERTY_ISDISCONNECT].ResultIU == 0)) // not visTrue
                {
                    minRow = 0;
                    LayoutShapes2(page, shape, ref grid, ref newRow, minRow, ref mappedShapes);
                }
            }

            // now find the first empty row from the grid to give us the page columns
            for (int maxRow = 0; maxRow <= grid.GetUpperBound(0); maxRow++)
            {
                // Finds the first row whose columns are all empty; that row number becomes the
                // start for the unconnected shapes. If every row holds something, newRow keeps the
                // value left by LayoutShapes2.
                bool found = true;
                for (int column = 0; column <= grid.GetUpperBound(1); column++)
                {
                    found = (grid[maxRow, column] == null);
                    if (!found)
                    {
                        break;
                    }
                }
                if (found)
                {
                    newRow = maxRow;
                    break;
                }
            }
            // add one for spacing
            if (page.Shapes.Count > 1)
            {
                // One blank row separates the flow from the unconnected shapes; for example, a
                // flow in rows 0 to 2 puts them from row 4 on.
                newRow += 1;
            }

            // add the titleblock view
            foreach (Shape shape in page.Shapes)
            {
                // A shape from a TitleBlock master, if the page has one, is pinned at 0.25 by 0.25
                // internal units (inches) near the bottom-left corner and kept off the grid.
                if (shape.Master.Name == "TitleBlock")
                {
                    shape.CellsU["PinX"].ResultIU = 0.25;
                    shape.CellsU["PinY"].ResultIU = 0.25;
                    break;
                }
            }


            // now add any of the relevant source shapes to the grid
            int col = 0;

            // sort the source shapes
            SortedDictionary<string, Shape> sortedSources = new SortedDictionary<string, Shape>();
            // Entities with no connections at all, such as the two session shapes, are sorted by
            // header text; two with the same text make SortedDictionary.Add throw.
            foreach (Shape shape in page.Shapes)
            {
                if ((shape.Master.Name == _MASTER_ENTITY) &&
                    (shape.FromConnects.Count == 0))
                {
                    sortedSources.Add(shape.Shapes[1].Text, shape);
                }
            }

            foreach (Shape sourceShape in sortedSources.Values)
            {
                // Columns fill from left to right and wrap after eight, so the ninth unconnected
                // entity starts column 0 of the next row.
                grid[newRow, col] = new List<Shape>();
                grid[newRow, col].Add(sourceShape);
                col += 1;

                // dont allow any more than 8 entries per row
                if (col > 7)
                {
                    col = 0;
                    newRow += 1;
                }
            }


            // create the page dimensions
            StatusUpdated?.Invoke("Arranging Diagram - Determine Page Dimensions", 7);

            // Page width adds, for each column that holds any shape, its widest shape plus a 0.25
            // gap; empty columns add nothing.
            var width = 0.0;
            var maxWidth = 0.0;
            for (var index = 0; index <= grid.GetUpperBound(1); index++)
            {
                bool isEmptyColumn = true;
                maxWidth = 0.0;
                for (int i = 0; i <= grid.GetUpperBound(0); i++)
                {
                    if (grid[i, index] != null)
                    {
                        isEmptyColumn = false;
                        foreach (Shape shape in grid[i, index])
                        {
                            maxWidth = Math.Max(maxWidth, shape.CellsU["Width"].ResultIU);
                        }
                    }
                }
                if (!isEmptyColumn)
                {
                    width += (maxWidth + 0.25);
                }
            }


            // A row's height is its tallest cell stack, where a stack's height sums each shape's
            // height plus 0.25. For example, an instance of height 1 with one dependency of height
            // 0.5 gives 1.75.
            var height = 0.0;
            var maxHeight = 0.0;
            var totalHeight = 0.0;
            for (var index = 0; index <= grid.GetUpperBound(0); index++)
            {
                bool isEmptyRow = true;
                maxHeight = 0.0;
                for (var i = 0; i <= grid.GetUpperBound(1); i++)
                {
                    if (grid[index, i] != null)
                    {
                        isEmptyRow = false;
                        totalHeight = 0.0;
                        foreach (Shape shape in grid[index, i])
                        {
                            totalHeight += (shape.CellsU["Height"].ResultIU + 0.25);
                        }
                        maxHeight = Math.Max(maxHeight, totalHeight);
                    }
                }
                if (!isEmptyRow)
                {
                    height += (maxHeight + 0.25);
                }
            }
            // A further 0.25 margin is added to each dimension.
            width += 0.25;
            height += 0.25;

            // handle tabloid size instead of letter
            if (width < 22)
            {
                width = 22;
            }
            if (height < 17)
            {
                height = 17;
            }
            // With the 22 by 17 minimum applied above, width and height are rounded up to whole
            // multiples: a width of 30.5 becomes 44, and a height of 12 is raised to 17 and stays
            // there.
            if ((width % 22) > 0)
            {
                width = (Math.Ceiling(width / 22) * 22);
            }
            if ((height % 17) > 0)
            {
                height = (Math.Ceiling(height / 17) * 17);
            }


            page.Document.PrintLandscape = true;
            page.PageSheet.CellsU["PageWidth"].ResultIU = width; // 22 is tabloid width
            page.PageSheet.CellsU["PageHeight"].ResultIU = height; // 17 is tabloid height
            page.Document.PrintFitOnPages = true;
            // After rounding, both remainders are zero, so pages across and down are just width/22
            // and height/17; for example, a width of 44 gives 2.
            page.Document.PrintPagesAcross = (short)((width / 22) + ((width % 22) > 0 ? 1 : 0));
            page.Document.PrintPagesDown = (short)((height / 17) + ((height % 17) > 0 ? 1 : 0));


            StatusUpdated?.Invoke("Arranging Diagram - Position Shapes", 8);


            // now lay out the grid 
            var pinX = 0.25;
            // Every shape in a column shares one PinX, starting at 0.25 and moving right by the
            // previous column's widest shape plus 0.25; an empty column still moves it by 0.25.
            for (var index = 0; index <= grid.GetUpperBound(1); index++)
            {
                maxWidth = 0.0;
                for (var i = 0; i <= grid.GetUpperBound(0); i++)
                {
                    if (grid[i, index] != null)
                    {
                        foreach (Shape shape in grid[i, index])
                        {
                            shape.CellsU["PinX"].ResultIU = pinX;
                            maxWidth = Math.Max(maxWidth, shape.CellsU["Width"].ResultIU);
                        }
                    }
                }
                pinX += maxWidth + 0.25;
            }


            // Rows are placed from the top: pinY starts 0.25 below the page height and drops by
            // each row's tallest stack plus 0.25.
            var pinY = height - 0.25;
            for (var index = 0; index <= grid.GetUpperBound(0); index++)
            {
                maxHeight = 0.0;
                for (var i = 0; i <= grid.GetUpperBound(1); i++)
                {
                    if (grid[index, i] != null)
                    {
                        // fill in pinY downwards
                        var itemY = pinY;
                        totalHeight = 0.0;
                        // Each cell's list is walked from its end, so later entries sit higher.
                        // The instance, added first, lands at the bottom with its dependencies
                        // above it, which matches connectors running from a dependency's bottom to
                        // the instance's top.
                        for (var j = (grid[index, i].Count - 1); j >= 0; j--)
                        {
                            var shape = grid[index, i][j];
                            totalHeight += shape.CellsU["Height"].ResultIU + 0.25;
                            shape.CellsU["PinY"].ResultIU = itemY;
                            itemY -= (shape.CellsU["Height"].ResultIU + 0.25);
                        }
                        maxHeight = Math.Max(maxHeight, totalHeight);
                    }
                }
                pinY -= maxHeight + 0.25;
            }
        }


        /// <summary>
        /// Places one shape and then recurses downstream. minRow, passed by reference, is the row
        /// where searching starts and is moved to the row a root takes; depth is the column used
        /// for non-roots. The shapes list records visited shapes, so each shape is placed once even
        /// where branches merge or loop back.
        /// </summary>
        private void LayoutShapes2(Page page, Shape shape, ref List<Shape>[,] grid, ref int minRow, int depth, ref List<Shape> shapes)
        {
            // skip already mapped shapes
            if (shapes.Contains(shape))
            {
                return;
            }

            // add the current shape for layout
            shapes.Add(shape);

            // setup the grid
            var maxRow = 0;
            var col = 0;
            if (!HasIncomingConnector(shape))
            {
                maxRow = minRow;
                for (; maxRow <= grid.GetUpperBound(0); maxRow++)
                {
                    bool isEmpty = true;
                    col = 0;
                    for (; col <= grid.GetUpperBound(1); col++)
                    {
                        isEmpty = (grid[maxRow, col] == null);
                        if (!isEmpty)
                        {
                            break;
                        }
                    }
                    if (isEmpty)
                    {
                        col = 0;
                        minRow = maxRow;
                        break;
                    }
                }
            }
            else
            {
                // A shape with an incoming connector takes the first empty row at or below minRow
                // in column depth. For example, a root at row 0 with two downstream shapes puts
                // the first at (0,1) and, since that cell is then taken, the second at (1,1).
                col = depth;
                maxRow = minRow;
                for (; maxRow <= grid.GetUpperBound(0); maxRow++)
                {
                    if (grid[maxRow, col] == null)
                    {
                        break;
                    }
                }
            }
            grid[maxRow, col] = new List<Shape>();
            grid[maxRow, col].Add(shape);


            // find all sidechains from this shape - similar branches are grouped together
            Regex regex = new Regex("Entity\\.\\d+"); // Entity.1
            // Glue formulas name the shape at a connector's other end, and the pattern above pulls
            // out a numbered entity name such as Entity.1 so that it can be looked up in
            // page.Shapes.
            Shape dependancyShape = null;
            // For each connector ending on this shape, the shape at its BeginX end is added to
            // this cell's stack if it carries the disconnect flag; ordinary upstream shapes are
            // ignored here. FromConnects is indexed from 1.
            for (var i = 1; i <= shape.FromConnects.Count; i++)
            {
                if (shape.FromConnects[i].FromCell.Name == "EndX")
                {
                    Match matchBeginPin = regex.Match(shape.FromConnects[i].FromCell.Shape.CellsU["BeginX"].Formula);
                    if (matchBeginPin.Success)
                    {
                        dependancyShape = page.Shapes[matchBeginPin.Value];
                    }
                    else
                    {
                        dependancyShape = null;
                    }
                    if ((dependancyShape != null) && (dependancyShape.Cells[_PROPERTY_ISDISCONNECT].ResultIU == 1)) // visTrue
                    {
                        grid[maxRow, col].Add(dependancyShape);
                    }
                }
            }


            // move to the next parent shape
            Shape parentShape = null;
            // Each connector starting on this shape leads to the shape at its EndX end, which is
            // laid out one column further right; the recursion goes as deep as the longest
            // downstream chain.
            for (var i = 1; i <= shape.FromConnects.Count; i++)
            {
                if (shape.FromConnects[i].FromCell.Name == "BeginX")
                {
                    Match matchEndX = regex.Match(shape.FromConnects[i].FromCell.Shape.CellsU["EndX"].Formula);
                    if (matchEndX.Success)
                    {
                        parentShape = page.Shapes[matchEndX.Value];
                    }
                    else if (shape.FromConnects[i].FromCell.Shape.CellsU["EndX"].Formula.Contains("(Entity!"))
                    {
                        // A formula that refers to the unnumbered shape Entity does not match the
                        // numbered pattern, so that shape is fetched by the plain master name.
                        parentShape = page.Shapes[_MASTER_ENTITY];
                    }
                    else
                    {
                        parentShape = null;
                    }
                    if (parentShape != null)
                    {
                        LayoutShapes2(page, parentShape, ref grid, ref minRow, depth + 1, ref shapes);
                    }
                }
            }
        }

        /// <summary>
        /// Turns a colour into a ShapeSheet formula string, dropping alpha; for example, Color.Red
        /// gives RGB(255,0,0).
        /// </summary>
        public static string BuildVisioColorFormula(Color color)
        {
            return String.Format("RGB({0},{1},{2})", color.R, color.G, color.B);
        }

        /// <summary>
        /// Returns true when any connector's EndX is glued to the shape. This includes the dotted
        /// dependency connectors, so an instance with a dependency counts as having an incoming
        /// connector.
        /// </summary>
        private bool HasIncomingConnector(Shape shape)
        {
            for (int i = 1; i <= shape.FromConnects.Count; i++)
            {
                if (shape.FromConnects[i].FromCell.Name == "EndX")
                {
                    return true;
                }
            }
            return false;
        }

        #endregion
    }

}
