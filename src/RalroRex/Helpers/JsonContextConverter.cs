using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using ralroRex.Helpers;
using RalroRex.Extensions;

namespace RalroRex.Helpers
{
    /// <summary>
    /// Class to convert between xContext and JSON to create and build objects and relationships from the JSON. Creates only empty objects with only the data. This class *cannot* populate the objects and relationships.
    /// </summary>
    public class JsonContextConverter : JsonConverter
    {
        /// <summary>
        /// Set on every JObjectToContext call, so one converter instance must not run conversions
        /// concurrently.
        /// </summary>
        private xContext ContextToReturn
        {
            get;
            set;
        }

        /// <summary>
        /// Used to create an xContext of type T from a JsonFile.
        /// </summary>
        /// <typeparam name="T">Type: Any type that inherits from xContext i.e. xContext, xContextBasic, xContextValues.</typeparam>
        /// <param name="filePath">JsonFile The file containing the Json to convert in the file path format.</param>
        /// <returns>Returns an xContext of type T.</returns>
        public T JsonFileToContext<T>( string filePath ) where T : xContext
        {
            string json = System.IO.File.ReadAllText( filePath );
            return JsonStringToContext<T>( json );
        }

        /// <summary>
        /// Takes a generic JSON string and converts it to an xContext.
        /// </summary>
        /// <typeparam name="T">Type: Any type that inherits from xContext i.e. xContext, xContextBasic, xContextValues.</typeparam>
        /// <param name="jsonString">JSON string with the context that contains the:
        /// <br />LogicalName: String: The logical name of the context.
        /// <br />Properties: String: Properties (these vary from project to project).
        /// <br />Objects: Array: Objects with format {"LogicalName","Properties"}.
        /// <br />Relationships: Array: Relationships with format {"SourceObject", "TargetObject", "Properties"}.</param>
        /// <returns>Returns an xContext of type T.</returns>
        public T JsonStringToContext<T>( string jsonString ) where T : xContext
        {
            // DateParseHandling.None keeps date-like strings as plain strings, so they reach
            // PopulateObject unchanged.
            JObject jsonObj = JsonConvert.DeserializeObject<JObject>( jsonString, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None } );

            return JObjectToContext<T>( jsonObj );
        }

        /// <summary>
        /// This will convert a JObject of type T into an xContext object. This will not populate relationships
        /// </summary>
        /// <typeparam name="T">Type: A type that inherits from xContext</typeparam>
        /// <param name="jsonObj">the JObject to convert</param>
        public T JObjectToContext<T>( JObject jsonObj ) where T : xContext
        {
            ContextToReturn = Activator.CreateInstance<T>();
            // The context's own values stand at the top level beside Objects and Relationships, as
            // WriteJson writes them.
            foreach( JProperty contextValue in jsonObj.Properties().Where( x => x.Name != "Objects" && x.Name != "Relationships" ) )
                ContextToReturn.SetData( contextValue.Name, ( (JValue)contextValue.Value ).Value );
            //Turn existing objects into relational objects
            IEnumerable<JToken> objectsToPopulate = jsonObj.GetValue( "Objects", StringComparison.InvariantCultureIgnoreCase );
            foreach( JToken objToPopulate in objectsToPopulate )
            {
                // Each object's concrete class is chosen from its LogicalName. The JSON is
                // therefore parsed before population and must contain LogicalName.
                JObject jObj = JObject.Parse( objToPopulate.ToString() );
                var logicalName = jObj.GetValue( "LogicalName", StringComparison.InvariantCultureIgnoreCase ).ToString();
                xObject objectToReturn = xObject.CreateClass( logicalName );
                // ContextID is set before PopulateObject, so a ContextID present in the JSON
                // overwrites it.
                objectToReturn.ContextID = ContextToReturn.ID;
                JsonConvert.PopulateObject( jObj.ToString(), objectToReturn );
                ContextToReturn.AddObject( objectToReturn, false );
            }
            //Add relationships to the newly created objects
            IEnumerable<JToken> relationshipToPopulate = jsonObj.GetValue( "Relationships", StringComparison.InvariantCultureIgnoreCase );
            foreach( JToken relToPopulate in relationshipToPopulate )
            {
                JObject jObj = JObject.Parse( relToPopulate.ToString() );
                var logicalName = jObj.GetValue( "LogicalName", StringComparison.InvariantCultureIgnoreCase ).ToString();
                xRelationship rel = xRelationship.CreateClass( logicalName );

                rel.ContextID = ContextToReturn.ID;
                JsonConvert.PopulateObject( jObj.ToString(), rel );
                ContextToReturn.AddRelationship( rel );
            }
            return (T)ContextToReturn;
        }

