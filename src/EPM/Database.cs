/*
 * Models one database's settings as properties with no fields of their own. Each property reads
 * through ValueString, ValueBoolean or ValueInt and writes through SetData, using a key taken from
 * the name of the accessor that is running. CoreDefault attributes give each setting an Order and
 * its search and compare flags. The class-level CoreClassObject attribute marks the type as
 * searchable and comparable. The owning application is not stored: Parent finds it through the
 * relationship collection of the shared Context on every read, and Search forwards to Parent.
 */
using EPM.Enums;
using System;
using System.Collections.Generic;
using RalroRex;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Collections;

namespace EPM
{
    /// <summary>
    /// Database (cube) settings compared between environments. All properties are kept in the
    /// shared property bag.
    /// </summary>
    [CoreClassObject(IsComparable = true, IsSearchable = true )]
    public class Database : xObject
    {
        /// <summary>
        /// Resolved through ApplicationDatabase on each read. Null when the database is not linked
        /// to an application.
        /// </summary>
        public new Application Parent
        {
            // No result is cached, so each read runs a fresh query and sees links added or removed
            // since the last read. Context must be set first, because its Relationships member is
            // read without a null check.
            get
            {
                // The target type is the runtime type, so for a subclass the link must have been
                // stored with that subclass as target, and the object's ID identifies the sender.
                // If several ApplicationDatabase links match, only the one that GetFirstByTypes
                // returns is used.
                xRelationship rel = this.Context.Relationships.GetFirstByTypes(
                sourceType: typeof(Application),
                relationshipType: typeof(ApplicationDatabase),
                targetType: this.GetType(),
                senderObject: this.ID
                 );
                // The null-conditional gives null when no link is found, and a null Source stays
                // null through the cast. A non-null Source that is not an Application makes the
                // cast throw InvalidCastException.
                return (Application)rel?.Source;
            }
        }

