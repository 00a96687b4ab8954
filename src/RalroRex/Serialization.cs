/*
 * Converts objects to and from XML text with XmlSerializer through parallel helpers that differ in
 * how they build the text and how they fail: some catch every exception and return an empty
 * string, others let it reach the caller. Overloads given a non-null extra-types array draw their
 * serializer from a shared, locked cache, and the rest construct one per call.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;
using System.Xml;
using System.Xml.Serialization;

namespace RalroRex
{
    internal class Serialization
    {
        /// <summary>
        /// A null o also yields an empty string, because o.GetType() throws inside the try; so does
        /// any type XmlSerializer rejects.
        /// </summary>
        public static string SerializeObject(object o)
        {
            try
            {
                // The single-type constructor reuses a cached serializer for the object's runtime
                // type.
                XmlSerializer xsSubmit = new XmlSerializer(o.GetType());
                using (StringWriter sww = new StringWriter())
                {
                    xsSubmit.Serialize(sww, o);
                    return sww.ToString();
                }
            }
            catch (Exception e) { return ""; }
        }

        /// <summary>
        /// Unlike SerializeObject, exceptions escape; the written bytes are decoded as UTF-8 to
        /// form the result.
        /// </summary>
        public static string XmlSerializeObject(object obj)
        {
            MemoryStream memStream = new MemoryStream();
            XmlSerializer xs = new XmlSerializer(obj.GetType());            
            XmlTextWriter xmlWriter = new XmlTextWriter(memStream, Encoding.UTF8);
            xs.Serialize(xmlWriter, obj);
            memStream = (MemoryStream)xmlWriter.BaseStream;
            return (UTF8ByteArrayToString(memStream.ToArray()));
        }        

        /// <summary>
        /// The string is encoded to UTF-8 bytes and read back as a stream; malformed XML or an
        /// unexpected root element makes Deserialize throw InvalidOperationException.
        /// </summary>
        public static T DeserializeObject<T>(string objString)
        {
            object o = null;
            XmlSerializer xmlserializer = new XmlSerializer(typeof(T));

            using (MemoryStream memStream = new MemoryStream(StringToUTF8ByteArray(objString)))
            {               
                XmlTextReader xmlReader = new XmlTextReader(memStream);
                // With no resolver the reader does not fetch external DTDs or entities that the
                // document references.
                xmlReader.XmlResolver = null;
                o = xmlserializer.Deserialize(xmlReader);
            }
            
            return (T)o;
                        
        }            

        private static String UTF8ByteArrayToString(Byte[] characters)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetString(characters);
        }
        
        private static Byte[] StringToUTF8ByteArray(String xmlString)
        {
            UTF8Encoding encoding = new UTF8Encoding();
            return encoding.GetBytes(xmlString);
        }

        /// <summary>
        /// Shared by all callers and guarded by locking on itself; nothing removes entries, so it
        /// grows by one per distinct type combination.
        /// </summary>
        private static readonly Dictionary<string, XmlSerializer> serializerCache = new Dictionary<string, XmlSerializer>();

        /// <summary>
        /// The key joins assembly-qualified names with '|', so Foo with [Bar, Baz] and Foo with
        /// [Baz, Bar] are separate entries. Caching matters because the framework reuses generated
        /// serializers only for the (Type) and (Type, string) constructors.
        /// </summary>
        private static XmlSerializer GetSerializer(Type type, Type[] extraTypes)
        {
            StringBuilder key = new StringBuilder(type.AssemblyQualifiedName);
            foreach (Type extra in extraTypes)
                key.Append('|').Append(extra.AssemblyQualifiedName);
            string k = key.ToString();
            // Lookup and insert happen under one lock, so two threads asking for the same key
            // build the serializer only once.
            lock (serializerCache)
            {
                XmlSerializer serializer;
                if (!serializerCache.TryGetValue(k, out serializer))
                {
                    serializer = new XmlSerializer(type, extraTypes);
                    serializerCache[k] = serializer;
                }
                return serializer;
            }
        }

        public static object DeserializeString(Type t, string s)
        {
            XmlSerializer xsSubmit = new XmlSerializer(t);
            using (StringReader sr = new StringReader(s))
            {
                return xsSubmit.Deserialize(sr);
            }
        }

        /// <summary>
        /// On any exception this returns an empty string, so a failure shows up as a string result
        /// rather than a thrown error.
        /// </summary>
        public static object XmlDeserializeString(Type t, string s)
        {
            try
            {
                XmlSerializer xmlserializer = new XmlSerializer(t);
                XmlWriterSettings settings = new XmlWriterSettings();
                settings.Indent = true;
                // The StringReader makes XmlReader read the string as XML content, not as a URI.
                using (XmlReader xmlreader = XmlReader.Create(new StringReader(s)))
                {
                    return xmlserializer.Deserialize(xmlreader);
                }
            }
            catch (Exception e) {
                return "";
            }
        }

        public static string SerializeToString(object aObject)
        {
            return SerializeToString(aObject, null);
        }

        public static string SerializeToString(object aObject, Type[] extraTypes)
        {
            try
            {
                XmlSerializer serializer;
                if (extraTypes == null)
                    serializer = new XmlSerializer(aObject.GetType());
                else
                    serializer = GetSerializer(aObject.GetType(), extraTypes);

                MemoryStream ms = new MemoryStream();
                StreamReader sr = new StreamReader(ms);

                XmlWriterSettings settings = new XmlWriterSettings();
                // No byte order mark is written, so the text read back starts with the XML
                // declaration.
                settings.Encoding = new UTF8Encoding(false);
                settings.ConformanceLevel = ConformanceLevel.Document;

                // CloseOutput defaults to false, so closing the writer below flushes it but leaves
                // ms open for reading.
                XmlWriter writer = XmlWriter.Create(ms, settings);
                serializer.Serialize(writer, aObject);
                writer.Flush();
                writer.Close();

                // Rewinding is required; the writer left the position at the end, where ReadToEnd
                // would return an empty string.
                ms.Position = 0;
                return sr.ReadToEnd();
            }
            catch (Exception exc)
            {
                // A failure reaches the caller, which would otherwise take its text for XML.
                throw;
            }
        }

        public static object DeserializeFromString(string aMessage, Type aType)
        {
            return DeserializeFromString(aMessage, aType, null);
        }


        /// <summary>
        /// A null extraTypes builds a new serializer; otherwise the cached one is used. Failures
        /// propagate.
        /// </summary>
        public static object DeserializeFromString(string aMessage, Type aType, Type[] extraTypes)
        {
            XmlSerializer serializer;
            if (extraTypes == null)
                serializer = new XmlSerializer(aType);
            else
                serializer = GetSerializer(aType, extraTypes);

            StringReader tr = new StringReader(aMessage);
            return serializer.Deserialize(tr);
        }
    }
}
