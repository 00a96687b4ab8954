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
                var _s = AppendedStyle.Split('=');
                if (_s.Count() > 1)
                    this.Style[_s[0]] = _s[1];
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
            var _s = StylesToUpdate.Split(this.DelimiterCharacter);

            foreach (var style in _s)
            {
                if (style != string.Empty && style.Contains("="))
                {
                    var _s1 = style.Split('=');
                    if (_s1.Count() > 1)
                    {
                        if (this.Style.ContainsKey(_s1[0]))
                        {
                            this.Style[_s1[0]] = _s1[1];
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
                this.Style = InputStyle.Split(this.DelimiterCharacter)
                            .Select(x => x.Split('=')).ToDictionary(x => x[0].Trim(), x => x.Length > 1 ? x[1].Trim() : "\"\"");
                return this;
            }
            else
            {
                return null;
            }
            
            
        }
        public override string ToString()
        {
            return this.Style.Count > 0 ? this.Style.Select(x => x.Key + " = " + x.Value).
                    Aggregate((w, z) => w + this.DelimiterCharacter.ToString() + " " + z) : "";
        }
    }
}
