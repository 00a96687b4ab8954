/*
 * Builds or finds one object from a dynamic JSON node, copies every property of the node onto it
 * as a string, and registers new objects with the context. A "QDOperation" of "Update" looks up an
 * existing object by Name (falling back to UniqueName) and LogicalName. Any other value, or no
 * such key, creates a fresh instance from LogicalName. Failures are collected into the returned
 * list instead of being thrown, except out-of-memory.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;

namespace RalroRex
{
    public static partial class Json
    {
        /// <summary>
        /// Returns an empty list when obj is null or the import succeeds, so callers judge success
        /// by the list's count.
        /// </summary>
        public static List<Exception> JsonImport_Objects(dynamic obj, xContext context)
        {
            List<Exception> la_errors = new List<Exception>();
            dynamic lo_object = null;
            if (obj != null)
            {
                try
                {
                    if (obj["QDOperation"] != null)
                    {
                        if (obj["QDOperation"].ToString() == "Update")
                        {
                            string ls_object = null;
                            try
                            {
                                // A failing read of Name is ignored so that the UniqueName
                                // fallback in the next step can still run.
                                ls_object = obj["Name"];
                            }
                            catch (Exception)
                            {
                            }
                            if (ls_object == null)
                                ls_object = obj["UniqueName"];
                            lo_object = context.GetObject(ls_object.ToString(), obj["LogicalName"].ToString());
                            if (lo_object == null)
                                la_errors.Add(new JsonImportException(string.Format("{0} {1} not found for update", obj["LogicalName"].ToString(), obj["Name"].ToString())));
                        }
                        else
                        {
                            lo_object = xObject.CreateClass(obj["LogicalName"].ToString());
                        }
                        // For a failed update lookup this adds a second error, after the "not
                        // found for update" one.
                        if (lo_object == null)
                            la_errors.Add(new JsonImportException(string.Format("{0} {1} could not be resolved", obj["LogicalName"].ToString(), obj["Name"].ToString())));
                    }
                    else
                    {
                        lo_object = xObject.CreateClass(obj["LogicalName"].ToString());
                        if (lo_object == null)
                            la_errors.Add(new JsonImportException(string.Format("{0} {1} could not be resolved", obj["LogicalName"].ToString(), obj["Name"].ToString())));
                    }
                    if (lo_object != null)
                    {
                        // Every property is passed through SetData, including QDOperation,
                        // LogicalName and Name themselves.
                        foreach (JProperty prop in obj)
                        {
                            lo_object.SetData(prop.Name, prop.Value.ToString());
                        }
                        // Updated objects were obtained from the context through GetObject, so
                        // only created ones are added.
                        if (obj["QDOperation"] != null)
                        {
                            if (obj["QDOperation"].ToString() != "Update")
                                context.AddObject(lo_object);
                        }
                        else
                        {
                            // Only nodes without a QDOperation key get HashValue set, and only
                            // after all properties are copied.
                            lo_object.HashValue = lo_object.GetHashStatus1();
                            context.AddObject(lo_object);
                        }
                    }
                }
                catch (OutOfMemoryException)
                {
                    // OutOfMemoryException is rethrown so it is not folded into the error list
                    // like other exceptions.
                    throw;
                }
                catch (Exception ex)
                {
                    la_errors.Add(ex);
                }
            }
            return la_errors;
        }
    }
}
