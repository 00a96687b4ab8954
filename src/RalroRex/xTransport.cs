using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Data;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Security.Cryptography;
using System.Text;
using System.Xml.Serialization;
using Newtonsoft.Json;

namespace RalroRex
{
    /// <summary>
    /// Base of xObject, xRelationship and xContext: an identity (ID, ContextID, Name, LogicalName)
    /// and a property bag. Every value a model class exposes is kept in the bag under a key (the
    /// property name), so the bag alone is enough to write an object out (Columns, GetDataTable)
    /// and to read it back (SetData, CreateClass).
    ///
    /// Keys compare case-insensitively and keep the order they were first set in. The Value*
    /// readers convert what is stored (a value imported from JSON or a DataRow is often text), and
    /// give the type's default when the key is missing or the value does not convert.
    /// </summary>
    [Serializable]
    public abstract class xTransport
    {
        /// <summary>
        /// Bag keys that identify or stamp an object rather than describe it: they never count in
        /// a hash or a comparison between two contexts.
        /// </summary>
        private static readonly HashSet<string> IdentityKeys = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
        {
            "ID", "ContextID", "SourceID", "TargetID", "HashValue", "RelHashValue", "GenerateDate", "ConnectionID"
        };

        private readonly Dictionary<string, xProperty> _bag = new Dictionary<string, xProperty>(StringComparer.OrdinalIgnoreCase);
        private readonly List<xProperty> _order = new List<xProperty>();

        protected xTransport() : this(Guid.NewGuid())
        {
        }

        protected xTransport(Guid id)
        {
            SetData("ID", id, typeof(Guid));
            SetData("LogicalName", GetType().FullName, typeof(string));
            SetData("BaseLogicalName", BaseTypeOf(GetType()).FullName, typeof(string));
        }

        #region identity

        [CoreDefault(IsComparable = false, IsSearchable = false)]
        public Guid ID
        {
            get { return ValueGuid("ID"); }
            set { SetData("ID", value, typeof(Guid)); }
        }

        [CoreDefault(IsComparable = false, IsSearchable = false)]
        public Guid ContextID
        {
            get { return ValueGuid("ContextID"); }
            set { SetData("ContextID", value, typeof(Guid)); }
        }

        [CoreDefault(Order = 1)]
        [XmlIgnore]
        public string Name
        {
            get { return ValueString("Name"); }
            set { SetData("Name", value, typeof(string)); }
        }

        /// <summary>
        /// The full name of the concrete class ("TM1.Cube"), which TypesFactory resolves back to the
        /// class. A value set (read from a file) wins over the class name.
        /// </summary>
        [CoreDefault(IsComparable = false)]
        public string LogicalName
        {
            get
            {
                string s = ValueString("LogicalName");
                return string.IsNullOrEmpty(s) ? GetType().FullName : s;
            }
            set { SetData("LogicalName", value, typeof(string)); }
        }

        /// <summary>
        /// "RalroRex.xObject", "RalroRex.xRelationship" or "RalroRex.xContext": which of the three
        /// kinds this is; xContext.FromDatasetByTypes sorts tables by it.
        /// </summary>
        [CoreDefault(IsComparable = false, IsSearchable = false)]
        public string BaseLogicalName
        {
            get
            {
                string s = ValueString("BaseLogicalName");
                return string.IsNullOrEmpty(s) ? BaseTypeOf(GetType()).FullName : s;
            }
            set { SetData("BaseLogicalName", value, typeof(string)); }
        }

        [CoreDefault(IsComparable = false, IsSearchable = false)]
        public DateTime GenerateDate
        {
            get { return ValueDate("GenerateDate") ?? default(DateTime); }
            set { SetData("GenerateDate", value, typeof(DateTime)); }
        }

        /// <summary>
        /// Hash of the comparable values (GetHashStatus1), set by the import and by
        /// xContext.UpdateHashValues; two objects with the same hash hold the same values.
        /// </summary>
        [NonSearchable]
        [CoreDefault(IsComparable = false, IsSearchable = false)]
        public UInt64 HashValue
        {
            get { return ValueUInt64("HashValue"); }
            set { SetData("HashValue", value, typeof(UInt64)); }
        }

