/*
 * Fills objects from label/value text pairs. MapToObject looks the label up in PropertyMap to get
 * a property name and finds that public instance property by reflection. It then stores the string
 * value after CastPropertyValue converts it to the property's type. The object is left untouched
 * if the label is absent, is mapped to an empty name, or names a property the object lacks, and
 * also if conversion or assignment fails. In every case the same object is returned.
 */
using System;
using System.Collections.Generic;
using System.Reflection;

namespace Hyperion.Helpers.Helpers
{
	public static class PropertiesDictionary
    {
        /// <summary>
        /// Keys are matched exactly and case-sensitively. Several labels share one target:
        /// "Dimension type" and "Storage type" both set StorageType, and "Two pass calc member" and
        /// "Two pass calculation" both set TwoPassCalculation. Whichever of those pairs is mapped
        /// last wins. A label mapped to an empty string is recognised but skipped by MapToObject.
        /// </summary>
        public static readonly Dictionary<string, string> PropertyMap = new Dictionary<string, string>()
        {
            {"Name", "Name"},
            {"Description", "Description"},
            {"Dimension number", "DimensionNumber"},
            {"Declared size", "DeclaredSize"},
            {"Actual size", "ActualSize"},
            {"Two pass calc member", "TwoPassCalculation"},
            {"Level number", "LevelNumber"},
            {"Expense member", "ExpenseMember"},
            {"Generation number", "GenerationNumber"},
            {"Child count", "ChildCount"},
            {"Currency category name", "CurrencyCategoryName"},
            {"Attributes associated", "AttributesAssociated"},
            {"Storage type", "StorageType"},
            {"Index page size", "IndexPageSize"},
            {"Index cache size", "IndexCacheSize"},
            {"Dimension type", "StorageType"},
            {"Dimension tag", "Tag"},
            {"Count of users connected", "CountOfUsersConnected"},
            {"Count of locks", "CountOfLocks"},
            {"Count of dimensions", "CountOfDimensions"},
            {"Elapsed cube time (seconds)", "ElapsedCubeTime"},
            {"Allow commands", "Security_AllowCommands"},
            {"Allow connects", "Security_AllowConnects"},
            {"Allow updates", "Security_AllowUpdates"},
            {"Enable security", "Security_EnableSecurity"},
            {"Start when Essbase Server starts", "Startup_StartApplicationWhenEssbaseServerStarts"},
            {"Allow application to start", "Startup_AllowUsersToStartApplication"},
            {"Data cache size", "DataCacheSize"},
            {"Declared block size", "DeclaredBlockSize"},
            {"Actual block size", "ActualBlockSize"},
            {"Declared maximum blocks", "DeclaredMaximumBlocks"},
            {"Actual maximum blocks", "ActualMaximumBlocks"},
            {"Non #Missing leaf blocks", "NonMissingLeafBlocks"},
            {"Paged out blocks", "PagedOutBlocks"},
            {"Paged in blocks", "PagedInBlocks"},
            {"Total blocks", "TotalBlocks"},
            {"Nonexclusive lock count", "NonExclusiveLockCount"},
            {"Exclusive lock count", "ExclusiveLockCount"},
            {"Total memory for paged-in blocks", "TotalMemoryForPagedInBlocks"},
            {"Total memory for all blocks", "TotalMemoryForAllBlocks"},
            {"Total memory for index", "TotalMemoryForIndex"},
            {"Count of non-#Missing non-leaf blocks", "CountOfNonMissingNonLeafBlocks"},
            {"Block density", "BlockDensity"},
            {"Compression ratio", "CompressionRatio"},
            { "Sparse density", "SparseDensity"},
            {"Count of in-memory compressed blocks", "CountOfInMemoryCompressedBlocks"},
            {"Total memory for in-memory compressed blocks", "TotalMemoryForInMemoryCompressedBlocks"},
            {"Data file cache size", "DataFileCacheSize"},
            {"Case-sensitive", "CaseSensitiveMembers"},
            {"Duplicate member names", "DuplicateMemberNamesAllowed"},
            {"Auto configure", "DataStorage_AutoConfigure"},
            {"Alias table count", "AliasTableCount"},
            {"Allow cube to start", "AllowCubeToStart"},
            {"Start when application starts", "StartWhenApplicationStarts"},
            {"Cube access", "CubeAccess"},
            {"Maximum memory non-compressed blocks", ""},
            {"Suppress aggregate if children missing", "SuppressAggregatIfChildrenMissing"},
            {"Suppress #Missing members in average calc", "SuppressMissingMembersInAverageCalc"},
            {"Two pass calculation", "TwoPassCalculation"},
            {"Compress data", "CompressData"},
            {"Calc create block", "CalcCreateBlock"},
            {"Currency cube", "CurrencyCube"},
            {"Currency conversion type member", "CurrencyConversionTypeMember"},
            {"Currency conversion type", "CurrencyConversionType"},
            {"Cube type", "CubeType"},
            {"Cube load status", "CubeLoadStatus"},
            {"Data load status", "DataLoadStatus"},
            {"Currency country member", "CurrencyCountryMember"},
            {"Currency time member", "CurrencyTimeMember"},
            {"Currency category member", "CurrencyCategoryMember"},
            {"Currency partition member", "CurrencyPartitionMember"},
            {"Currency type member", "CurrencyTypeMember"},
            {"Sparse", "Sparse"},
            {"ensity", "Density"},
            {"Data cache setting", "DataCacheSetting"},
            {"Data file cache setting", "DataFileCacheSetting"},
            {"Index cache setting", "IndexCacheSetting"},
            {"Index sage setting", "IndexStageSetting"},
            {"Index stage setting", "IndexStageSetting"},
            {"Retrieval buffer", "RetrievalBuffer"},
            {"Retrieval sort buffer", "RetrievalSortBuffer"},
            {"Cache memory locking", "CacheMemoryLocking"},
            {"Isolation level", "IsolationLevel"},
            {"Pre image", "PreImage"},
            {"Commit blocks", "CommitBlocks"},
            {"Commit rows", "CommitRows"},
            { "Data Compress Type","DataCompressType"}
        };

