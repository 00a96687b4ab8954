/*
 * Builds the in-memory model from JSON text by routing each object under a top-level Contexts,
 * Objects or Relationships key to a matching importer and collecting the errors those importers
 * return. JsonImport reads tokens one at a time and loads a whole object only when it reaches one
 * inside a recognised section. JsonToXObject turns a parsed object graph into linked xObjects held
 * by the given context. ToXRelationship builds a relationship from a nested Properties object.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Generic;
using System.IO;

namespace RalroRex
{
    public static partial class Json
    {
        #region import logic

        /// <summary>
        /// Returns the created object only for the root call, where parent is null; recursive calls
        /// return null because each child is attached to its parent instead.
        /// </summary>
        public static xObject JsonToXObject(dynamic vObject, xContext context, xRelationship relationship, xObject parent = null)
        {
            xObject xCurrentObject = null;

            if (vObject != default(object))
            {
                xObject t = ToXObject(vObject);

                // Each object is registered with the context before its children are walked, so
                // parents are registered before their descendants.
                context.AddObject(t, false);

                if (parent != null) parent.AddRelationship(relationship.GetType(), t);
                else xCurrentObject = t;

                foreach (dynamic d in vObject)
                {
                    var token = (JProperty)d;

                    // The Properties member holds this object's own data rather than child
                    // objects, so it is not recursed into.
                    if (!token.HasValues || token.Name == "Properties") continue;

                    foreach (var c in token)
                    {
                        // The inner loop visits the children of each property value, so for an
                        // array value each element becomes a child of t.
                        foreach (var v in c)
                            JsonToXObject(v, context, relationship, t);
                    }
                }
            }
            return xCurrentObject;
        }

        public static xRelationship ToXRelationship(dynamic vObject)
        {
            if (vObject.Properties != default(object))
            {

                // The relationship's class comes from Properties.LogicalName, and then every
                // member of Properties, LogicalName included, is copied in as data; null is
                // returned when there is no Properties member.
                xRelationship relationship = xRelationship.CreateClass<xRelationship>(vObject.Properties.LogicalName.ToString());

                dynamic s = vObject.Properties;

                foreach (var property in s)
                {
                    relationship.SetData(property.Name, property.Value);
                }
                return relationship;
            }
            return null;
        }

        /// <summary>
        /// Streams the file token by token rather than loading it whole; importer errors are
        /// collected and returned, while exceptions thrown here propagate to the caller.
        /// When vObject is already parsed JSON (a JToken, as xTransport.FromQSonToObject returns
        /// for a QSON file, whose text is not plain JSON) that token is walked instead of the file.
        /// </summary>
        public static System.Collections.Generic.List<Exception> JsonImport(dynamic vObject, xContext context, string filePath = "")
        {
            var e = new List<Exception>();
            var processStack = new Stack<string>();
            // The stack only ever holds one entry, because a section name pops the old one and
            // pushes itself, so Peek always gives the current section.
            processStack.Push("StartOfProcessing@@##");

            JToken parsed = vObject as JToken;
            try
            {
                // Closing the reader closes the file under it.
                using (JsonReader reader = parsed != null ? (JsonReader)new JTokenReader(parsed)
                    : new JsonTextReader(new StreamReader(new BufferedStream(File.Open(filePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite)))))
                {
                    while (reader.Read())
                    {
                        var type = reader.TokenType;
                        var value = reader.Value != null ? reader.Value.ToString() : string.Empty;

                        if (!string.IsNullOrWhiteSpace(value))
                        {
                            // Any token whose value is exactly one of these words switches the
                            // section, whether it is a property name or a string value.
                            if (value.Equals("Contexts") || value.Equals("Objects") || value.Equals("Relationships"))
                            {
                                processStack.Pop();
                                processStack.Push(value);
                            }
                        }

                        if ((processStack.Peek().Equals("Contexts") || processStack.Peek().Equals("Objects") || processStack.Peek().Equals("Relationships")) && type == JsonToken.StartObject)
                        {
                            // JObject.Load reads the reader to the end of this object, so its
                            // nested tokens never reach the section check above.
                            var jsonObject = JObject.Load(reader);
                            dynamic vObjectVersion = JsonConvert.DeserializeObject(jsonObject.ToString());
                            var logicalName = jsonObject["LogicalName"] == null ? string.Empty : jsonObject["LogicalName"].ToString();

                            // Objects without a LogicalName are skipped without adding any error.
                            if (!string.IsNullOrWhiteSpace(logicalName))
                            {
                                if (processStack.Peek().Equals("Contexts"))
                                    e.AddRange(JsonImport_Context(vObjectVersion, context));
                                else if (processStack.Peek().Equals("Objects"))
                                    e.AddRange(JsonImport_Objects(vObjectVersion, context));
                                else if (processStack.Peek().Equals("Relationships"))
                                    e.AddRange(JsonImport_Relationships(vObjectVersion, context));
                            }
                        }
                    }
                }
                // An empty list means no importer reported an error.
                return e;
            }
            catch (OutOfMemoryException)
            {
                throw;
            }
        }

        #endregion

    }
}
