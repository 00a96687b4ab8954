// Part of the TM1 REST stand-in (see Tm1Server): OData paths and query options ($select,
// $expand, $filter, $orderby, $top, $skip) over the JSON model.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Text;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace StandIns
{
    /// <summary>
    /// Reads OData paths and query options over a JSON model. Navigate walks path segments to an
    /// entity or collection. Query filters, orders, skips and takes a collection's items, then
    /// Project builds each item from $select and $expand. Project calls back into Query and Project
    /// with the nested options that ParseOptions reads. Unlike OData, which checks every name
    /// against a declared schema, any property name is looked up in the JSON as it stands.
    /// </summary>
    internal static class Tm1OData
    {
        /// <summary>Splits at a separator outside quotes and parentheses.</summary>
        public static List<string> Split(string text, char separator)
        {
            var parts = new List<string>();
            var depth = 0;
            var quoted = false;
            var current = new StringBuilder();
            foreach (var c in text)
            {
                if (c == '\'') quoted = !quoted;
                else if (!quoted && c == '(') depth++;
                else if (!quoted && c == ')') depth--;
                if (c == separator && depth == 0 && !quoted)
                {
                    parts.Add(current.ToString());
                    current.Clear();
                }
                else
                {
                    current.Append(c);
                }
            }
            parts.Add(current.ToString());
            return parts.Where(x => x.Trim().Length > 0).ToList();
        }

        /// <summary>Options such as "$select=Name&amp;$top=1" (top level) or "$select=Name;$expand=X" (nested).</summary>
        public static Dictionary<string, string> ParseOptions(string text, char separator)
        {
            var options = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
            foreach (var part in Split(text ?? "", separator))
            {
                var i = part.IndexOf('=');
                var name = i < 0 ? part : part.Substring(0, i);
                var value = i < 0 ? "" : part.Substring(i + 1);
                options[Uri.UnescapeDataString(name).Trim()] = separator == '&' ? Uri.UnescapeDataString(value) : value;
            }
            return options;
        }

        /// <summary>The key in a segment such as Cubes('Sales') or !delta('12').</summary>
        public static string Key(string segment)
        {
            var open = segment.IndexOf('(');
            var key = segment.Substring(open + 1, segment.LastIndexOf(')') - open - 1).Trim();
            if (key.StartsWith("'") && key.EndsWith("'") && key.Length >= 2)
                key = key.Substring(1, key.Length - 2).Replace("''", "'");
            return key;
        }

        private static JProperty Property(JObject entity, string name)
        {
            return entity.Properties().FirstOrDefault(p => string.Equals(p.Name, name, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>Walks a path of segments from the model root, e.g. Dimensions('a') / Hierarchies('a') / Elements.</summary>
        public static JToken Navigate(JObject root, IEnumerable<string> segments)
        {
            JToken current = root;
            foreach (var segment in segments)
            {
                // A type-cast segment such as tm1.NativeView is passed over on a single entity
                // without checking the entity's type, whereas OData would narrow the result to
                // that type or reject it.
                if (segment.StartsWith("tm1.", StringComparison.OrdinalIgnoreCase) && !(current is JArray))
                    continue;
                var open = segment.IndexOf('(');
                var name = open < 0 ? segment : segment.Substring(0, open);
                var entity = current as JObject;
                var property = entity == null || (current == root && name.Equals("Logins", StringComparison.OrdinalIgnoreCase)) ? null : Property(entity, name);
                if (property == null)
                    throw new Tm1Error(404, "Resource not found: " + segment);
                current = property.Value is JArray array ? Resolve(root, property.Name, array) : property.Value;
                if (open >= 0)
                {
                    var key = Key(segment);
                    current = (current as JArray)?.OfType<JObject>().FirstOrDefault(x => string.Equals((string)x["Name"], key, StringComparison.OrdinalIgnoreCase));
                    if (current == null)
                        throw new Tm1Error(404, "'" + key + "' can not be found in collection of type '" + name + "'");
                }
            }
            return current;
        }

        /// <summary>Items given only by Name (a cube's Dimensions) stand for the model's entities of that collection.</summary>
        private static JArray Resolve(JObject root, string collection, JArray items)
        {
            var all = root[collection] as JArray;
            if (all == null || ReferenceEquals(all, items))
                return items;
            return new JArray(items.Select(x =>
            {
                var o = x as JObject;
                if (o == null || o.Count != 1 || o["Name"] == null) return x;
                return all.OfType<JObject>().FirstOrDefault(e => string.Equals((string)e["Name"], (string)o["Name"], StringComparison.OrdinalIgnoreCase)) ?? x;
            }));
        }

        /// <summary>Properties of complex type, which TM1 sends without $expand (an element's Attributes, a process's DataSource).</summary>
        private static readonly HashSet<string> Complex = new HashSet<string>(new[] { "Attributes", "DataSource", "Parameters", "Variables" }, StringComparer.OrdinalIgnoreCase);

        private static bool IsNavigation(JProperty p)
        {
            var value = p.Value;
            return !Complex.Contains(p.Name) && (value is JObject || value is JArray array && array.Count > 0 && array[0] is JObject);
        }

        /// <summary>$filter (clauses "Property op literal" joined by "and"), then $orderby, $skip, $top, then each item projected.</summary>
        public static JArray Query(JObject root, JArray items, Dictionary<string, string> options)
        {
            IEnumerable<JToken> result = Filter(items, options);
            string value;
            if (options.TryGetValue("$orderby", out value))
            {
                // Only the first $orderby key is used, and a property that no item has leaves the
                // order unchanged. OData instead sorts by every listed key and rejects an unknown
                // property.
                var order = value.Split(',')[0].Trim().Split(' ');
                if (result.OfType<JObject>().Any(x => Property(x, order[0]) != null))
                {
                    Func<JToken, IComparable> key = x => (Property((JObject)x, order[0])?.Value as JValue)?.Value as IComparable;
                    result = order.Length > 1 && order[1].Equals("desc", StringComparison.OrdinalIgnoreCase)
                        ? result.OrderByDescending(key).ToList()
                        : result.OrderBy(key).ToList();
                }
            }
            if (options.TryGetValue("$skip", out value))
                result = result.Skip(Number(value, "$skip"));
            if (options.TryGetValue("$top", out value))
                result = result.Take(Number(value, "$top"));
            return new JArray(result.Select(x => x is JObject o ? Project(root, o, options) : x.DeepClone()));
        }

        private static int Number(string value, string option)
        {
            int n;
            if (!int.TryParse(value, NumberStyles.None, CultureInfo.InvariantCulture, out n))
                throw new Tm1Error(400, "Invalid value '" + value + "' for " + option);
            return n;
        }

        public static IEnumerable<JToken> Filter(JArray items, Dictionary<string, string> options)
        {
            string filter;
            if (!options.TryGetValue("$filter", out filter))
                return items;
            var clauses = Regex.Split(filter, @"\s+and\s+", RegexOptions.IgnoreCase).Select(clause =>
            {
                // Only "Property op literal" clauses joined by "and" are read. The or, not and
                // parentheses forms, and functions such as contains or startswith, are valid OData
                // but answer 400 here.
                var m = Regex.Match(clause, @"^\s*(\w+)\s+(eq|ne|gt|ge|lt|le)\s+(.+?)\s*$", RegexOptions.IgnoreCase);
                if (!m.Success)
                    throw new Tm1Error(400, "Unsupported $filter: " + clause);
                var literal = m.Groups[3].Value;
                if (literal.StartsWith("'") && literal.EndsWith("'"))
                    literal = literal.Substring(1, literal.Length - 2).Replace("''", "'");
                return new { Property = m.Groups[1].Value, Op = m.Groups[2].Value.ToLowerInvariant(), Literal = literal };
            }).ToList();
            return items.OfType<JObject>().Where(item => clauses.All(c =>
            {
                var p = Property(item, c.Property);
                // An item that lacks the property fails the clause and is dropped, rather than the
                // whole request being rejected.
                if (p == null) return false;
                var compared = Compare(p.Value.Type == JTokenType.Date ? ((DateTime)p.Value).ToString("o") : (string)p.Value, c.Literal);
                switch (c.Op)
                {
                    case "eq": return compared == 0;
                    case "ne": return compared != 0;
                    case "gt": return compared > 0;
                    case "ge": return compared >= 0;
                    case "lt": return compared < 0;
                    default: return compared <= 0;
                }
            })).ToList();
        }

        /// <summary>Compares as date/times when both are, else as numbers, else as text.</summary>
        private static int Compare(string a, string b)
        {
            DateTimeOffset da, db;
            double na, nb;
            if (a != null && a.Contains("-") && DateTimeOffset.TryParse(a, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out da)
                && DateTimeOffset.TryParse(b, CultureInfo.InvariantCulture, DateTimeStyles.AssumeUniversal, out db))
                return da.CompareTo(db);
            if (double.TryParse(a, NumberStyles.Float, CultureInfo.InvariantCulture, out na) && double.TryParse(b, NumberStyles.Float, CultureInfo.InvariantCulture, out nb))
                return na.CompareTo(nb);
            return string.Compare(a, b, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// The entity's plain properties ($select picks some), plus its navigation properties that
        /// $expand names; expand paths such as tm1.NativeView/Columns/Subset(...) skip the type casts.
        /// </summary>
        public static JObject Project(JObject root, JObject entity, Dictionary<string, string> options)
        {
            string value;
            var select = options.TryGetValue("$select", out value)
                ? new HashSet<string>(value.Split(',').Select(x => x.Trim()), StringComparer.OrdinalIgnoreCase)
                : null;

            var expands = new Dictionary<string, List<string>>(StringComparer.OrdinalIgnoreCase);
            if (options.TryGetValue("$expand", out value))
            {
                foreach (var item in Split(value, ','))
                {
                    var open = item.IndexOf('(');
                    var path = (open < 0 ? item : item.Substring(0, open)).Trim();
                    var nested = open < 0 ? "" : item.Substring(open + 1, item.LastIndexOf(')') - open - 1);
                    var segments = path.Split('/').Where(x => !x.StartsWith("tm1.", StringComparison.OrdinalIgnoreCase)).ToList();
                    if (segments.Count == 0) continue;
                    if (segments.Count > 1)
                        nested = "$expand=" + string.Join("/", segments.Skip(1)) + (nested.Length > 0 ? "(" + nested + ")" : "");
                    List<string> list;
                    if (!expands.TryGetValue(segments[0], out list))
                        expands[segments[0]] = list = new List<string>();
                    list.Add(nested);
                }
            }

            var result = new JObject();
            foreach (var p in entity.Properties())
            {
                if (expands.ContainsKey(p.Name))
                    continue;
                // The keys (Name, UniqueName) come with any $select, as the callers read them back.
                if (select == null ? !IsNavigation(p) : select.Contains(p.Name) || p.Name == "Name" || p.Name == "UniqueName")
                    result.Add(p.Name, p.Value.DeepClone());
            }

            foreach (var expand in expands)
            {
                // Several items for one property (Columns/Subset and Columns/Hierarchy) are merged.
                var nested = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (var text in expand.Value)
                {
                    foreach (var option in ParseOptions(text, ';'))
                    {
                        string before;
                        nested[option.Key] = option.Key.Equals("$expand", StringComparison.OrdinalIgnoreCase) && nested.TryGetValue("$expand", out before)
                            ? before + "," + option.Value
                            : option.Value;
                    }
                }
                var p = Property(entity, expand.Key);
                if (p == null)
                    result[expand.Key] = null;
                else if (p.Value is JArray array)
                    result[p.Name] = Query(root, Resolve(root, p.Name, array), nested);
                else if (p.Value is JObject o)
                    result[p.Name] = Project(root, o, nested);
                else
                    result[p.Name] = p.Value.DeepClone();
            }
            return result;
        }
    }
}
