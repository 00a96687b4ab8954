/*
 * Holds Graphviz-style attributes as a key/value dictionary that can be built from a delimited
 * string, merged into, queried and written back out as an attribute list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Xml.Serialization;

namespace RalroRex.Diagrams
{
    public class ElementStyle
    {
        public  Dictionary<string, string> Style=new Dictionary<string, string>();
        /// <summary>
        /// Defaults to comma-separated pairs with URLs enabled.
        /// </summary>
        public ElementStyle()
        {
            DelimiterCharacter = ',';
            URLActive = true;
        }

        public char DelimiterCharacter {get;set; }
        public bool URLActive { get; set; }
        public string URLFormat { get; set; }

        /// <summary>
        /// Adds or overwrites a single pair and does not split on the delimiter. With "a=b=c" only
        /// a maps to b, and text lacking '=' is ignored.
        /// </summary>
        public ElementStyle AddStyle(string AppendedStyle)
        {
            if (AppendedStyle != string.Empty && AppendedStyle.Contains("="))
            {
                string[] vals = AppendedStyle.Split('=');
                if (vals.Count() > 1) Style[vals[0]] = vals[1];
            }
            return this;
        }

        /// <summary>
        /// Changes only keys already present. With color=red stored, "color=blue,shape=box" sets
        /// color to blue and drops shape. Parts are not trimmed, so " shape" would not match
        /// "shape".
        /// </summary>
        public ElementStyle UpdateStyle(string StylesToUpdate)
        {
            string[] styles = StylesToUpdate.Split(DelimiterCharacter);
            foreach (string rawattr in styles)
            {
                if (rawattr != string.Empty && rawattr.Contains("="))
                {
                    string[] vals = rawattr.Split('=');
                    if (vals.Count() > 1)
                    {
                        if (Style.ContainsKey(vals[0])){
                            Style[vals[0]] = vals[1];
                        }
                    }
                }
            }
            return this;
        }

        public string GetDotColour()
        {
            return GetKeyValue("color");
        }

        /// <summary>
        /// A missing key yields an empty string rather than an exception.
        /// </summary>
        public string GetKeyValue(string Key)
        {
            if (Style.ContainsKey(Key))
            {
                return Style[Key];
            }
            else return String.Empty;
        }

        /// <summary>
        /// Replaces the whole dictionary and trims keys and values. A part without '=' gets a
        /// quoted empty value, and a repeated key makes ToDictionary throw. Blank input returns
        /// null and leaves Style untouched.
        /// </summary>
        public ElementStyle FromString(string InputStyle)
        {
            if(!string.IsNullOrWhiteSpace(InputStyle))
            { 
                Style = InputStyle.Split(DelimiterCharacter).Select(x => x.Split('=')).ToDictionary(x => x[0].Trim(), x => x.Length > 1 ? x[1].Trim() : "\"\"");
                return this;
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Yields for example "color = red, shape = box", or an empty string when nothing is set.
        /// </summary>
        public override string ToString()
        {
            if (Style.Count > 0)
            {
                return Style.Select(x => x.Key + " = " + x.Value).Aggregate((w, z) => w + DelimiterCharacter.ToString() + " " + z);
            }
            else { 
                return "";
            }
        }
    }
}