        /// <summary>
        /// This is an extension method on any T, and a null obj is returned as is. A null parameter
        /// throws ArgumentNullException from the ContainsKey lookup, which runs outside the try
        /// block.
        /// </summary>
        public static T MapToObject<T>(this T obj, string parameter, string value)
        {
            if (obj != null)
            {
                if (PropertyMap.ContainsKey(parameter) && !string.IsNullOrEmpty(PropertyMap[parameter]))
                {
                    var propertyName = PropertyMap[parameter];
                    // GetType() uses the runtime type, so a property declared on a subclass is
                    // found even when T is a base type. A non-public or static property of that
                    // name yields null, and nothing is set.
                    var propertyInfo = obj.GetType().GetProperty(propertyName, BindingFlags.Public | BindingFlags.Instance);

                    if (propertyInfo != null)
                    {
                        // Any exception from conversion or SetValue is swallowed, for example an
                        // unknown enum name or "abc" for an int property. The caller gets the
                        // object back with that property unchanged.
                        try
                        {
                            propertyInfo.SetValue(obj, CastPropertyValue(propertyInfo, value));
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

            return obj;
        }

        

        /// <summary>
        /// Cast the value to the type of the property
        /// </summary>
        public static object CastPropertyValue(PropertyInfo property, string value)
        {
            // Null or empty text yields null before any type-specific parsing is tried.
            if (property == null || string.IsNullOrEmpty(value))
            {
                return null;
            }
            else if (property.PropertyType.IsEnum)
            {
                Type enumType = property.PropertyType;
                // Label text becomes an enum name, so "Two pass" turns into "TWO_PASS". Enum.Parse
                // is case-sensitive here and throws if no member has exactly that name.
                return Enum.Parse(enumType, value.ToUpper().Replace(' ', '_'));
            }
            else if (property.PropertyType == typeof(Boolean))
            {
                // Comparison is case-insensitive. "1", "true", "on" and "checked" give true, and
                // any other text, such as "0" or "off", gives false without throwing.
                value = value.ToLower();
                return (value == "1" // On, 1 is used for true boolean values
                    || value == "true"
                    || value == "on"
                    || value == "checked");
            }

            else if (property.PropertyType == typeof(Uri))
            {
                // Uri(string) expects an absolute URI and throws UriFormatException otherwise,
                // which MapToObject swallows.
                return new Uri(value);
            }

            // All remaining types go through Convert.ChangeType, which parses with the current
            // culture, so "42" becomes 42 for an int property. Text that does not parse throws
            // FormatException.
            return Convert.ChangeType(value, property.PropertyType);
        }
    }
}
