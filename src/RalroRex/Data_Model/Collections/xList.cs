/*
 * Keeps a list of xObject items alongside two lookups that Add and Remove keep in step: one by ID,
 * and one per exact runtime type keyed by UniqueName, ignoring case. The query methods read only
 * these lookups, so items must be added through this Add to be found. RebuildIndex regenerates one
 * type's lookup from the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace RalroRex.Data_Model.Collections
{
    public class xList<T> : List<T> where T : xObject
    {
        new public void Add(T item)
        {
            if (!TypeIndex.ContainsKey(item.GetType()))
                TypeIndex[item.GetType()] = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);

            // The dynamic value reads UniqueName as declared on the item's runtime type. A later
            // item of the same type with an equal name, ignoring case, replaces the earlier entry.
            dynamic i = Convert.ChangeType(item, item.GetType());
            TypeIndex[item.GetType()][i.UniqueName] = i;


            // When IDs repeat, the first item added stays indexed.
            if (!IdIndex.ContainsKey(item.ID))
                IdIndex[item.ID] = item;

            base.Add(item);
        }

        new public void Remove(T item)
        {
            if (TypeIndex.ContainsKey(item.GetType()))
            {
                dynamic i = Convert.ChangeType(item, item.GetType());
                TypeIndex[item.GetType()].Remove(i.UniqueName);
            }

            if (IdIndex.ContainsKey(item.ID))
                IdIndex.Remove(item.ID);

            base.Remove(item);
        }


        private  Dictionary<Type, Dictionary<string, T>> TypeIndex = new Dictionary<Type, Dictionary<string, T>>();
        private Dictionary<Guid, T> IdIndex = new Dictionary<Guid, T>();

        public T GetByID(Guid ID)
        {
            if (IdIndex.ContainsKey(ID))
                return IdIndex[ID];
            return default(T);
        }

        public T GetByTypeName(Type type, string Name)
        {
            if (TypeIndex.ContainsKey(type))
                return TypeIndex[type].ContainsKey(Name) ? TypeIndex[type][Name] : default(T);
            return default(T);
        }

        public List<T> GetObjectsByType(Type type)
        {
            if (type != null)
            {
                if (TypeIndex.ContainsKey(type))
                    return TypeIndex[type].Values.ToList();
            }
            // Returns null rather than an empty list for a null or unindexed type, unlike the
            // generic overload.
            return default(List<T>);
        }

        public List<D> GetObjectsByType<D>() 
        {
            if (TypeIndex.ContainsKey(typeof(D)))
                return TypeIndex[typeof(D)].Values.Cast<D>().ToList();
            return new List<D>();
        }

        public void RebuildIndex<D>() where D : xObject
        {
            // Only types already seen by Add are rebuilt, and only items of exactly type D, not
            // subclasses, are re-added.
            if (TypeIndex.ContainsKey(typeof(D)))
            {
                if (TypeIndex[typeof(D)] != null)
                {
                   TypeIndex[typeof(D)] = new Dictionary<string, T>(StringComparer.OrdinalIgnoreCase);
                }

                foreach (T item in this)
                {
                    if (item.GetType() == typeof(D))
                    {
                        dynamic i = Convert.ChangeType(item, typeof(D));
                        // A blank name falls back to the ID, "@" and the name read through
                        // xObject, so such items don't share one key.
                        string Index = string.IsNullOrWhiteSpace(i.UniqueName) ? item.ID.ToString() + "@" + item.UniqueName : i.UniqueName;
                    
                        TypeIndex[item.GetType()][Index] = i;
                    }
                }
                
            }
        }
    }
}
