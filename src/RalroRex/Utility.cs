/*
 * Writes an instance of any class with a parameterless constructor to a file as UTF-8 XML, using
 * the given root element name in place of the type name.
 */
using System.Text;
using System.Web;
using System.Xml;
using System.Xml.Serialization;

namespace RalroRex
{
    public static class Utility
    {

        public static void ToXml<T>(T src, string rootName, string fileName) where T : class, new()
        {
            var ser = new XmlSerializer(typeof(T), new XmlRootAttribute(rootName));
            var writer = new XmlTextWriter(fileName, Encoding.UTF8);
            ser.Serialize(writer, src);
            writer.Flush();
            writer.Close();
        }

    }
}
