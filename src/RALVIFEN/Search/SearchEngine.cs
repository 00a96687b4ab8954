/*
 * Reads object graphs by reflection. Search follows a dotted path of list properties and flattens
 * every item found at the path's end into one result list. The GetPropValue extensions resolve
 * dotted property paths, and Try_Filter keeps the objects whose named property's text equals a
 * given string. Search gets each list through GetPropValue<T>, which copies it to a List<object>
 * before Search recurses into its items.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalroRex;
using System.Collections;
using System.Reflection;
using System.Linq.Expressions;

namespace RALVIFEN.Search
{
    /// <summary>
    /// Represents an Xapps search on a sub-collection
    /// </summary>
    public class SearchResult
    {
        public SearchResult()
        {
           Parent = new Stack<object>();
           Children = new List<SearchResult>();
        }

        public object Item { get; set; }
        public Stack<object> Parent { get; set; }
        public List<SearchResult> Children { get; set; }
    }

    public static class xSearchEngine
    {
        public static IList Search(object EntityIntance, String RelatedEntity, List<object> Results)
        {
            // Splits off the first segment: "Orders.Lines.Items" gives parent "Orders" and child
            // "Lines.Items". A name with no dot leaves child empty, so the items are added
            // directly.
            String[] associations = RelatedEntity.Split('.');
            String child = String.Empty;
            String parent = String.Empty;
            if (associations.Count() > 1)
            {
                parent = associations.First();
                child = String.Join(".", associations.Skip(1));
            }
            else {
                parent = RelatedEntity;
            }

            // A missing or null property yields null and adds nothing. A value that is not an
            // IList makes the cast in GetPropValue<T> throw.
            IList childItems = EntityIntance.GetPropValue<IList>(parent);
            if (childItems != null)
            {
                foreach (var item in childItems)
                {
                    if (!String.IsNullOrWhiteSpace(child))
                        Search(item, child, Results);
                    else
                        Results.Add(item);
                }
            }
            // Results is filled in place and also returned, so the caller's list holds the items
            // reached at the end of every branch.
            return Results;
        }

        public static Object GetPropValue(this Object obj, String name)
        {
            foreach (String part in name.Split('.'))
            {
                // GetProperty finds only public instance properties. A null partway along the
                // path, or an unknown name, ends the walk with null instead of throwing.
                if (obj == null) { return null; }

                Type type = obj.GetType();
                PropertyInfo info = type.GetProperty(part);
                if (info == null) { return null; }

                obj = info.GetValue(obj, null);
            }
            return obj;
        }

        public static T GetPropValue<T>(this Object obj, String name)
        {
            Object retVal = GetPropValue(obj, name);
            if (retVal == null) { return default(T); }
            // Need to cast the object representing a list - It might be a dynamic list
            return (T)(object)((IList)retVal).Cast<Object>().ToList();
        }

        public static IEnumerable<object> Try_Filter(
            IEnumerable<object> collection, string property_name, string value, Expression<Func<xObject, bool>> FilteringCriteriaExpr)
        {
            var objTypeDictionary = new Dictionary<Type, PropertyInfo>();

            Func<object, string, string, bool> predicateFunc = (obj, propName, propValue) =>
            {
                Type objType = obj.GetType();
                PropertyInfo propertyInfo;

                // Each runtime type's PropertyInfo is looked up once and then cached, including a
                // null result for types that lack the property. Non-public properties count too. A
                // null element makes GetType throw.
                if (!objTypeDictionary.ContainsKey(objType))
                {
                    propertyInfo = objType.GetProperties(
                        BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic)
                        .FirstOrDefault(prop => prop.Name == propName);

                    objTypeDictionary[objType] = propertyInfo;
                }
                else
                {
                    propertyInfo = objTypeDictionary[objType];
                }

                // A property holding null does not match.
                if ((propertyInfo != null) && (propertyInfo.GetValue(obj, null) is object propVal) && (propVal.ToString() == value)) return true;
                    return false;
            };

            // Where is deferred, so the predicate and the cache it fills run only when the result
            // is enumerated. A match needs exact ordinal text equality: an int 5 matches "5" but
            // not " 5".
            return collection.Where(obj => predicateFunc(obj, property_name, value));
        }
    }
}
