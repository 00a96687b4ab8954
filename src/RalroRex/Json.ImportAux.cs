/*
 * Imports a parsed JSON document into an xContext in three passes: context settings, then objects,
 * then relationships. Contexts entries marked "Update" copy their properties into the context.
 * Each Objects entry is either looked up in the context for update or created from its
 * LogicalName, filled from its properties, and added when it is not an update. Relationships come
 * last because their source and target are found through context.GetObject by name, so the objects
 * must already be in the context.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace RalroRex {
    public static partial class Json {
        /// <summary>
        /// Returns every problem collected during the import; the list is empty when vObject is
        /// null or nothing failed.
        /// </summary>
        static public List<Exception> JsonImport_Aux(dynamic vObject, xContext context) {
            var vExceptions = new List<Exception>();

            // This pass has no try/catch, so an exception here escapes the whole import instead of
            // being collected.
            if (vObject != null && vObject["Contexts"] != null) {
                foreach (dynamic vContext in vObject["Contexts"]) {
                    if (vContext["QDOperation"] != null) {
                        if (vContext["QDOperation"].ToString() == "Update") {
                            // Every property, including QDOperation itself, is written to the
                            // context.
                            foreach (JProperty vItem in vContext) {
                                context.SetData(vItem.Name, vItem.Value.ToString(), null);
                            }
                        }
                    }
                }
            }

            if (vObject != null && vObject["Objects"] != null) {
                foreach (var vMember in vObject["Objects"]) {
                    try {
                        dynamic vTObject = null;
                        // Three cases: QDOperation "Update" looks the object up by UniqueName and
                        // LogicalName, any other QDOperation value creates a new instance, and no
                        // QDOperation also creates one.
                        if (vMember["QDOperation"] != null) {
                            if (vMember["QDOperation"].ToString() == "Update") {
                                vTObject = context.GetObject(vMember["UniqueName"].ToString(), vMember["LogicalName"].ToString());
                                // A failed update lookup records this message and also the "could
                                // not be resolved" one below, giving two entries for one object.
                                if (vTObject == null) {
                                    vExceptions.Add(new JsonImportException(string.Format("{0} {1} not found for update", vMember["LogicalName"].ToString(), vMember["Name"].ToString())));
                                }
                            }
                            else {
                                vTObject = xObject.CreateClass(vMember["LogicalName"].ToString());
                            }
                            if (vTObject == null) {
                                vExceptions.Add(new JsonImportException(string.Format("{0} {1} could not be resolved", vMember["LogicalName"].ToString(), vMember["Name"].ToString())));
                            }
                        }
                        else {
                            vTObject = xObject.CreateClass(vMember["LogicalName"].ToString());
                            if (vTObject == null) {
                                vExceptions.Add(new JsonImportException(string.Format("{0} {1} could not be resolved", vMember["LogicalName"].ToString(), vMember["Name"].ToString())));
                            }
                        }

                        if (vTObject != null) {
                            // All properties, including LogicalName, UniqueName and QDOperation,
                            // are passed to SetData.
                            foreach (JProperty vProperty in vMember) {
                                vTObject.SetData(vProperty.Name, vProperty.Value.ToString());
                            }

                            // Updated objects came from the context, so they are not added again.
                            // Only entries without QDOperation get HashValue set from
                            // GetHashStatus1 before being added.
                            if (vMember["QDOperation"] != null) {
                                if (vMember["QDOperation"].ToString() != "Update") {
                                    context.AddObject(vTObject);
                                }
                            }
                            else {
                                vTObject.HashValue = vTObject.GetHashStatus1();
                                context.AddObject(vTObject);
                            }
                        }
                    } catch (OutOfMemoryException) {
                        throw;
                    }
                    catch (Exception vException)
                    {
                        vExceptions.Add(vException);
                    }
                }
            }

            if (vObject != null && vObject["Relationships"] != null) {
                foreach (var vMember in vObject["Relationships"]) {
                    try {
                        // These stay empty when the entry lacks the property, and GetObject is
                        // then called with empty strings.
                        string vSourceName = "";
                        string vSourceLogicalName = "";
                        string vTargetName = "";
                        string vTargetLogicalName = "";
                        xRelationship vRelationship = xRelationship.CreateClass<xRelationship>(vMember["LogicalName"].ToString());
                        if (vRelationship != null) {
                            foreach (JProperty vProperty in vMember) {
                                // The trimmed values are used only for the lookups below; SetData
                                // still receives the untrimmed text.
                                if (vProperty.Name == "SourceName") vSourceName = vMember["SourceName"].ToString().Trim();
                                if (vProperty.Name == "SourceLogicalName") vSourceLogicalName = vMember["SourceLogicalName"].ToString().Trim();
                                if (vProperty.Name == "TargetName") vTargetName = vMember["TargetName"].ToString().Trim();
                                if (vProperty.Name == "TargetLogicalName") vTargetLogicalName = vMember["TargetLogicalName"].ToString().Trim();
                                vRelationship.SetData(vProperty.Name, vProperty.Value.ToString(), null);
                            }

                            var vSource = context.GetObject(vSourceName, vSourceLogicalName);
                            var vTarget = context.GetObject(vTargetName, vTargetLogicalName);

                            // The relationship is added only when both endpoints resolve;
                            // otherwise the message shows each side as LogicalName:Name.
                            if (vSource != null && vTarget != null) {
                                vRelationship.Source = vSource;
                                vRelationship.Target = vTarget;
                                context.AddRelationship(vRelationship);
                            }
                            else {
                                vExceptions.Add(new JsonImportException(string.Format("Relationship type {0} source {1}:{2} / target {3}:{4} object could not be found", vMember["LogicalName"].ToString(), vSourceLogicalName, vSourceName, vTargetLogicalName, vTargetName)));
                            }
                        }
                        else {
                            vExceptions.Add(new JsonImportException(string.Format("Relationship {0} could not be resolved", vMember["LogicalName"].ToString())));
                        }
                    }
                    catch (OutOfMemoryException)
                    {
                        throw;
                    }
                    catch (Exception vException)
                    {
                        vExceptions.Add(vException);
                    }
                }
            }

            return vExceptions;
        }
    }
}