        /// <summary>
        /// Graphviz attributes of the object's node in diagrams; subclasses give a default.
        /// </summary>
        [NonSearchable]
        [CoreDefault(IsComparable = false, IsSearchable = false)]
        public virtual string ObjectStyle
        {
            get { return ValueString("ObjectStyle"); }
            set { SetData("ObjectStyle", value, typeof(string)); }
        }

        /// <summary>
        /// The class's [CoreClassObject] attribute; a class without one is searchable, comparable
        /// and persisted.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        [NonSearchable]
        public CoreClassObject MetaData
        {
            get { return ClassMetaData(GetType()); }
        }

        public override string ToString()
        {
            string name = Name;
            return string.IsNullOrEmpty(name) ? LogicalName : name;
        }

        #endregion

        #region property bag

        /// <summary>
        /// The values held, in the order their keys were first set.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        [NonSearchable]
        public IEnumerable<xProperty> Data
        {
            get
            {
                lock (_bag) return _order.ToList();
            }
        }

        /// <summary>
        /// The values held, each with the metadata of the property of the same name
        /// ([CoreDefault], [NonComparable], [NonSearchable]); identity keys are never comparable.
        /// </summary>
        [XmlIgnore]
        [JsonIgnore]
        [NonSearchable]
        public IEnumerable<xPropertyDetail> Columns
        {
            get
            {
                var meta = PropertyMetaData(GetType());
                var extensions = PropertyExtensions(GetType());
                var result = new List<xPropertyDetail>();
                foreach (var p in Data)
                {
                    CoreDefaultAttribute m;
                    if (!meta.TryGetValue(p.Key, out m))
                        m = IdentityKeys.Contains(p.Key) ? new CoreDefaultAttribute { IsComparable = false, IsSearchable = false } : new CoreDefaultAttribute();
                    ExtensionAttribute e;
                    extensions.TryGetValue(p.Key, out e);
                    result.Add(new xPropertyDetail { MetaData = m, Data = p, ExtensionMetaData = e ?? new ExtensionAttribute() });
                }
                // A property with extension attributes (e.g. a file keyword) is a column before it holds a value.
                foreach (var e in extensions.Where(e => !HasData(e.Key)))
                    result.Add(new xPropertyDetail { MetaData = meta[e.Key], Data = new xProperty(e.Key, null, GetType().GetProperties().First(x => x.Name == e.Key).PropertyType), ExtensionMetaData = e.Value });
                return result;
            }
        }

        public bool HasData(string key)
        {
            return Find(key) != null;
        }

        /// <summary>
        /// Stores value under key; the type recorded is the one given, else the value's own type.
        /// A blank key is ignored.
        /// </summary>
        public void SetData(string key, object value, Type type = null)
        {
            if (string.IsNullOrEmpty(key)) return;
            if (value is DBNull) value = null;
            Type t = type ?? (value == null ? null : value.GetType());
            lock (_bag)
            {
                xProperty p;
                if (_bag.TryGetValue(key, out p))
                {
                    p.Value = value;
                    if (t != null) p.DataType(t);
                }
                else
                {
                    p = new xProperty(key, value, t);
                    _bag.Add(key, p);
                    _order.Add(p);
                }
            }
        }

        /// <summary>
        /// The stored property, or an empty one (not stored) when the key is missing.
        /// </summary>
        public xProperty GetData(string key)
        {
            return Find(key) ?? new xProperty(key);
        }

        private xProperty Find(string key)
        {
            if (key == null) return null;
            lock (_bag)
            {
                xProperty p;
                return _bag.TryGetValue(key, out p) ? p : null;
            }
        }

        private object Raw(string key)
        {
            return Find(key)?.Value;
        }

        /// <summary>
        /// A stored value as text: invariant culture, a DateTime in round-trip ("o") form.
        /// </summary>
        private static string Text(object v)
        {
            if (v is DateTime) return ((DateTime)v).ToString("o", CultureInfo.InvariantCulture);
            return Convert.ToString(v, CultureInfo.InvariantCulture);
        }

        public string ValueString([CallerMemberName] string key = "")
        {
            object v = Raw(key);
            return v == null ? string.Empty : Text(v);
        }

