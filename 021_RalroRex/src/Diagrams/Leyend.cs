/*
 * Collects legend entries of name and colour and renders them as a standalone left-to-right DOT
 * digraph. A chain of plaintext nodes, starting at a "KEYS: " label, is linked by edges drawn in
 * each entry's colour.
 */
using System.Collections.Generic;
using System.Text;

namespace RalroRex.Diagrams
{public class Leyend
    {
        private Dictionary<string, string> LeyendKeys = new Dictionary<string,string>();

        public Leyend() {}
        
        public string Key { get; set; }
        public string Colour { get; set; }

        /// <summary>
        /// The first colour given for a name is kept, and later duplicates are ignored.
        /// </summary>
        public void AddKey(string KeyName, string Colour) {
            if(!LeyendKeys.ContainsKey(KeyName))
                LeyendKeys.Add(KeyName, Colour);
        }

        public string ToDot()
        {
            StringBuilder b = new StringBuilder();
            b.AppendLine("digraph  {");
            b.AppendLine("rankdir = LR; ranksep = 0.5");
            b.AppendLine("subgraph cluster_Leyend {");


            b.AppendLine("color = white");
            b.AppendLine(string.Format("node[shape = \"plaintext\", color = \"black\", fontsize = 8, fontname = \"verdana\"] \"FirstKey\" [label = \"{0}\"]", "KEYS: "));
            foreach (KeyValuePair<string, string> kvp in LeyendKeys)
            {
                b.AppendLine(string.Format("node[shape = \"plaintext\", color = \"black\", fontsize = 8, fontname = \"verdana\"] \"{0}\" [label = \"{0}\"]", kvp.Key));
            }

            // Each edge runs from the previous key. Entries X red and Y blue give FirstKey -> X in
            // red, then X -> Y in blue.
            string prevkey="FirstKey";
            foreach (KeyValuePair<string, string> kvp in LeyendKeys)
            {
                b.AppendLine(string.Format("\"{0}\" -> \"{1}\" [color = {2}, tooltip = \"{3}\"];", prevkey, kvp.Key,kvp.Value,kvp.Key));
                prevkey = kvp.Key;
            }
            b.AppendLine("}");
            b.AppendLine("}");


            return b.ToString();
        }

        
    }
}