        /// <summary>
        /// Excluded from search but exposes the owning application.
        /// </summary>
        [NonSearchable("")]
        public Application Search
        {
            // There is no setter, and each read costs the same relationship query as Parent.
            get
            {
                // Forwarding keeps a single lookup, so a change to how the owner is found needs to
                // be made only in Parent.
                return Parent;
            }
        }
        /// <summary>
        /// Every accessor derives its storage key from its own name by removing the four-character
        /// "get_" or "set_" prefix. Renaming a property orphans data already stored under the old
        /// key.
        /// </summary>
        public override string UniqueName { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}
        /// <summary>
        /// Description takes Order 1, and UniqueName above carries no CoreDefault attribute in this
        /// class. Its key is "Description", from either "get_Description" or "set_Description".
        /// </summary>
        [CoreDefault(Order = 1, IsSearchable = true, IsComparable = true)]
        public string Description { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}
        /// <summary>
        /// ApplicationName is a stored string kept apart from the ApplicationDatabase relationship,
        /// so nothing here keeps it in step with the application that Parent returns.
        /// </summary>
        [CoreDefault(Order = 2, IsSearchable = true, IsComparable = true)]
        public string ApplicationName { get {return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4),value);}}
        /// <summary>
        /// The boolean flags are compared but not searched. Their values come from ValueBoolean,
        /// whose behaviour when a key is missing is not controlled here.
        /// </summary>
        [CoreDefault(Order = 3, IsSearchable = false, IsComparable = true)]
        public bool AllowCubeToStart { get { return ValueBoolean(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "StartWhenApplicationStarts", and the setter passes the bool straight to
        /// SetData with no conversion here.
        /// </summary>
        [CoreDefault(Order = 4, IsSearchable = false, IsComparable = true)]
        public bool StartWhenApplicationStarts { get { return ValueBoolean(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is exactly "SuppressAggregatIfChildrenMissing", so any data stored for this flag
        /// must use that spelling.
        /// </summary>
        [CoreDefault(Order = 5, IsSearchable = false, IsComparable = true)]
        public bool SuppressAggregatIfChildrenMissing { get { return ValueBoolean(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "SuppressMissingMembersInAverageCalc". Because the type is bool rather than
        /// bool?, this flag cannot report a third, unset state.
        /// </summary>
        [CoreDefault(Order = 6, IsSearchable = false, IsComparable = true)]
        public bool SuppressMissingMembersInAverageCalc { get { return ValueBoolean(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "TwoPassCalculation", and Order 7 places it after the two Suppress flags and
        /// before CompressData.
        /// </summary>
        [CoreDefault(Order = 7, IsSearchable = false, IsComparable = true)]
        public bool TwoPassCalculation { get { return ValueBoolean(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// CompressData is a bool held under its own key, separate from the DataCompressType string
        /// at Order 35, so setting one leaves the other unchanged.
        /// </summary>
        [CoreDefault(Order = 8, IsSearchable = false, IsComparable = true)]
        public bool CompressData { get { return ValueBoolean(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "CalcCreateBlock", the last of the seven bool settings, which take Orders 3
        /// to 9.
        /// </summary>
        [CoreDefault(Order = 9, IsSearchable = false, IsComparable = true)]
        public bool CalcCreateBlock { get { return ValueBoolean(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// From here on the settings are held as strings, so cache sizes and counts compare as
        /// text. For example, "100" and "100.0" differ.
        /// </summary>
        [CoreDefault(Order = 10, IsSearchable = true, IsComparable = true)]
        public string CubeAccess { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// CurrencyCube is stored as plain text, and no lookup to another object is made for it.
        /// </summary>
        [CoreDefault(Order = 11, IsSearchable = true, IsComparable = true)]
        public string CurrencyCube { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// CurrencyConversionTypeMember and CurrencyConversionType at Order 13 are two keys that
        /// differ only by the "Member" suffix, so each holds its own value.
        /// </summary>
        [CoreDefault(Order = 12, IsSearchable = true, IsComparable = true)]
        public string CurrencyConversionTypeMember { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "CurrencyConversionType", and unlike the bool settings this one is searchable
        /// as well as comparable.
        /// </summary>
        [CoreDefault(Order = 13, IsSearchable = true, IsComparable = true)]
        public string CurrencyConversionType { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "CubeType", read through ValueString like every setting from Order 10 to 35.
        /// </summary>
        [CoreDefault(Order = 14, IsSearchable = true, IsComparable = true)]
        public string CubeType { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// CubeLoadStatus and DataLoadStatus at Order 16 are separate keys and are set
        /// independently of each other.
        /// </summary>
        [CoreDefault(Order = 15, IsSearchable = true, IsComparable = true)]
        public string CubeLoadStatus { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// DataLoadStatus is searchable and comparable, like every string property in this class
        /// that carries CoreDefault.
        /// </summary>
        [CoreDefault(Order = 16, IsSearchable = true, IsComparable = true)]
        public string DataLoadStatus { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// This setting and the next four (Time, Category, Partition and Type) each store one text
        /// value under a key equal to the property name.
        /// </summary>
        [CoreDefault(Order = 17, IsSearchable = true, IsComparable = true)]
        public string CurrencyCountryMember { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "CurrencyTimeMember", left after removing "get_" or "set_" from the accessor
        /// name.
        /// </summary>
        [CoreDefault(Order = 18, IsSearchable = true, IsComparable = true)]
        public string CurrencyTimeMember { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "CurrencyCategoryMember", and it is independent of the other Currency
        /// settings.
        /// </summary>
        [CoreDefault(Order = 19, IsSearchable = true, IsComparable = true)]
        public string CurrencyCategoryMember { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "CurrencyPartitionMember", which is the fourth of the five Currency member
        /// settings.
        /// </summary>
        [CoreDefault(Order = 20, IsSearchable = true, IsComparable = true)]
        public string CurrencyPartitionMember { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// CurrencyTypeMember is a different key from CurrencyConversionTypeMember at Order 12,
        /// even though both names end in "TypeMember".
        /// </summary>
        [CoreDefault(Order = 21, IsSearchable = true, IsComparable = true)]
        public string CurrencyTypeMember { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The Order values run 1 to 35 without gaps, so a new setting should take the next number.
        /// </summary>
        [CoreDefault(Order = 22, IsSearchable = true, IsComparable = true)]
        public string Sparse { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// Density and Sparse are separate keys, and no code in this class relates one value to the
        /// other.
        /// </summary>
        [CoreDefault(Order = 23, IsSearchable = true, IsComparable = true)]
        public string Density { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// DataCacheSetting and DataFileCacheSetting are distinct keys, so setting one leaves the
        /// other unchanged.
        /// </summary>
        [CoreDefault(Order = 24, IsSearchable = true, IsComparable = true)]
        public string DataCacheSetting { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "DataFileCacheSetting", which is read and written only through this property
        /// here.
        /// </summary>
        [CoreDefault(Order = 25, IsSearchable = true, IsComparable = true)]
        public string DataFileCacheSetting { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "IndexCacheSetting", and IndexStageSetting at Order 27 is stored separately.
        /// </summary>
        [CoreDefault(Order = 26, IsSearchable = true, IsComparable = true)]
        public string IndexCacheSetting { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "IndexStageSetting", and it holds whatever string SetData was given.
        /// </summary>
        [CoreDefault(Order = 27, IsSearchable = true, IsComparable = true)]
        public string IndexStageSetting { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// RetrievalBuffer and RetrievalSortBuffer at Order 29 are separate keys, even though one
        /// name begins the other.
        /// </summary>
        [CoreDefault(Order = 28, IsSearchable = true, IsComparable = true)]
        public string RetrievalBuffer { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        [CoreDefault(Order = 29, IsSearchable = true, IsComparable = true)]
        public string RetrievalSortBuffer { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "CacheMemoryLocking". It is held as text like the others, and nothing here
        /// converts it to a bool.
        /// </summary>
        [CoreDefault(Order = 30, IsSearchable = true, IsComparable = true)]
        public string CacheMemoryLocking { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The storage key is "IsolationLevel", and the value is a string rather than any enum
        /// type.
        /// </summary>
        [CoreDefault(Order = 31, IsSearchable = true, IsComparable = true)]
        public string IsolationLevel { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// The key is "PreImage", and like its neighbours the value is a string with no parsing
        /// here.
        /// </summary>
        [CoreDefault(Order = 32, IsSearchable = true, IsComparable = true)]
        public string PreImage { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// CommitBlocks and CommitRows at Order 34 are separate text keys, and no code here
        /// converts them to numbers.
        /// </summary>
        [CoreDefault(Order = 33, IsSearchable = true, IsComparable = true)]
        public string CommitBlocks { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        [CoreDefault(Order = 34, IsSearchable = true, IsComparable = true)]
        public string CommitRows { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// DataCompressType takes the last Order, 35, while SourceFile, LastUpdateFile and Order
        /// below carry no CoreDefault attribute.
        /// </summary>
        [CoreDefault(Order = 35, IsSearchable = true, IsComparable = true)]
        public string DataCompressType { get { return ValueString(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
        /// <summary>
        /// Always empty, and writes are discarded.
        /// </summary>
        public string SourceFile { get { return ""; } set { } }
        /// <summary>
        /// Reports the context's GenerateDate, and writes are ignored.
        /// </summary>
        public DateTime? LastUpdateFile { get { return this.GenerateDate; } set { } }
        /// <summary>
        /// Has no CoreDefault attribute, so it is left out of search and comparison.
        /// </summary>
        public int Order { get { return ValueInt(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4)); } set { SetData(System.Reflection.MethodBase.GetCurrentMethod().Name.Remove(0, 4), value); } }
    }
}
