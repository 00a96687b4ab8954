using System;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using ralroRex.Helpers;
using RalroRex.Extensions;

namespace RalroRex.Helpers
{
    /// <summary>
    /// Class to convert between an xObject and JSON
    /// </summary>
    public class JsonObjectConverter 
    
    {
        /// <summary>
        /// Used to create an xObject of type T from a JSON file. This will create an assigned TYPE with empty properties.
        /// </summary>
        /// <typeparam name="T">Type: Any type that inherits from xObject;</typeparam>
        /// <param name="filePath">JsonFile The file containing the Json to convert in the file path format.</param>
        /// <returns>Returns an xObject of type T.</returns>
        public T JsonFileToObject<T>( string filePath ) where T : xObject
        {
            string json = System.IO.File.ReadAllText( filePath );
            // Uses the default Newtonsoft deserialisation of T, not the context converter.
            // DateParseHandling.None keeps date strings as text.
            return JsonConvert.DeserializeObject<T>( json, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None } );
        }

        /// <summary>
        /// Takes a generic JSON string and converts it to an xObject.
        /// </summary>
        /// <typeparam name="T">Type: Any type that inherits from xObject</typeparam>
        /// <param name="jsonString">JSON string with the object that contains the:
        /// <br />LogicalName: String: The logical name of the object.
        /// <br />Properties: String; Properties (these vary from project to project).</param>
        /// <returns>Returns an xObject of type T.</returns>
        public T JsonStringToObject<T>( string jsonString ) where T : xObject
        {
            return JsonConvert.DeserializeObject<T>( jsonString, new JsonSerializerSettings { DateParseHandling = DateParseHandling.None } );
        }

        /// <summary>
        /// This will convert a JObject of type T into an xObject object.
        /// </summary>
        /// <typeparam name="T">Type: A type that inherits from xObject</typeparam>
        /// <param name="jsonObj">the JObject to convert</param>
        /// <returns>Returns an xObject of type T.</returns>
        public T JObjectToObject<T>( JObject jsonObj ) where T : xObject
        {
            // Requires T to have a public parameterless constructor. Unlike the context converter,
            // the concrete type comes from T and not from LogicalName.
            T ObjectToReturn = Activator.CreateInstance<T>();
            // Properties in the JSON overwrite any defaults the constructor set. Properties
            // missing from the JSON keep those defaults.
            JsonConvert.PopulateObject( jsonObj.ToString(), ObjectToReturn );
            return ObjectToReturn;
        }
    }
}
