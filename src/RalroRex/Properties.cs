/*
 * Holds a key, an untyped value and an optional data type, with typed accessors that convert the
 * value when read and give a default (empty string, 0, false, null or Guid.Empty) when Value is
 * null. xPropertyDetail bundles one such property with its CoreDefaultAttribute and
 * ExtensionAttribute metadata.
 */
using System;
using System.ComponentModel.DataAnnotations;
using Newtonsoft.Json;
using System.Xml.Linq;

namespace RalroRex
{
    /// <summary>
    /// Property class for accessing model metadata and key value, these will be represented in a varying number of ways
    /// most common being user editable attributes
    /// </summary>
    public class xProperty
    {
        [JsonIgnore]
        private Type _datatype = null;

        public xProperty() { }

        public xProperty(string Key, object Value = null, Type DataType = null)
        {
            this.Key = Key;
            this.Value = Value;
            // A null DataType leaves the stored type unset, because DataType(null) reads rather
            // than writes.
            this.DataType(DataType);
        }

        
        public string Key { get; set; }

        /// <summary>
        /// Getter and setter in one: with no argument it returns the stored type; with a type it
        /// stores it and returns null. Passing null therefore cannot clear a type once it is set.
        /// </summary>
        public Type DataType(Type DataType = null)
        {
            if (DataType == null)
                return _datatype;
            else
                _datatype = DataType;

            return null;
        }

        public object Value { get; set; }


        /// <summary>
        /// For int? this returns int, and for int it returns int. A data type must already be set,
        /// since Nullable.GetUnderlyingType rejects null.
        /// </summary>
        public Type GetNonNullableType()
        {
            Type UnderLyingType = Nullable.GetUnderlyingType(DataType());
            // Not actually nullable
            if (UnderLyingType == null)
                UnderLyingType = DataType();
            

            return UnderLyingType;

        }


        public Guid ValueGuid()
        {
            // Parses the value's text, so a string that is not a GUID throws.
            return this.Value == null ? Guid.Empty: Guid.Parse(Value.ToString());
        }

        public string ValueString()
        {
            return this.Value == null ? string.Empty : Value.ToString();
        }

        public string ValueSanitised()
        {
            // For example, "<b>" becomes "&lt;b&gt;".
            return this.Value == null ? string.Empty : System.Web.HttpUtility.HtmlEncode(Value.ToString());
        }

        public string ValueDesanitised()
        {
            return this.Value == null ? string.Empty : System.Web.HttpUtility.HtmlDecode(Value.ToString());
        }

        public string ValueCData()
        {
            // Wraps the text in a CDATA section, so "a" becomes "<![CDATA[a]]>".
            return this.Value == null ? string.Empty : new XCData(Value.ToString()).ToString();
        }

        public int ValueInt()
        {
            // This is an unboxing cast, so it works only when Value holds a boxed int; a long or a
            // string throws.
            return this.Value == null ? 0 : (int)Value;
        }

        public UInt64 ValueUInt64()
        {
            // Goes through the value's text, so any stored number whose text is a non-negative
            // integer converts.
            return this.Value == null ? 0 : UInt64.Parse(Value.ToString()); ;
        }

        public DateTime? ValueDate()
        {
            return this.Value == null ? (DateTime?)null : (DateTime?)Value;
        }

        public Boolean ValueBoolean()
        {
            return this.Value == null ? false : Convert.ToBoolean(Value);
        }

        public override String ToString()
        {
            return "" + Key + ": " + Value;
        }

    }

    public class xPropertyDetail
    {
        public xPropertyDetail()
        {
            // ExtensionMetaData starts empty so attributes can be added at once, while MetaData
            // and Data start null.
            ExtensionMetaData = new ExtensionAttribute();
        }

        public CoreDefaultAttribute MetaData { get; set; }
        public ExtensionAttribute ExtensionMetaData { get; set; }
        public xProperty Data { get; set; }

    }
}
