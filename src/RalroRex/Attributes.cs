using System;
using System.Collections.Generic;
using System.Linq;

namespace RalroRex
{
    /// <summary>
    /// Class object attributes - used for specifically for xObjects only
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.Struct | AttributeTargets.Enum | AttributeTargets.Delegate | AttributeTargets.Class, Inherited = false)]
    public class CoreClassObject : System.Attribute
    {
        public String Key = String.Empty;
        public bool IsSearchable = true;
        public bool IsComparable = false;
        public bool IsReadOnly = false;
        public int Order = 0;
        public string Caption = string.Empty;
        public bool PersistObject = true;
        public bool OutputObject = true;

        /// <summary>
        /// With this constructor Comparable defaults to true, but the field default used by the
        /// parameterless constructor is false.
        /// </summary>
        public CoreClassObject(bool Searchable = true, bool Comparable = true, bool IsReadOnly = false, int Order = 0, string Caption = "")
        {
            this.IsSearchable = Searchable;
            this.IsComparable = Comparable;
            this.IsReadOnly = IsReadOnly;
            this.Order = Order;
            this.Caption = Caption;

            // Xobject defaults to key, setting here for safety - xobjects use generic key in some cases
            this.Key = "Name";
        }



        public CoreClassObject()
        {
        }
    }



    /// <summary>
    /// Core Default parameters, if not overwritten xContext lets object know
    /// 
    /// IsSearchable - is the property searchable - i.e. can it be included in string search, or can specific property value be searched for
    /// Iscomparable - is the property included in comparison between contexts or contributes to Relationship Hash Value, useful to set to false on long string properties for example
    /// IsSerialisable - useful storing certain classes in the object itself, but to override serialisation from objects, can state not serialisable and they're tracked seperately (although have to call DataSet to get these values.
    /// Order - controlls order things appear in edit screens
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.All)]
    public class CoreDefaultAttribute : System.Attribute
    {
        public Boolean IsSearchable = true;
        public Boolean IsComparable = true;
        public Boolean IsSerializable = true;
        public int Order = 0;
        /// <summary>
        /// MaxLength and Caption are accepted but not stored.
        /// </summary>
        public CoreDefaultAttribute(int MaxLength = 0, bool Searchable = true, bool IsComparable = true, bool IsSerializable = true, int Order = 0, string Caption = "")
        {
            this.IsSearchable = Searchable;
            this.IsComparable = IsComparable;
            this.IsSerializable = IsSerializable;
            this.Order = Order;
        }

        public CoreDefaultAttribute()
        {
        }
    }

    /// <summary>
    /// ExtensionAttribute that allows for multiple attributes on a class
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.All)]
    public class ExtensionAttribute : System.Attribute
    {
        public ExtensionAttribute()
        {
            // The list is created here and also in the getter, since a setter may have assigned
            // null.
            _attributes = new List<Attribute>();
        }


        private List<Attribute> _attributes { get; set; }

        public List<Attribute> Attributes
        {
            get
            {
                if (_attributes == null)
                    _attributes = new List<Attribute>();

                return _attributes;
            }
            set
            {
                _attributes = value;
            }
        }

        public void AddAttribute(Attribute ExtensionAttribute)
        {
            // This writes to the backing list directly, so it throws if Attributes was set to
            // null.
            _attributes.Add(ExtensionAttribute);

        }


        public T GetAttribute<T>()
        {
            // The exact type must match; a subclass of T is not returned.
            return (from d in Attributes where d.GetType() == typeof(T) select (T)(Object)d).FirstOrDefault();
        }

    }

    /// <summary>
    /// Indicates a property cannot be searched for
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.All)]
    public class NonSearchable : System.Attribute
    {
        public string DisplayName = String.Empty;
        public NonSearchable(string DisplayName = "")
        {
            this.DisplayName = DisplayName;
        }
    }

    /// <summary>
    /// Indicates a property cannot be compared between contexts and has no bearing on the relationship hash value (which helps detect meaningful changes not just relationship changes)
    /// </summary>
    [Serializable]
    [AttributeUsage(AttributeTargets.All)]
    public class NonComparable : System.Attribute
    {
        public string DisplayName = String.Empty;
        public NonComparable(string DisplayName = "")
        {
            this.DisplayName = DisplayName;
        }
    }
}
