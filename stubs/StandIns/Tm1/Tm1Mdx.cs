// Part of the TM1 REST stand-in (see Tm1Server): answers ExecuteMDX with a cellset computed from
// the model. It reads SELECT <set> ON <axis>, ... FROM [cube] [WHERE (<members>)]; sets are
// member and hierarchy references ([dim].[hier].[element], .Members, .Elements, .Nonempty), {..}
// lists, (..) tuples, * crossjoins and the set functions the callers send (Filter, NonEmpty,
// TM1ToggleDrillState, RemoveDups, Union, TM1FilterByLevel, TM1FilterByPattern, DrillDownMember,
// TM1DrillDownMember, TM1SubsetToSet). Filter conditions, NONEMPTY's second
// set and drill states are not evaluated: those functions keep their first set. Cells come from the
// cube's "Cells" ({"Tuple":[element per cube dimension], "Value":...}); a consolidated element
// sums its Components. NON EMPTY drops tuples whose cells are all empty.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace StandIns
{
    internal class Tm1Mdx
    {
        private class Token
        {
            public char Kind; // '[' name in brackets, '\'' string, 'n' number, 'a' identifier, else punctuation
            public string Text;

            public bool Is(string identifier) => Kind == 'a' && Text.Equals(identifier, StringComparison.OrdinalIgnoreCase);

            public bool IsPunct(char c) => Kind == c;
        }

        private class Member
        {
            public JObject Dimension;
            public JObject Hierarchy;
            public JObject Element;

            public string Dim => (string)Dimension["Name"];
            public string Hier => (string)Hierarchy["Name"];
            public string Name => (string)Element["Name"];
            public string UniqueName => "[" + Dim + "].[" + Hier + "].[" + Name + "]";
        }

        private class Ref
        {
            public JObject Dimension;
            public JObject Hierarchy;
            public JObject Element;
            public string Method;
        }

        private readonly JObject _model;
        private JObject _cube;
        private List<string> _cubeDims;

        public Tm1Mdx(JObject model)
        {
            _model = model;
        }

        private static Exception Error(string message) => new Tm1Error(400, message);

        private static List<Token> Tokenize(string mdx)
        {
            var tokens = new List<Token>();
            var i = 0;
            while (i < mdx.Length)
            {
                var c = mdx[i];
                if (char.IsWhiteSpace(c)) { i++; continue; }
                if (c == '[')
                {
                    var sb = new StringBuilder();
                    i++;
                    while (i < mdx.Length)
                    {
                        if (mdx[i] == ']' && i + 1 < mdx.Length && mdx[i + 1] == ']') { sb.Append(']'); i += 2; continue; }
                        if (mdx[i] == ']') break;
                        sb.Append(mdx[i++]);
                    }
                    i++;
                    tokens.Add(new Token { Kind = '[', Text = sb.ToString() });
                }
                else if (c == '\'' || c == '"')
                {
                    var end = mdx.IndexOf(c, i + 1);
                    if (end < 0) throw Error("Unterminated string in MDX");
                    tokens.Add(new Token { Kind = '\'', Text = mdx.Substring(i + 1, end - i - 1) });
                    i = end + 1;
                }
                else if (char.IsDigit(c))
                {
                    var start = i;
                    while (i < mdx.Length && (char.IsDigit(mdx[i]) || mdx[i] == '.')) i++;
                    tokens.Add(new Token { Kind = 'n', Text = mdx.Substring(start, i - start) });
                }
                else if (char.IsLetter(c) || c == '_' || c == '}' && i + 1 < mdx.Length && char.IsLetter(mdx[i + 1]))
                {
                    var start = i++;
                    while (i < mdx.Length && (char.IsLetterOrDigit(mdx[i]) || mdx[i] == '_')) i++;
                    tokens.Add(new Token { Kind = 'a', Text = mdx.Substring(start, i - start) });
                }
                else
                {
                    tokens.Add(new Token { Kind = c, Text = c.ToString() });
                    i++;
                }
            }
            return tokens;
        }

        public JObject Execute(string mdx)
        {
            if (string.IsNullOrWhiteSpace(mdx)) throw Error("No MDX given");
            var tokens = Tokenize(mdx);
            var pos = 0;
            if (!tokens[pos++].Is("SELECT")) throw Error("MDX must start with SELECT");

            // Axes: "<set> [DIMENSION PROPERTIES ...] ON <axis>", separated by commas, up to FROM.
            var axes = new SortedDictionary<int, Tuple<bool, List<Token>>>();
            while (pos < tokens.Count && !tokens[pos].Is("FROM"))
            {
                var axis = new List<Token>();
                var depth = 0;
                while (pos < tokens.Count && !(depth == 0 && tokens[pos].Is("ON")))
                {
                    if (tokens[pos].Kind == '(' || tokens[pos].Kind == '{') depth++;
                    if (tokens[pos].Kind == ')' || tokens[pos].Kind == '}') depth--;
                    axis.Add(tokens[pos++]);
                }
                if (pos >= tokens.Count) throw Error("Axis without ON");
                pos++;
                var id = tokens[pos++];
                int ordinal;
                // Only COLUMNS, ROWS and a bare number name an axis here. The MDX names PAGES,
                // SECTIONS and CHAPTERS and the AXIS(n) form end in the "Unknown axis" error.
                if (id.Is("COLUMNS")) ordinal = 0;
                else if (id.Is("ROWS")) ordinal = 1;
                else if (id.Kind == 'n') ordinal = int.Parse(id.Text, CultureInfo.InvariantCulture);
                else throw Error("Unknown axis " + id.Text);
                if (pos < tokens.Count && tokens[pos].IsPunct(',')) pos++;

                var nonEmpty = axis.Count > 1 && axis[0].Is("NON") && axis[1].Is("EMPTY");
                if (nonEmpty) axis.RemoveRange(0, 2);
                var cut = axis.FindIndex(t => t.Is("DIMENSION") || t.Is("PROPERTIES"));
                if (cut >= 0) axis.RemoveRange(cut, axis.Count - cut);
                axes[ordinal] = Tuple.Create(nonEmpty, axis);
            }
            if (pos + 1 >= tokens.Count || tokens[pos + 1].Kind != '[') throw Error("MDX needs FROM [cube]");
            var cubeName = tokens[pos + 1].Text;
            pos += 2;
            _cube = Find(_model["Cubes"], cubeName);
            if (_cube == null) throw Error("Cube \"" + cubeName + "\" not found");
            _cubeDims = ((_cube["Dimensions"] as JArray) ?? new JArray()).Select(x => (string)x["Name"] ?? (string)x).ToList();

            var slicer = new List<Member>();
            if (pos < tokens.Count && tokens[pos].Is("WHERE"))
            {
                pos++;
                var where = new List<Token>();
                while (pos < tokens.Count && !tokens[pos].Is("CELLPROPERTYIDS") && !tokens[pos].Is("DIMENSION") && !tokens[pos].IsPunct(';'))
                    where.Add(tokens[pos++]);
                var set = new Parser(this, where).ParseAll();
                if (set.Count != 1) throw Error("The WHERE clause must give one tuple");
                slicer = set[0];
            }

            var axisSets = axes.Select(a => new Parser(this, a.Value.Item2).ParseAll()).ToList();
            var nonEmpties = axes.Select(a => a.Value.Item1).ToList();

            // Values for every combination of the axes' tuples; NON EMPTY drops all-empty tuples.
            var columns = axisSets.Count > 0 ? axisSets[0] : new List<List<Member>> { new List<Member>() };
            var rows = axisSets.Count > 1 ? axisSets[1] : new List<List<Member>> { new List<Member>() };
            // Only the first two axes in ordinal order take part in the cells. A third axis is
            // parsed, but it adds nothing to Axes or Cells, whereas TM1 returns a cell for every
            // combination of the tuples of all axes.
            var values = rows.Select(r => columns.Select(c => Value(slicer.Concat(r).Concat(c))).ToList()).ToList();
            if (nonEmpties.Count > 1 && nonEmpties[1])
            {
                var keep = Enumerable.Range(0, rows.Count).Where(r => values[r].Any(v => !Empty(v))).ToList();
                rows = keep.Select(r => rows[r]).ToList();
                values = keep.Select(r => values[r]).ToList();
            }
            if (nonEmpties.Count > 0 && nonEmpties[0])
            {
                var keep = Enumerable.Range(0, columns.Count).Where(c => values.Any(r => !Empty(r[c]))).ToList();
                columns = keep.Select(c => columns[c]).ToList();
                values = values.Select(r => keep.Select(c => r[c]).ToList()).ToList();
            }

            var axesJson = new JArray();
            if (axisSets.Count > 0) axesJson.Add(Axis(0, columns));
            if (axisSets.Count > 1) axesJson.Add(Axis(1, rows));
            if (slicer.Count > 0) axesJson.Add(Axis(axesJson.Count, new List<List<Member>> { slicer }));

            var cells = new JArray();
            foreach (var row in values)
            {
                foreach (var value in row)
                {
                    // Updateable, RuleDerived and Consolidated are fixed values here. A cell
                    // summed from a consolidated element's children still reports Consolidated
                    // false, unlike TM1, which marks such a cell as consolidated.
                    cells.Add(new JObject
                    {
                        ["Ordinal"] = cells.Count,
                        ["Status"] = value == null ? "Null" : "Data",
                        ["Value"] = value ?? JValue.CreateNull(),
                        ["FormattedValue"] = value == null ? "" : Convert.ToString(((JValue)value).Value, CultureInfo.InvariantCulture),
                        ["Updateable"] = 0,
                        ["RuleDerived"] = false,
                        ["Consolidated"] = false
                    });
                }
            }
            return new JObject { ["ID"] = Guid.NewGuid().ToString("N"), ["Axes"] = axesJson, ["Cells"] = cells };
        }

        private static bool Empty(JToken value)
        {
            return value == null || value.Type == JTokenType.Null || (value.Type == JTokenType.String && (string)value == "")
                   || ((value.Type == JTokenType.Integer || value.Type == JTokenType.Float) && (double)value == 0);
        }

        private static JObject Axis(int ordinal, List<List<Member>> tuples)
        {
            var first = tuples.FirstOrDefault() ?? new List<Member>();
            return new JObject
            {
                ["Ordinal"] = ordinal,
                ["Cardinality"] = tuples.Count,
                ["Hierarchies"] = new JArray(first.Select(m => new JObject { ["Name"] = m.Hier, ["UniqueName"] = "[" + m.Dim + "].[" + m.Hier + "]" })),
                ["Tuples"] = new JArray(tuples.Select((t, i) => new JObject
                {
                    ["Ordinal"] = i,
                    ["Members"] = new JArray(t.Select(m => new JObject { ["Name"] = m.Name, ["UniqueName"] = m.UniqueName }))
                }))
            };
        }

        /// <summary>The cube's value at the members given (later ones win); other dimensions take their first element.</summary>
        private JToken Value(IEnumerable<Member> members)
        {
            var coordinates = new List<Member>();
            foreach (var dim in _cubeDims)
            {
                var given = members.LastOrDefault(m => string.Equals(m.Dim, dim, StringComparison.OrdinalIgnoreCase));
                if (given == null)
                {
                    var dimension = Dimension(dim);
                    var hierarchy = DefaultHierarchy(dimension);
                    var element = Elements(hierarchy).FirstOrDefault();
                    if (element == null) return null;
                    given = new Member { Dimension = dimension, Hierarchy = hierarchy, Element = element };
                }
                coordinates.Add(given);
            }
            return CellValue(coordinates);
        }

        private JToken CellValue(List<Member> coordinates)
        {
            for (var i = 0; i < coordinates.Count; i++)
            {
                var children = Children(coordinates[i]);
                if (children.Count == 0) continue;
                double sum = 0;
                var any = false;
                foreach (var child in children)
                {
                    var copy = coordinates.ToList();
                    copy[i] = child;
                    var v = CellValue(copy);
                    if (v != null && (v.Type == JTokenType.Integer || v.Type == JTokenType.Float))
                    {
                        // Each child counts with weight 1, whereas TM1 multiplies each component
                        // by the weight of its edge. A component with weight -1, for example, is
                        // added here instead of subtracted.
                        sum += (double)v;
                        any = true;
                    }
                }
                return any ? new JValue(sum) : null;
            }
            var cell = ((_cube["Cells"] as JArray) ?? new JArray()).OfType<JObject>().FirstOrDefault(c =>
            {
                var tuple = (c["Tuple"] as JArray)?.Select(x => (string)x).ToList();
                return tuple != null && tuple.Count == coordinates.Count
                       && tuple.Zip(coordinates, (a, m) => string.Equals(a, m.Name, StringComparison.OrdinalIgnoreCase)).All(x => x);
            });
            var value = cell?["Value"];
            return value == null || value.Type == JTokenType.Null ? null : value;
        }

        private static JObject Find(JToken collection, string name)
        {
            return (collection as JArray)?.OfType<JObject>().FirstOrDefault(x => string.Equals((string)x["Name"], name, StringComparison.OrdinalIgnoreCase));
        }

        private JObject Dimension(string name)
        {
            var d = Find(_model["Dimensions"], name);
            if (d == null) throw Error("Dimension \"" + name + "\" not found");
            return d;
        }

        private static JObject DefaultHierarchy(JObject dimension)
        {
            return Find(dimension["Hierarchies"], (string)dimension["Name"]) ?? (dimension["Hierarchies"] as JArray)?.OfType<JObject>().FirstOrDefault()
                   ?? throw Error("Dimension \"" + dimension["Name"] + "\" has no hierarchy");
        }

        private static IEnumerable<JObject> Elements(JObject hierarchy)
        {
            return ((hierarchy["Elements"] as JArray) ?? new JArray()).OfType<JObject>();
        }

        private static Member Make(JObject dimension, JObject hierarchy, JObject element)
        {
            return new Member { Dimension = dimension, Hierarchy = hierarchy, Element = element };
        }

        private static List<Member> Children(Member m)
        {
            return ((m.Element["Components"] as JArray) ?? new JArray())
                .Select(c => Find(m.Hierarchy["Elements"], (string)c["Name"] ?? (string)c))
                .Where(e => e != null)
                .Select(e => Make(m.Dimension, m.Hierarchy, e))
                .ToList();
        }

        private static int Level(Member m)
        {
            var children = Children(m);
            return children.Count == 0 ? 0 : 1 + children.Max(Level);
        }

        private static IEnumerable<Member> WithDescendants(Member m)
        {
            yield return m;
            foreach (var child in Children(m))
                foreach (var d in WithDescendants(child))
                    yield return d;
        }

        private static string Key(List<Member> tuple) => string.Join("\u0001", tuple.Select(m => m.UniqueName.ToUpperInvariant()));

        private static List<List<Member>> Distinct(IEnumerable<List<Member>> tuples)
        {
            var seen = new HashSet<string>();
            return tuples.Where(t => seen.Add(Key(t))).ToList();
        }

        private static List<List<Member>> Crossjoin(List<List<Member>> a, List<List<Member>> b)
        {
            return a.SelectMany(x => b.Select(y => x.Concat(y).ToList())).ToList();
        }

        /// <summary>Resolves [cube].[dim].[hier].[element] chains (cube, hierarchy and element optional).</summary>
        private Ref Resolve(List<string> names)
        {
            Func<string, bool> isDim = n => Find(_model["Dimensions"], n) != null;
            if (names.Count > 1 && string.Equals(names[0], (string)_cube["Name"], StringComparison.OrdinalIgnoreCase) && (isDim(names[1]) || !isDim(names[0])))
                names = names.Skip(1).ToList();

            if (isDim(names[0]))
            {
                var dimension = Dimension(names[0]);
                var rest = names.Skip(1).ToList();
                var hierarchy = rest.Count > 0 ? Find(dimension["Hierarchies"], rest[0]) : null;
                if (hierarchy != null && (rest.Count > 1 || Find(hierarchy["Elements"], rest[0]) == null))
                    rest.RemoveAt(0);
                else
                    hierarchy = DefaultHierarchy(dimension);
                JObject element = null;
                if (rest.Count > 0)
                {
                    element = Find(hierarchy["Elements"], rest.Last());
                    if (element == null) throw Error("Member \"" + rest.Last() + "\" not found in " + names[0]);
                }
                return new Ref { Dimension = dimension, Hierarchy = hierarchy, Element = element };
            }

            foreach (var dim in _cubeDims)
            {
                var dimension = Dimension(dim);
                foreach (var hierarchy in ((dimension["Hierarchies"] as JArray) ?? new JArray()).OfType<JObject>())
                {
                    var element = Find(hierarchy["Elements"], names.Last());
                    if (element != null) return new Ref { Dimension = dimension, Hierarchy = hierarchy, Element = element };
                }
            }
            throw Error("\"" + string.Join("].[", names) + "\" not found in cube " + _cube["Name"]);
        }

        private List<List<Member>> Members(Ref r)
        {
            if (r.Element != null && r.Method == null)
                return new List<List<Member>> { new List<Member> { Make(r.Dimension, r.Hierarchy, r.Element) } };
            if (r.Method != null && !new[] { "MEMBERS", "ELEMENTS", "NONEMPTY" }.Contains(r.Method.ToUpperInvariant()))
                throw Error("." + r.Method + " is not supported by the stand-in");
            return Elements(r.Hierarchy).Select(e => new List<Member> { Make(r.Dimension, r.Hierarchy, e) }).ToList();
        }

        private class Parser
        {
            private readonly Tm1Mdx _mdx;
            private readonly List<Token> _tokens;
            private int _pos;

            public Parser(Tm1Mdx mdx, List<Token> tokens)
            {
                _mdx = mdx;
                _tokens = tokens;
            }

            private Token Peek(int ahead = 0) => _pos + ahead < _tokens.Count ? _tokens[_pos + ahead] : new Token { Kind = '\0', Text = "" };

            private void Expect(char c)
            {
                if (!Peek().IsPunct(c)) throw Error("Expected '" + c + "' in MDX near \"" + Peek().Text + "\"");
                _pos++;
            }

            public List<List<Member>> ParseAll()
            {
                var set = ParseSet();
                if (_pos < _tokens.Count) throw Error("Unexpected \"" + Peek().Text + "\" in MDX");
                return set;
            }

            private List<List<Member>> ParseSet()
            {
                var set = ParseTerm();
                while (Peek().IsPunct('*'))
                {
                    _pos++;
                    set = Crossjoin(set, ParseTerm());
                }
                return set;
            }

            private List<List<Member>> ParseTerm()
            {
                var t = Peek();
                if (t.IsPunct('{') || t.IsPunct('('))
                {
                    var close = t.IsPunct('{') ? '}' : ')';
                    _pos++;
                    var parts = new List<List<List<Member>>>();
                    while (!Peek().IsPunct(close))
                    {
                        parts.Add(ParseSet());
                        if (Peek().IsPunct(',')) _pos++;
                        else if (!Peek().IsPunct(close)) throw Error("Expected '" + close + "' in MDX");
                    }
                    _pos++;
                    // {a, b} lists the tuples of both; (a, b) is one tuple of both members.
                    if (close == '}') return parts.SelectMany(x => x).ToList();
                    return parts.Aggregate(new List<List<Member>> { new List<Member>() }, Crossjoin);
                }
                if (t.Kind == 'a' && Peek(1).IsPunct('('))
                    return Function();
                // A plain identifier names a dimension or member as a [bracketed] name does.
                if (t.Kind == '[' || t.Kind == 'a')
                    return _mdx.Members(ParseRef());
                throw Error("\"" + t.Text + "\" is not supported in MDX sets by the stand-in");
            }

            private Ref ParseRef()
            {
                var names = new List<string> { _tokens[_pos++].Text };
                string method = null;
                while (Peek().IsPunct('.'))
                {
                    _pos++;
                    var next = _tokens[_pos++];
                    if (next.Kind == '[') { names.Add(next.Text); continue; }
                    method = next.Text;
                    if (Peek().IsPunct('(')) Arguments();
                    break;
                }
                var r = _mdx.Resolve(names);
                r.Method = method;
                return r;
            }

            private List<List<Token>> Arguments()
            {
                Expect('(');
                var args = new List<List<Token>>();
                var current = new List<Token>();
                var depth = 0;
                while (_pos < _tokens.Count)
                {
                    var t = _tokens[_pos++];
                    if (depth == 0 && t.IsPunct(')'))
                    {
                        if (current.Count > 0 || args.Count > 0) args.Add(current);
                        return args;
                    }
                    if (depth == 0 && t.IsPunct(','))
                    {
                        args.Add(current);
                        current = new List<Token>();
                        continue;
                    }
                    if (t.IsPunct('(') || t.IsPunct('{')) depth++;
                    if (t.IsPunct(')') || t.IsPunct('}')) depth--;
                    current.Add(t);
                }
                throw Error("Missing ')' in MDX");
            }

            private List<List<Member>> Set(List<Token> tokens) => new Parser(_mdx, tokens).ParseAll();

            private static int Int(List<Token> tokens) => int.Parse(tokens.Single().Text, CultureInfo.InvariantCulture);

            private List<List<Member>> Function()
            {
                var name = _tokens[_pos++].Text.ToUpperInvariant();
                var args = Arguments();
                if (args.Count == 0) throw Error(name + " needs arguments");
                switch (name)
                {
                    // In MDX, Filter keeps only the tuples that meet its condition and NonEmpty
                    // drops tuples whose cells are empty. Here all three functions return the
                    // tuples of their first argument unchanged, so none of them removes anything.
                    case "FILTER":
                    case "NONEMPTY":
                    case "TM1TOGGLEDRILLSTATE":
                        return Set(args[0]);
                    case "REMOVEDUPS":
                        return Distinct(Set(args[0]));
                    case "UNION":
                        // Duplicates are always removed, as MDX Union does by default. The ALL
                        // flag, which keeps them in MDX, is not recognised as a flag and is parsed
                        // as one more set.
                        return Distinct(args.SelectMany(Set));
                    case "TM1FILTERBYLEVEL":
                        var levels = args.Skip(1).Select(Int).ToList();
                        return Set(args[0]).Where(t => levels.Contains(Level(t[0]))).ToList();
                    case "TM1FILTERBYPATTERN":
                        var pattern = "^" + Regex.Escape(args[1].Single().Text).Replace(@"\*", ".*").Replace(@"\?", ".") + "$";
                        return Set(args[0]).Where(t => t.Any(m => Regex.IsMatch(m.Name, pattern, RegexOptions.IgnoreCase))).ToList();
                    // MDX DrillDownMember expands only the members of the first set that also
                    // appear in the second set, and only by one level unless RECURSIVE is given.
                    // Here the second argument is ignored, and each tuple's first member is
                    // followed by all its descendants, depth first, with repeats dropped.
                    case "DRILLDOWNMEMBER":
                    case "TM1DRILLDOWNMEMBER":
                        return Distinct(Set(args[0]).SelectMany(t => WithDescendants(t[0]).Select(m => new List<Member> { m })));
                    case "TM1SUBSETTOSET":
                        var r = new Parser(_mdx, args[0]).ParseRef();
                        var subsetName = args[1].Single().Text;
                        var subset = Find(r.Hierarchy["Subsets"], subsetName);
                        if (subset == null) throw Error("Subset \"" + subsetName + "\" not found in " + r.Dimension["Name"]);
                        // Only the subset's listed Elements are used. A subset defined by an MDX
                        // expression, which TM1 evaluates to get its members, therefore gives no
                        // tuples here.
                        return ((subset["Elements"] as JArray) ?? new JArray())
                            .Select(e => Find(r.Hierarchy["Elements"], (string)e["Name"] ?? (string)e))
                            .Where(e => e != null)
                            .Select(e => new List<Member> { Make(r.Dimension, r.Hierarchy, e) })
                            .ToList();
                    default:
                        throw Error("MDX function " + name + " is not supported by the stand-in");
                }
            }
        }
    }
}