        /// <summary>
        /// This method will convert an xContext to a JSON string. This does not return a JSON string for the other types within the xContext (for instance, xObject, xRelationship, xSet.)
        /// JSON format: <br />
        /// { "LogicalName": "Context LogicalName Here", "Property By Name": "value of property by name", ..., "Objects":[{"LogicalName":"Cube Name Here", "Property By Name": "value of property by name", ...}...], "Relationships":[{"LogicalName":"Rule Name Here", "Property By Name": "value of property by name", ...}...] }
        /// <br />
        /// Objects and Relationships contain the following properties:
        /// Objects and Relationships must have a LogicalName property. "LogicalName": "The Logical Name Here", .....
        /// </summary>
        /// <param name="writer">Newtonsoft JSON Writer</param>
        /// <param name="value">The xContext object from which to create the JSON.</param>
        /// <param name="serializer">Newntonsoft JSON Serializer</param>
        public override void WriteJson( JsonWriter writer, object value, JsonSerializer serializer )
        {
            // Throws InvalidCastException for any value that is not an xContext.
            xContext context = (xContext)value;
            writer.Formatting = Formatting.Indented;

            //Write the Context properties
            //Loop through all defined xContext base clase properties
            //If we find one that the user has populated the corresponding property on the base context, use it. If not, just set to null.
            // This ensures that we aren't tossing properties that we don't have in our base context by accident.
            ConcurrentDictionary<string, object> contextProperties = new ConcurrentDictionary<string, object>();

            ConcurrentDictionary<string, object> contextOut = new ConcurrentDictionary<string, object>();
            // Every public xContext property name is pre-seeded with null. Data entries then
            // overwrite matching names or add new ones.
            PropertyInfo[] propsIn = typeof( xContext ).GetProperties();
            foreach( PropertyInfo p in propsIn )
            {
                contextProperties.TryAdd( p.Name, null );
            }
            foreach( xProperty dataProperty in context.Data )
            {
                if( contextProperties.ContainsKey( dataProperty.Key ) )
                    contextProperties[dataProperty.Key] = dataProperty.Value;
                else
                    contextProperties.TryAdd( dataProperty.Key, dataProperty.Value );
            }
            // contextOut is filled here but never written to the output.
            contextOut.TryAdd( "Properties", contextProperties );

            writer.WriteStartObject();
            writer.WritePropertyName( "LogicalName" );
            // LogicalName is written once explicitly and again in the loop below if it is
            // non-null, so the key can appear twice in the JSON.
            writer.WriteValue( contextProperties["LogicalName"] );
            // Properties with a null value are left out, so reading the JSON back leaves them at
            // their defaults.
            foreach( KeyValuePair<string, object> obj in contextProperties.Where( x => x.Value != null ) )
            {
                writer.WritePropertyName( obj.Key );
                writer.WriteValue( obj.Value );
            }



            //Write the objects
            writer.WritePropertyName( "Objects" );
            writer.WriteStartArray();
            foreach( var o in context.Objects )
            {
                if( o != null )
                {
                    writer.WriteStartObject();
                    // Only non-null column values are written. Null objects in the list are
                    // skipped entirely.
                    foreach( var prop in o.Columns.Where( x => x.Data.Value != null ) )
                    {
                        writer.WritePropertyName( prop.Data.Key );
                        writer.WriteValue( prop.Data.Value );
                    }
                    writer.WriteEndObject();
                }
            }
            writer.WriteEndArray();

            writer.WritePropertyName( "Relationships" );
            writer.WriteStartArray();
            //write the relationships
            foreach( var r in context.Relationships )
            {
                if( r != null )
                {
                    writer.WriteStartObject();
                    foreach( var prop in r.Columns.Where( x => x.Data.Value != null ) )
                    {
                        writer.WritePropertyName( prop.Data.Key );
                        writer.WriteValue( prop.Data.Value );
                    }
                    writer.WriteEndObject();
                }
            }
            writer.WriteEndArray();

            writer.WriteEndObject();
        }

        /// <summary>
        /// Method to convert a JSON string to an xContext of type of objectType.
        /// </summary>
        public override object ReadJson( JsonReader reader, Type objectType, object existingValue, JsonSerializer serializer )
        {
            // Throws for xContext itself, because IsSubclassOf excludes the type itself, even
            // though CanConvert accepts it.
            if( !objectType.IsSubclassOf( typeof( xContext ) ) )
                throw new Exception( "objectType must be a subclass of xContext to use this converter." );
            var jObject = JObject.Load( reader );
            // Calls the generic JObjectToContext with objectType as T through reflection, since T
            // is only known at runtime.
            return this.InvokeGenericMethodWithReflection<object>( "RalroRex.Helpers.JsonContextConverter", "JObjectToContext", objectType.FullName, new object[] { jObject } );
        }

        public override bool CanConvert( Type objectType )
        {
            return typeof( xContext ).IsAssignableFrom( objectType );
        }

    }
}
