/*
 * Keeps a diagram element's visual attributes as a key/value dictionary and turns them to and from
 * delimited text. FromString replaces the whole dictionary from text such as "color=red,
 * penwidth=2". AddStyle inserts or overwrites a single pair, while UpdateStyle only overwrites
 * keys that are already present. ToString writes the pairs back, joined by the delimiter and a
 * space.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalroRex.Diagrams
{
    public class ElementStyle
    {
        public Dictionary<string,string> Style = new Dictionary<string,string>();

        public ElementStyle()
        {
            DelimiterCharacter = ',';
            URLActive = true;
        }

        public char DelimiterCharacter { get; set; }
        public bool URLActive { get; set; }

        public string URLFormat { get; set; }
        // adds an extra style element e.g. colour = "green"
        public ElementStyle AddStyle(string AppendedStyle)
        {
            if (AppendedStyle != string.Empty && AppendedStyle.Contains("="))
            {
                var keyValue = AppendedStyle.Split('=');
                // The text is split on every '=', so "a=b=c" stores only "b" under "a".
                if (keyValue.Count() > 1)
                    this.Style[keyValue[0]] = keyValue[1];
            }
            return this;
        }
        /// <summary>
        /// Takes in a string with one or more style elements, seperated by ","
        /// </summary>
        /// <param name="StylesToUpdate"></param>
        /// <returns></returns>
        public ElementStyle UpdateStyle(string StylesToUpdate)
        {
            var styles = StylesToUpdate.Split(this.DelimiterCharacter);

            foreach (var style in styles)
            {
                if (style != string.Empty && style.Contains("="))
                {
                    var keyValue = style.Split('=');
                    if (keyValue.Count() > 1)
                    {
                        // Keys not already in Style are skipped, so UpdateStyle never adds
                        // entries; AddStyle is the way to add one.
                        if (this.Style.ContainsKey(keyValue[0]))
                        {
                            this.Style[keyValue[0]] = keyValue[1];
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

        public string GetKeyValue(string Key)
        {
            if (this.Style.ContainsKey(Key))
            {
                return this.Style[Key];
            }
            return string.Empty;
        }

        public ElementStyle FromString(string InputStyle)
        {
            if (!string.IsNullOrWhiteSpace(InputStyle))
            {
                // Keys and values are trimmed, and a bare key without '=' gets a quoted empty
                // string as its value. A key repeated in the input makes ToDictionary throw.
                this.Style = InputStyle.Split(this.DelimiterCharacter)
                            .Select(x => x.Split('=')).ToDictionary(x => x[0].Trim(), x => x.Length > 1 ? x[1].Trim() : "\"\"");
                return this;
            }
            else
            {
                // Blank or null input leaves Style unchanged and returns null rather than this, so
                // a chained call on the result fails.
                return null;
            }
            
            
        }
        public override string ToString()
        {
            // Example: {color: red, style: bold} gives "color = red, style = bold". The count
            // check is needed because Aggregate throws on an empty sequence, so an empty
            // dictionary yields "".
            return this.Style.Count > 0 ? this.Style.Select(x => x.Key + " = " + x.Value).
                    Aggregate((w, z) => w + this.DelimiterCharacter.ToString() + " " + z) : "";
        }
    }
}
