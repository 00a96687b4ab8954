/*
 * Converts between JSON and xContext graphs for Json.NET. Reading takes the Objects and
 * Relationships arrays, creates each entry whose LogicalName is a known type, fills it from that
 * entry's JSON and adds it to a new context of the requested type. ReadJson reaches this path
 * through reflection for a type known only at runtime. WriteJson produces the reverse shape: the
 * context's non-null properties, then Objects and Relationships arrays in which each item is a
 * flat object of its non-null column values.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RalroRex.Hyperion.Extensions;

namespace RalroRex.Hyperion.Helpers
{
    public class JsonContextConverter : JsonConverter
	{
        /// <summary>
        /// Holds the context under construction across both loops of JObjectToContext. It belongs
        /// to the instance, so one converter building two contexts at once would overwrite it.
        /// </summary>
        private xContext ContextToReturn { get; set; }

        public T JsonFileToContext<T>(string filePath) where T : xContext
        {
            string json = File.ReadAllText(@filePath);
            return JsonStringToContext<T>(json);
        }

        public T JsonStringToContext<T>(string jsonString) where T : xContext
        {
            // DateParseHandling.None keeps date-like strings as strings, so PopulateObject
            // receives the text as written rather than a DateTime.
            var jsonObj = JsonConvert.DeserializeObject<JObject>(jsonString, new JsonSerializerSettings
                {
                    DateParseHandling = DateParseHandling.None
                });
            return JObjectToContext<T>(jsonObj);
        }

        public T JObjectToContext<T>(JObject jsonObj) where T : xContext
        {
            // T needs a public parameterless constructor. Its ID is read below and stamped on
            // every object and relationship.
            ContextToReturn = Activator.CreateInstance<T>();
            
            // The Objects array must be present, with its key matched ignoring case. It is
            // processed before Relationships.
            foreach (var @object in ((JArray)jsonObj.GetValue("Objects", StringComparison.InvariantCultureIgnoreCase)))
            {
                var jsonO = JObject.Parse(@object.ToString());

                string logicalName = jsonO.GetValue("LogicalName", StringComparison.InvariantCultureIgnoreCase).ToString();
                // Entries for which xTransport.TypeExists returns false are skipped without any
                // error.
                if (xTransport.TypeExists(logicalName))
                {
                    var itemObj = xObject.CreateClass(logicalName);
                    // ContextID is set before PopulateObject, so a ContextID in the JSON, if it
                    // maps to this member, replaces the context's ID.
                    itemObj.ContextID = ContextToReturn.ID;
                    JsonConvert.PopulateObject(jsonO.ToString(), itemObj);
                    ContextToReturn.AddObject(itemObj, false);
                }
            }

            foreach (var relationship in ((JArray)jsonObj.GetValue("Relationships", StringComparison.InvariantCultureIgnoreCase)))
            {
                var jsonR = JObject.Parse(relationship.ToString());

                string logicalName = jsonR.GetValue("LogicalName", StringComparison.InvariantCultureIgnoreCase).ToString();
                if (xTransport.TypeExists(logicalName))
                {
                    var itemRel = xRelationship.CreateClass(logicalName);
                    itemRel.ContextID = ContextToReturn.ID;
                    JsonConvert.PopulateObject(jsonR.ToString(), itemRel);
                    ContextToReturn.AddRelationship(itemRel);
                }
            }

            return (T)ContextToReturn;
        }

        public override void WriteJson(JsonWriter writer, object value, JsonSerializer serializer)
        {
            var context = (xContext) value;

            writer.Formatting = Formatting.Indented;

            var propertiesToReturn = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();
            var contextToReturn = new System.Collections.Concurrent.ConcurrentDictionary<string, object>();

            // Seeds every public xContext property name with null, so known properties exist as
            // keys; Data values then overwrite them or add further keys.
            var properties = typeof (xContext).GetProperties();
            foreach (var property in properties)
            {
                //Add all default context properties first as null
                propertiesToReturn.TryAdd(property.Name, null);
            }

            foreach (var dataProperty in context.Data)
            {
                //Update any with set values
                if (propertiesToReturn.ContainsKey(dataProperty.Key))
                    propertiesToReturn[dataProperty.Key] = dataProperty.Value;
                else
                    propertiesToReturn.TryAdd(dataProperty.Key, dataProperty.Value);
            }

            contextToReturn.TryAdd("Properties", propertiesToReturn);

            writer.WriteStartObject();

            writer.WritePropertyName("LogicalName");
            writer.WriteValue(propertiesToReturn["LogicalName"]);

            // Only non-null values are written, so seeded properties that were never set do not
            // appear in the output.
            foreach (var property in propertiesToReturn.Where(x => x.Value != null))
            {
                writer.WritePropertyName(property.Key);
                writer.WriteValue(property.Value);
            }

            writer.WritePropertyName("Objects");
            writer.WriteStartArray();

            foreach (var o in context.Objects)
            {
                // Null entries in the list are skipped rather than written as null.
                if (o == null) continue;
                writer.WriteStartObject();

                foreach (var prop in o.Columns.Where(x => x.Data.Value != null))
                {
                    writer.WritePropertyName(prop.Data.Key);
                    writer.WriteValue(prop.Data.Value);
                }

                writer.WriteEndObject();
            }

            writer.WriteEndArray();

            writer.WritePropertyName("Relationships");
            writer.WriteStartArray();

            foreach (var o in context.Relationships)
            {
                if (o == null) continue;
                writer.WriteStartObject();

                foreach (var prop in o.Columns.Where(x => x.Data.Value != null))
                {
                    writer.WritePropertyName(prop.Data.Key);
                    writer.WriteValue(prop.Data.Value);
                }

                writer.WriteEndObject();
            }

            writer.WriteEndArray();

            writer.WriteEndObject();
        }

        /// <summary>
        /// IsSubclassOf is false for xContext itself, so only derived types are accepted here.
        /// </summary>
        public override object ReadJson(JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer)
        {
            if (!objectType.IsSubclassOf(typeof(xContext)))
                throw new Exception("objectType must be a subclass of xContext to use this converter.");

            JObject jsonO = JObject.Load(reader);

            // The T of JObjectToContext is known only at runtime here, so the generic method is
            // invoked through a reflection helper, passing objectType's full name.
            return this.InvokeGenericMethodWithReflection<object>("RalroRex.Helpers.JsonContextConverter", "JObjectToContext", objectType.FullName, jsonO);
        }
        
        /// <summary>
        /// Accepts xContext and any type derived from it.
        /// </summary>
        public override bool CanConvert(Type objectType)
        {
            return typeof(xContext).IsAssignableFrom(objectType);
        }
    }
}
