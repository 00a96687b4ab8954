using System;
using System.Collections.Generic;
using System.Collections;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.Serialization.Json;
using System.Text;
using System.Xml;
using System.Xml.Serialization;
using System.Runtime.Serialization;
using System.Runtime.Serialization.Formatters.Binary;
using System.Security;
using System.Collections.Concurrent;
using System.Text.RegularExpressions;

namespace TM1
{
    public static class StringExtensions
    {
        public static bool IsNullOrEmpty(this string value)
        {return string.IsNullOrEmpty(value);}
        /// <summary>
        /// Collapses any run of whitespace, including tabs and line breaks, into one space; null
        /// input throws.
        /// </summary>
        public static string ConvertWhitespacesToSingleSpaces(this string value)
		{return Regex.Replace(value, @"\s+", " ");}
        /// <summary>
        /// Gets all substrings contained in a string.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="start">The start of the substring.</param>
        /// <param name="end">The end of the substring.</param>
        /// <returns>A list of all the substrings.</returns>
        public static IEnumerable<string> GetSubStrings(this string input, string start, string end)
        {
            // Start and end are escaped so they match literally, and the lazy group stops at the
            // first end after each start; without Singleline, a match cannot cross a line break.
            string pattern = Regex.Escape(start) + "(.*?)" + Regex.Escape(end);
            var matches = Regex.Matches(input, pattern);
                foreach (Match match in matches)
                    yield return start + match.Groups[1].Value + end;

        }
        /// <summary>
        /// Gets all substrings contained in a string.
        /// </summary>
        /// <param name="input">The input.</param>
        /// <param name="start">The start of the substring.</param>
        /// <param name="end">The end of the substring.</param>
        /// <returns>A list of all the substrings.</returns>
        public static IEnumerable<string> EnclosedStrings(this string input, string begin, string end)
        {
            // Scans by position, so unlike GetSubStrings the results exclude the delimiters and
            // may span lines. Example: "a[x]b[y]" with "[" and "]" yields "x" then "y".
            int beginPos = input.IndexOf(begin,0);
                while (beginPos >= 0 )
                {
                    var start = beginPos + begin.Length;
                    var stop = input.IndexOf(end, start);
                    // A begin with no closing end ends the sequence instead of returning an
                    // open-ended tail.
                    if (stop < 0)
                        yield break;
                    yield return input.Substring(start, stop - start);
                    // Searching resumes after the end marker, so enclosed pieces never overlap.
                    beginPos = input.IndexOf(begin, stop + end.Length);
                }

        }

    }
    public static class Extensions
    {
        /// <summary>
        /// Tries to add the specified entry and ignores the  entry if it already exists     
        /// </summary>
        /// <param name="dict">dictionary</param>
        /// <param name="key">key to add</param>
        /// <param name="value">value to add</param>
        public static void TryAdd<K, V>(this Dictionary<K, V> dict, K key, V value)
        {
            // Keeps the first value for a duplicate key instead of throwing as Dictionary.Add
            // would.
            if (!dict.ContainsKey(key))
                dict.Add(key, value);
        }
    }

    public static class VersionInfo
    {
        public static string AssemblyVersion
        {
            get
            {
                try
                {
                    // Any failure reading the version yields an empty string rather than an
                    // exception.
                    return Assembly.GetExecutingAssembly().GetName().Version.ToString();
                }
                catch (Exception ex)
                {
                    return String.Empty;
                }
            }
        }
    }

    public class PathExtensions
    {
        public static string NormalizeFilepath(string filepath, bool leaveCase)
        {
            if (!String.IsNullOrWhiteSpace(filepath))
            {
                // Lower-casing by default lets paths that differ only in case compare equal in
                // GetRelativePath.
                string root = leaveCase ? Path.GetFullPath(filepath)  : Path.GetFullPath(filepath).ToLowerInvariant();
                // Removes a trailing separator so a root with or without one has the same length
                // when cut from the full path.
                root = root.TrimEnd(Path.DirectorySeparatorChar);
                return root;
            }
            else
            {
                return string.Empty;
            }
        }

        
        /// <summary>
        /// Paths must be rooted the same way; a fullPath outside rootPath throws.
        /// </summary>
        public static string GetRelativePath(string rootPath, string fullPath, bool leaveCase = false, string FtpTmpDirectory = "")
        {
            if (!rootPath.StartsWith("ftp",StringComparison.InvariantCultureIgnoreCase))
            {
                rootPath = NormalizeFilepath(rootPath, leaveCase);
                fullPath = NormalizeFilepath(fullPath, leaveCase);
            }
            else
            {
                // For ftp roots the given root is replaced by fullPath's own folder, so the result
                // is just the file name. Its case follows leaveCase, like fullPath's.
                string FolderPath = Path.GetDirectoryName(fullPath);
                rootPath = NormalizeFilepath(FolderPath, leaveCase);
                fullPath = NormalizeFilepath(fullPath, leaveCase);
            }

            // Ordinal-culture StartsWith on normalized strings; with leaveCase true, a case
            // difference makes this throw.
            if (!fullPath.StartsWith(rootPath) || (rootPath.Length > 0 && fullPath.Length > rootPath.Length && fullPath[rootPath.Length] != Path.DirectorySeparatorChar))
                throw new Exception("Could not find rootPath in fullPath when calculating relative path.");
            
            // Example: root C:\a and full C:\a\b\c.txt give b\c.txt.
            return fullPath.Substring(rootPath.Length).TrimStart(Path.DirectorySeparatorChar);
        }
    }