        public int ValueInt([CallerMemberName] string key = "")
        {
            object v = Raw(key);
            if (v == null) return 0;
            if (v is int) return (int)v;
            if (v is IConvertible && !(v is string))
            {
                try { return Convert.ToInt32(v, CultureInfo.InvariantCulture); } catch (Exception) { return 0; }
            }
            int i;
            if (int.TryParse(v.ToString().Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out i)) return i;
            double d;
            if (double.TryParse(v.ToString().Trim(), NumberStyles.Float, CultureInfo.InvariantCulture, out d) && d >= int.MinValue && d <= int.MaxValue) return (int)d;
            return 0;
        }

        public UInt64 ValueUInt64([CallerMemberName] string key = "")
        {
            object v = Raw(key);
            if (v == null) return 0;
            if (v is UInt64) return (UInt64)v;
            UInt64 u;
            return UInt64.TryParse(Convert.ToString(v, CultureInfo.InvariantCulture).Trim(), NumberStyles.Integer, CultureInfo.InvariantCulture, out u) ? u : 0;
        }

        /// <summary>
        /// True for a stored true, non-zero number, or the text true/1/yes/y (any case).
        /// </summary>
        public bool ValueBoolean([CallerMemberName] string key = "")
        {
            object v = Raw(key);
            if (v == null) return false;
            if (v is bool) return (bool)v;
            string s = Convert.ToString(v, CultureInfo.InvariantCulture).Trim();
            bool b;
            if (bool.TryParse(s, out b)) return b;
            double d;
            if (double.TryParse(s, NumberStyles.Float, CultureInfo.InvariantCulture, out d)) return d != 0;
            return s.Equals("yes", StringComparison.OrdinalIgnoreCase) || s.Equals("y", StringComparison.OrdinalIgnoreCase);
        }

        public Guid ValueGuid([CallerMemberName] string key = "")
        {
            object v = Raw(key);
            if (v == null) return Guid.Empty;
            if (v is Guid) return (Guid)v;
            Guid g;
            return Guid.TryParse(v.ToString().Trim(), out g) ? g : Guid.Empty;
        }

        public DateTime? ValueDate([CallerMemberName] string key = "")
        {
            object v = Raw(key);
            if (v == null) return null;
            if (v is DateTime) return (DateTime)v;
            if (v is DateTimeOffset) return ((DateTimeOffset)v).UtcDateTime;
            DateTime d;
            string s = v.ToString().Trim();
            if (DateTime.TryParse(s, CultureInfo.InvariantCulture, DateTimeStyles.RoundtripKind, out d)) return d;
            if (DateTime.TryParse(s, CultureInfo.CurrentCulture, DateTimeStyles.None, out d)) return d;
            return null;
        }

        #endregion

        #region hashing

        /// <summary>
        /// A stable 64-bit hash of a string: the first eight bytes of its MD5 over UTF-8. The same
        /// text gives the same value on every machine and run (unlike string.GetHashCode).
        /// </summary>
        public static UInt64 CalculateHash(string value)
        {
            using (var md5 = MD5.Create())
            {
                byte[] hash = md5.ComputeHash(Encoding.UTF8.GetBytes(value ?? string.Empty));
                return BitConverter.ToUInt64(hash, 0);
            }
        }

        /// <summary>
        /// Hash of the object's comparable values: every non-empty bag value whose property is
        /// comparable, keys sorted and lower-cased, so the order values were set in and the IDs
        /// (which differ between two loads of the same model) do not change it.
        /// </summary>
        public UInt64 GetHashStatus1()
        {
            var parts = Columns
                .Where(c => c.MetaData != null && c.MetaData.IsComparable && c.Data.Value != null)
                .Select(c => c.Data.Key.ToLowerInvariant() + "=" + c.Data.ValueString())
                .OrderBy(s => s, StringComparer.Ordinal);
            return CalculateHash(string.Join("\u001f", parts));
        }

        #endregion

        #region types and metadata

        private static readonly ConcurrentDictionary<Type, CoreClassObject> _classMeta = new ConcurrentDictionary<Type, CoreClassObject>();
        private static readonly ConcurrentDictionary<Type, Dictionary<string, CoreDefaultAttribute>> _propMeta = new ConcurrentDictionary<Type, Dictionary<string, CoreDefaultAttribute>>();

