using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using RalroRex;
using System;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Serialization;
using System.Resources;
using System.Net.Mime;

namespace RalroRex
{
    /// <summary>
    /// Utilities for handling Json and Qson objects and input.
    /// </summary>
    public static partial class Json
    {

        /// <summary>
        /// Sanitise a passed Json string to escape special quote characters.
        /// </summary>
        /// <param name="value">Json string to sanitise.</param>
        /// <returns>Contents of the value parameter with id elements quoted an escaped characters.</returns>
        public static string SanitiseJson(string value)
        {
            try
            {
                string pattern = @"(?!{)(.+?)(?:\""\s*,|\s,|\S\"".*}?)((?!\.\[$)[/\w\"".]).";
                Regex regex = new Regex(pattern, RegexOptions.Multiline);
                MatchCollection matches = regex.Matches(value);

                return regex.Replace(value, delegate (Match m)
                {
                    // Percent-encoded sequences in the matched text are decoded before splitting,
                    // so an encoded colon or quote takes part in the split and the escaping.
                    string ms = System.Uri.UnescapeDataString(m.Groups[0].ToString());

                    // A match with no colon, such as an array element, has no value to quote
                    // and is kept as it is.
                    if (!ms.Contains(":"))
                        return m.Value;

                    // Splits on the first colon only, so colons inside the value stay in the
                    // value.
                    string elementName = ms.Split(new char[] { ':' }, 2)[0];
                    // Surrounding whitespace, quotes and commas are trimmed before escaping, so
                    // existing delimiters are not escaped into the value.
                    string elementValue = EscapeStringValue(ms.Split(new char[] { ':' }, 2)[1].Trim(new char[] { ' ', '\t', '\n', '\v', '\f', '\r', '"', ',' }));
                    // Every match is rewritten as a quoted value followed by ", " whatever
                    // separator it ended with.
                    return elementName + " : \"" + elementValue + "\", ";
                });
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sanitise a passed Json string to escape special quote characters.
        /// </summary>
        /// <param name="value">Json string to sanitise.</param>
        /// <returns>Contents of the value parameter with id elements quoted an escaped characters.</returns>
        public static string SanitiseQson(string value, string delimiter)
        {
            try
            {
                // Escaping runs before the delimiter swap, so the double quotes that replace the
                // delimiter stay unescaped; a null or empty delimiter makes Replace throw.
                return Json.EscapeStringValue(value).Replace(delimiter, "\"");
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Sanitises a does a some escaping of special characters.
        /// </summary>
        /// <param name="value">String value to sanitise.</param>
        /// <returns>Sanitised string value.</returns>
        public static string EscapeStringValue(string value)
        {
            StringBuilder builder = new StringBuilder(value.Length);
            foreach (char c in value)
            {
                switch (c)
                {
                    // Each '/', '\' and '"' gains a preceding backslash, so "a/b" becomes "a\/b";
                    // escaping twice doubles the backslashes again.
                    case '/':
                        builder.AppendFormat("{0}{1}", '\\', '/');
                        break;
                    case '\\':
                        builder.AppendFormat("{0}{0}", '\\');
                        break;
                    case '\"':
                        builder.AppendFormat("{0}{1}", '\\', '\"');
                        break;
                    default:
                        builder.Append(c);
                        break;
                }
            }
            return builder.ToString();
        }

    }
}
