/*
 * Copies each property of a JSON object into the context as a string, but only when its
 * "QDOperation" equals "Update", returning exceptions rather than throwing.
 */
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Web;
using System.Web.Configuration;
using System.Data.OleDb;
namespace RalroRex
{
    public static partial class Json
    {
        public static List<Exception> JsonImport_Context(dynamic obj, xContext context)
        {
            List<Exception> errors = new List<Exception>();
            if (obj != null)
            {
                try
                {
                    if (obj["QDOperation"] != null && obj["QDOperation"].ToString() == "Update")
                    {
                        foreach (JProperty prop in obj)
                        {
                            // The QDOperation property is copied too; nested values arrive as
                            // their JSON text.
                            context.SetData(prop.Name, prop.Value.ToString(), null);
                        }
                    }
                }
                catch (Exception e)
                {
                    // Properties set before the failure stay set.
                    errors.Add(e);
                }
            }
            // Empty when obj is null or nothing failed.
            return errors;
        }
    }
}
