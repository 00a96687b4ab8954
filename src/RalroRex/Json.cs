/*
 * Turns JSON into xObject instances. JsonToXObject starts a conversion with a new
 * "TM1.Relationship" and a null object, then hands both to the four-argument overload. ToXObject
 * builds a single object from a "Properties" block.
 */
using Newtonsoft.Json.Linq;
using System.IO;
using RalroRex.Common;

namespace RalroRex
{
    public static partial class Json
    {
        public static xObject JsonToXObject(dynamic vObject, xContext context)
        {
            xObject xObj = null;
            xRelationship xr = xTransport.CreateClass<xRelationship>("TM1.Relationship");
            return Json.JsonToXObject(vObject, context, xr, xObj);
        }

        private static IQDLogger _logger = null;

        public static JObject ReadJsonFile(string fileName)
        {
            return JObject.Parse(File.ReadAllText(fileName));
        }

        public static xObject ToXObject(dynamic vObject)
        {
            // Returns null before any object is created when "Properties" is missing or null.
            if (vObject["Properties"] == null) return null;
            if (vObject.Properties == null) return null;

            // The object's class comes from Properties.LogicalName.
            xObject o = xObject.CreateClass(vObject.Properties.LogicalName.ToString());

            dynamic dynJ = vObject.Properties;
            // Copies every entry under Properties onto the new object as data, LogicalName
            // included.
            foreach (dynamic p in ((JObject)dynJ).Properties())
            {
                o.SetData(p.Name, p.Value);
            }
            return o;
        }
    }
}
