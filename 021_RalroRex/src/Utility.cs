/*
 * Writes an object to an XML file in UTF-8, naming the root element rootName instead of the type's
 * default; the file is created or overwritten.
 */
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace RalroRex
{
    public static class Utility
    {
        public static void ToXml<T>(T src, string rootName, string fileName) where T : class, new()
        {
            XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(rootName));
            XmlTextWriter writer = new XmlTextWriter(fileName, Encoding.UTF8);
            serializer.Serialize(writer, src);
            writer.Flush();
            writer.Close();
        }
    }
}
