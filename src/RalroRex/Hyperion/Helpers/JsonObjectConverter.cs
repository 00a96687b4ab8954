/*
 * Turns JSON from a file, a string or a parsed JObject into a typed xObject. The file and string
 * paths keep date-like text as strings rather than DateTime values. JObjectToObject creates an
 * instance and fills it from the object's JSON text.
 */
using System;
using System.IO;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace RalroRex.Hyperion.Helpers
{
    public class JsonObjectConverter
    {
        public T JsonFileToObject<T>(string filePath) where T : xObject
        {
            string json = File.ReadAllText(@filePath);
            return JsonConvert.DeserializeObject<T>(json, new JsonSerializerSettings
                {
                    DateParseHandling = DateParseHandling.None
                });
        }

        public T JsonStringToObject<T>(string jsonString) where T : xObject
        {
            return JsonConvert.DeserializeObject<T>(jsonString, new JsonSerializerSettings
                {
                    DateParseHandling = DateParseHandling.None
                });
        }

        public T JObjectToObject<T>(JObject jsonObj) where T : xObject
        {
            // T needs a parameterless constructor; PopulateObject then sets only the members
            // present in the JSON and leaves the others at their constructed values.
            T toReturn = Activator.CreateInstance<T>();
            JsonConvert.PopulateObject(jsonObj.ToString(), toReturn);
            return toReturn;
        }
    }
}
