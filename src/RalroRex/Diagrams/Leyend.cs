/*
 * Collects named colour keys and renders them as a standalone left-to-right Graphviz legend. Each
 * key becomes a plain-text node. The keys are chained by edges, each drawn in its key's colour,
 * starting from a "KEYS: " label node.
 */
using System.Collections.Generic;
using System.Text;

namespace RalroRex.Diagrams
{
    public class Leyend
    {
        private Dictionary<string, string> LeyendKeys = new Dictionary<string, string>();
        public Leyend()
        {
        }

        public string Key { get; set; }

        public string Colour { get; set; }

        public void AddKey(string KeyName, string Colour)
        {
            // A repeated key name is ignored, so the first colour given for it is kept.
            if (!this.LeyendKeys.ContainsKey(KeyName))
                this.LeyendKeys.Add(KeyName, Colour);
        }

        public string ToDot()
        {
            StringBuilder _sb = new StringBuilder();
            string _linkkey;

            _sb.AppendLine("digraph  {");
            _sb.AppendLine("rankdir = LR; ranksep = 0.5");
            _sb.AppendLine("subgraph cluster_Leyend {");
            _sb.AppendLine("color = white");
            _sb.AppendLine(string.Format(@"node[shape = ""plaintext"", color = ""black"", fontsize = 8, fontname = ""verdana""] ""FirstKey"" [label = ""{0}""]", "KEYS: "));
            foreach(KeyValuePair<string,string> _kvp in this.LeyendKeys)
            {
                _sb.AppendLine(string.Format(@"node[shape = ""plaintext"", color = ""black"", fontsize = 8, fontname = ""verdana""] ""{0}"" [label = ""{0}""]", _kvp.Key));
            }
            // Each edge runs from the previous key to the next, in the dictionary's enumeration
            // order. Example: keys A (red) then B (blue) give FirstKey -> A in red, then A -> B in
            // blue.
            _linkkey = "FirstKey";
            foreach (KeyValuePair<string, string> _kvp in this.LeyendKeys)
            {
                _sb.AppendLine(string.Format(@"""{0}"" -> ""{1}"" [color = {2}, tooltip = ""{3}""];", _linkkey, _kvp.Key, _kvp.Value, _kvp.Key));
                _linkkey = _kvp.Key;
            }

            _sb.AppendLine("}");
            _sb.AppendLine("}");

            return _sb.ToString();
        }

    }
}