        private static Type BaseTypeOf(Type t)
        {
            for (Type b = t; b != null; b = b.BaseType)
            {
                if (b == typeof(xObject) || b == typeof(xRelationship) || b == typeof(xContext))
                    return b;
            }
            return typeof(xTransport);
        }

        private static CoreClassObject ClassMetaData(Type t)
        {
            return _classMeta.GetOrAdd(t, type =>
            {
                // [CoreClassObject] is not inherited, so the nearest class declaring one counts.
                for (Type b = type; b != null && b != typeof(object); b = b.BaseType)
                {
                    var a = (CoreClassObject)Attribute.GetCustomAttribute(b, typeof(CoreClassObject), false);
                    if (a != null) return a;
                }
                return new CoreClassObject(Searchable: true, Comparable: true);
            });
        }

        private static Dictionary<string, CoreDefaultAttribute> PropertyMetaData(Type t)
        {
            return _propMeta.GetOrAdd(t, type =>
            {
                var d = new Dictionary<string, CoreDefaultAttribute>(StringComparer.OrdinalIgnoreCase);
                // The most derived declaration of a name wins (a "new" property over the base one):
                // base classes come first and later entries overwrite them.
                foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                    .OrderBy(p => Depth(p.DeclaringType)))
                {
                    if (p.GetIndexParameters().Length > 0) continue;
                    // Each lookup makes a new attribute instance, so it is ours to change.
                    var m = (CoreDefaultAttribute)Attribute.GetCustomAttribute(p, typeof(CoreDefaultAttribute), true) ?? new CoreDefaultAttribute();
                    if (Attribute.IsDefined(p, typeof(NonComparable), true)) m.IsComparable = false;
                    if (Attribute.IsDefined(p, typeof(NonSearchable), true)) m.IsSearchable = false;
                    if (IdentityKeys.Contains(p.Name)) { m.IsComparable = false; m.IsSearchable = false; }
                    d[p.Name] = m;
                }
                return d;
            });
        }

        private static readonly ConcurrentDictionary<Type, Dictionary<string, ExtensionAttribute>> _propExtensions = new ConcurrentDictionary<Type, Dictionary<string, ExtensionAttribute>>();

        /// <summary>
        /// The ExtensionAttribute-derived attributes of each public property that has any.
        /// </summary>
        private static Dictionary<string, ExtensionAttribute> PropertyExtensions(Type t)
        {
            return _propExtensions.GetOrAdd(t, type =>
            {
                var d = new Dictionary<string, ExtensionAttribute>(StringComparer.OrdinalIgnoreCase);
                foreach (var p in type.GetProperties(BindingFlags.Public | BindingFlags.Instance))
                {
                    var found = Attribute.GetCustomAttributes(p, typeof(ExtensionAttribute), true);
                    if (found.Length == 0 || p.GetIndexParameters().Length > 0) continue;
                    var e = new ExtensionAttribute();
                    foreach (var a in found) e.AddAttribute(a);
                    d[p.Name] = e;
                }
                return d;
            });
        }

        private static int Depth(Type t)
        {
            int i = 0;
            for (; t != null; t = t.BaseType) i++;
            return i;
        }

        /// <summary>
        /// True when TypesFactory finds a class of that full name.
        /// </summary>
        public static bool TypeExists(string typeName)
        {
            return TypesFactory.ResolveType(typeName) != null;
        }

        /// <summary>
        /// A new instance of the class named typeName, as T; null when the name does not resolve,
        /// the class is abstract or not a T, or it has no parameterless constructor.
        /// </summary>
        public static T CreateClass<T>(string typeName) where T : xTransport
        {
            try
            {
                Type t = TypesFactory.ResolveType(typeName);
                if (t == null || t.IsAbstract || !typeof(T).IsAssignableFrom(t)) return null;
                return (T)Activator.CreateInstance(t, true);
            }
            catch (Exception)
            {
                return null;
            }
        }