    public class Serialization
    {
        public static void NetSerializeObject(string fileName, object o)
        {

             // FileMode.Create overwrites an existing file; the stream is closed through the
             // writer.
             var fileStream = new FileStream(fileName, FileMode.Create);

            var writer = System.Xml.XmlDictionaryWriter.CreateTextWriter(fileStream);
            var ser = new NetDataContractSerializer();
            ser.WriteObject(writer, o);
            writer.Close();
        }
        public static void BinarySerializeObject(string fileName, object o)
        {
            Stream stream = File.Create(fileName);
            BinaryFormatter bFormatter = new BinaryFormatter();
            Console.WriteLine("Serializing vector");
             bFormatter.Serialize(stream, o);
            stream.Close();
        }

        /// <summary>
        /// Serialize the object to an XML string
        /// </summary>
        /// <param name="o">The object to serialize</param>
        /// <returns>The object's XML serialization</returns>
        public static string SerializeObject(object o)
        {
            try
            {       
                    // The single-type constructor reuses a cached serializer for the type.
                    XmlSerializer xser = new XmlSerializer(o.GetType());

                    using (StringWriter txt = new StringWriter())
                    {
                        xser.Serialize(txt, o);
                        return txt.ToString();
                    }
            }
            catch (Exception ex)
            {
                // Any serialization failure returns an empty string, so callers cannot tell it
                // from empty output.
                return "";
            }
        }

        public static object DeserializeString(Type t, string s)
        {
            XmlSerializer xser = new XmlSerializer(t);
            using (StringReader txt = new StringReader(s))
            {
                return xser.Deserialize(txt);
            }
        }

        /// <summary>
        /// Serialize an object and return the serialization as a string
        /// </summary>
        public static string SerializeToString(object aObject)
        {
            return Serialization.SerializeToString(aObject, null);
        }

        /// <summary>
        /// Serialize an object and return the serialization as a string
        /// </summary>
        public static string SerializeToString(object aObject, Type[] extraTypes)
        {
            try
            {
                XmlSerializer serializer;
                if (extraTypes == null)
                    serializer = new XmlSerializer(aObject.GetType());
                else
                    serializer = new XmlSerializer(aObject.GetType(), extraTypes);

                MemoryStream memoryStream = new MemoryStream();
                // The reader wraps the same stream, so rewinding below lets it read what the
                // writer produced.
                StreamReader reader = new StreamReader(memoryStream);
                System.Xml.XmlWriterSettings settings = new System.Xml.XmlWriterSettings();

                //
                // first encoding fix - this will eliminate extra
                // stuff that gets added at the start of the file
                // such as Byte Order Markers (BOM)
                settings.Encoding = new UTF8Encoding(false);
                // second encoding fix - this will keep the safe side
                // so if there is any of that funny business left,
                // this will alert you to the issue.
                settings.ConformanceLevel = ConformanceLevel.Document;

                XmlWriter writer = XmlWriter.Create(memoryStream, settings);
                serializer.Serialize(writer, aObject);
                writer.Flush();
                writer.Close();
                // Must follow Close, which flushes, so the read starts at the first byte of the
                // written XML.
                memoryStream.Position = 0;

                return reader.ReadToEnd();
            }
            catch (Exception ex)
            {
                // A failure reaches the caller, which would otherwise take its text for XML.
                throw;
            }

        }

        /// <summary>
        /// Deserialize an object from a string
        /// </summary>
        public static object DeserializeFromString(string aMessage, Type aType)
        {
            return Serialization.DeserializeFromString(aMessage, aType, null);
        }

        /// <summary>
        /// Deserialize an object from a string
        /// </summary>
        public static object DeserializeFromString(string aMessage, Type aType, Type[] extraTypes)
        {
            XmlSerializer serializer;
            if (extraTypes == null)
                serializer = new XmlSerializer(aType);
            else
                serializer = new XmlSerializer(aType, extraTypes);

            StringReader reader = new StringReader(aMessage);

            // Invalid XML or a type mismatch throws, as a failure in SerializeToString does.
            return serializer.Deserialize(reader);
        }
    }

    public static class Utility
    {
        public static void ToXml<T>(T src, string rootName,  string fileName) where T : class, new()
        {
            // rootName overrides the element name the type would otherwise be written under.
            XmlSerializer serializer = new XmlSerializer(typeof(T), new XmlRootAttribute(rootName));
            // Creates or overwrites the file; it stays open if Serialize throws.
            XmlTextWriter Tw = new XmlTextWriter(fileName, Encoding.UTF8);
            serializer.Serialize(Tw, src);
            Tw.Flush();
            Tw.Close();

        }
    }
    
    }
