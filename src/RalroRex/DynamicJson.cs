/*
 * Lets JSON parsed by JavaScriptSerializer be read through dynamic member access. When asked for
 * object, the converter wraps each JSON object's dictionary in a DynamicJsonObject. Each member
 * read looks the name up in that dictionary and wraps nested objects and object lists on the fly,
 * so a chain such as data.items[0].name resolves step by step.
 */
using System;
using System.Collections.Generic;
using System.Dynamic;
using System.Linq;
using System.Web.Script.Serialization;

namespace RalroRex
{
    public class DynamicJsonObject : DynamicObject
    {
        private IDictionary<string, object> Dictionary { get; set; }

        public DynamicJsonObject(IDictionary<string, object> dictionary)
        {
            this.Dictionary = dictionary;
        }

        public override bool TryGetMember(GetMemberBinder binder, out object result)
        {
            result = this.Dictionary[binder.Name];
            // Nested JSON objects are wrapped so chained member access keeps working.
            if (result is IDictionary<string, object>)
            {
                result = new DynamicJsonObject(result as IDictionary<string, object>);
            }
            else if (result is System.Collections.ArrayList && (result as System.Collections.ArrayList).Count > 0 && (result as System.Collections.ArrayList)[0] is System.Collections.Generic.IDictionary<string, object>)
            {
                // Only the first element is tested; if it is a dictionary the whole list is
                // wrapped, and any later non-dictionary element becomes a DynamicJsonObject
                // holding null.
                result = new List<DynamicJsonObject>((result as System.Collections.ArrayList).ToArray().Select(x => new DynamicJsonObject(x as System.Collections.Generic.IDictionary<string, object>)));
            }
            else if (result is System.Collections.ArrayList)
            {
                // Other arrays, including empty ones, become a List<object> with their elements
                // left unwrapped.
                result = new List<object>((result as System.Collections.ArrayList).ToArray());
            }
            return this.Dictionary.ContainsKey(binder.Name);
        }
    }

    public class DynamicJsonConverter : JavaScriptConverter
    {
        public override object Deserialize(IDictionary<string, object> dictionary, Type type, JavaScriptSerializer serializer)
        {
            if (dictionary == null)
                throw new ArgumentNullException("dictionary");
            if (type == typeof(object))
            {
                return new DynamicJsonObject(dictionary);
            }
            return null;
        }

        public override IDictionary<string, object> Serialize(object obj, JavaScriptSerializer serializer)
        {
            throw new NotImplementedException();
        }

        public override IEnumerable<Type> SupportedTypes
        {
            get
            {
                // Listing only object means the serializer consults this converter just for values
                // it is deserializing as object.
                return new System.Collections.ObjectModel.ReadOnlyCollection<Type>(new List<Type>(new Type[] { typeof(object) }));
            }
        }
    }
}