        /// <summary>
        /// Rebuilds an instance from a row written by GetDataTable: the class from its LogicalName
        /// column (T itself when there is none), every non-null column into the bag. Null when the
        /// class cannot be made.
        /// </summary>
        public static T CreateClass<T>(DataRow row) where T : xTransport
        {
            if (row == null) return null;
            try
            {
                Type t = null;
                if (row.Table.Columns.Contains("LogicalName") && !(row["LogicalName"] is DBNull))
                    t = TypesFactory.ResolveType(row["LogicalName"].ToString());
                if (t == null) t = typeof(T);
                if (t.IsAbstract || !typeof(T).IsAssignableFrom(t)) return null;
                var o = (T)Activator.CreateInstance(t, true);
                foreach (DataColumn c in row.Table.Columns)
                {
                    object v = row[c];
                    if (v is DBNull) continue;
                    o.SetData(c.ColumnName, v, c.DataType == typeof(string) ? null : c.DataType);
                }
                return o;
            }
            catch (Exception)
            {
                return null;
            }
        }

        #endregion

        #region DataTable

        private static readonly HashSet<Type> ColumnTypes = new HashSet<Type>
        {
            typeof(string), typeof(bool), typeof(byte), typeof(short), typeof(int), typeof(long), typeof(UInt16), typeof(UInt32), typeof(UInt64),
            typeof(float), typeof(double), typeof(decimal), typeof(DateTime), typeof(Guid), typeof(TimeSpan)
        };

        /// <summary>
        /// One row per item and one column per bag key found in any item (in first-seen order).
        /// A column is typed when every value in it has the same simple type, else text.
        /// Sanitised: text is HTML-encoded (xProperty.ValueSanitised).
        /// </summary>
        public static DataTable GetDataTable<T>(IEnumerable<T> list, bool Sanitised = false) where T : xTransport
        {
            var items = (list ?? Enumerable.Empty<T>()).Where(i => i != null).ToList();
            var table = new DataTable(typeof(T).Name);
            var keys = new List<string>();
            var types = new Dictionary<string, Type>(StringComparer.OrdinalIgnoreCase);
            var snapshots = new List<List<xProperty>>(items.Count);

            foreach (var item in items)
            {
                var data = item.Data.ToList();
                snapshots.Add(data);
                foreach (var p in data)
                {
                    Type vt = p.Value == null ? null : p.Value.GetType();
                    if (vt != null && vt.IsEnum) vt = typeof(string);
                    if (!types.ContainsKey(p.Key))
                    {
                        keys.Add(p.Key);
                        types[p.Key] = vt;
                    }
                    else if (vt != null)
                    {
                        if (types[p.Key] == null) types[p.Key] = vt;
                        else if (types[p.Key] != vt) types[p.Key] = typeof(string);
                    }
                }
            }

            foreach (var k in keys)
            {
                Type ct = types[k];
                if (ct == null || !ColumnTypes.Contains(ct)) ct = typeof(string);
                table.Columns.Add(k, ct);
            }

            foreach (var data in snapshots)
            {
                var row = table.NewRow();
                foreach (var p in data)
                {
                    if (p.Value == null) continue;
                    var col = table.Columns[p.Key];
                    if (col.DataType == typeof(string))
                        row[col] = Sanitised ? p.ValueSanitised() : Text(p.Value);
                    else
                        row[col] = p.Value;
                }
                table.Rows.Add(row);
            }
            return table;
        }

        /// <summary>
        /// GetDataTable of the one object, named tableName (else the object's LogicalName).
        /// </summary>
        public static DataTable GetDataTableObject<T>(T obj, string tableName = null) where T : xTransport
        {
            var table = GetDataTable<T>(new List<T> { obj });
            table.TableName = string.IsNullOrEmpty(tableName) ? (obj == null ? typeof(T).Name : obj.LogicalName) : tableName;
            return table;
        }

        #endregion

        #region QSON

        /// <summary>
        /// Reads a QSON file: JSON whose string delimiter is written as delimiter (e.g. "$$#@@")
        /// so that the text inside may hold plain quotes. The text is escaped and the delimiters
        /// turned into quotes (Json.SanitiseQson), then parsed; a file without the delimiter is
        /// read as plain JSON. Returns the parsed token (a JObject or JArray) as dynamic; throws
        /// when the text is not well-formed.
        /// </summary>
        public static dynamic FromQSonToObject(string fileName, string delimiter)
        {
            string text = File.ReadAllText(fileName);
            if (!string.IsNullOrEmpty(delimiter) && text.Contains(delimiter))
                text = Json.SanitiseQson(text, delimiter);
            return Newtonsoft.Json.Linq.JToken.Parse(text);
        }

        #endregion
    }
}
