/*
 * Keeps a bag of xObject items alongside two lookup indexes: one per runtime type that maps a name
 * to an item, ignoring case, and one that maps an ID to an item. Add fills both indexes before
 * putting the item in the bag. Remove clears the index entries, then drains and refills the bag to
 * drop one matching element. Every lookup method reads only the indexes, and RebuildIndex<D>
 * rebuilds one type's name map from the bag.
 */
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;

namespace RalroRex.Data_Model.Collections
{
    /// <summary>
    /// Represents a thread-safe, concurrent list that extends a <see cref="ConcurrentBag{T}"/> and provides additional indexing functionality.
    /// </summary>
    /// <typeparam name="T">The type of elements stored in the bag, which must inherit from <see cref="xObject"/>.</typeparam>
    public class xList<T> : ConcurrentBag<T> where T : xObject
    {
        /// <summary>
        /// If a later item has the same name under the same type, it replaces the earlier one in
        /// this map, while the bag keeps both.
        /// </summary>
        private ConcurrentDictionary<Type, ConcurrentDictionary<string, T>> TypeIndex = new ConcurrentDictionary<Type, ConcurrentDictionary<string, T>>();
        /// <summary>
        /// Only the first item added for a given ID is kept here, because Add never overwrites an
        /// existing ID.
        /// </summary>
        private ConcurrentDictionary<Guid, T> IdIndex = new ConcurrentDictionary<Guid, T>();

        public new void Add(T item)
        {
            if (!this.TypeIndex.ContainsKey(item.GetType()))
                this.TypeIndex[item.GetType()] = new ConcurrentDictionary<string, T>(StringComparer.InvariantCultureIgnoreCase);

            // The dynamic value resolves UniqueName against the runtime type, so a member declared
            // on a subclass is read; if that value is blank, the base UniqueName is used instead.
            dynamic myitem = Convert.ChangeType(item, item.GetType());
            string mykey = string.IsNullOrWhiteSpace(myitem.UniqueName) ? item.UniqueName : myitem.UniqueName;

            this.TypeIndex[item.GetType()][mykey] = item;

            if (!this.IdIndex.ContainsKey(item.ID))
                this.IdIndex[item.ID] = item;

            base.Add(item);
        }

        public void Remove(T item)
        {
            // The TryRemove calls below write their out value into item, so original keeps the
            // caller's reference for the bag scan.
            T original = item;
            if (this.TypeIndex.ContainsKey(item.GetType()))
            {
                dynamic myitem = Convert.ChangeType(item, item.GetType());
                string mykey = string.IsNullOrWhiteSpace(myitem.UniqueName) ? item.UniqueName : myitem.UniqueName;

                this.TypeIndex[item.GetType()].TryGetValue(mykey, out T testitem);
                // The name entry is removed only when it belongs to this item's ID, so a
                // same-named item that replaced it stays indexed.
                if (testitem != null && testitem.ID == item.ID)
                    this.TypeIndex[item.GetType()].TryRemove(mykey, out item);
            }
            if (this.IdIndex.ContainsKey(item.ID))
                this.IdIndex.TryRemove(item.ID, out item);

            List<T> kept = new List<T>();
            bool taken = false;
            // Empties the whole bag, skips the first element equal to original, and re-adds the
            // rest.
            while (base.TryTake(out T bagitem))
            {
                if (!taken && EqualityComparer<T>.Default.Equals(bagitem, original))
                {
                    taken = true;
                    continue;
                }
                kept.Add(bagitem);
            }
            foreach (T keptitem in kept)
                base.Add(keptitem);
        }

        public T GetByID(Guid ID)
        {
            if (this.IdIndex.ContainsKey(ID))
                return this.IdIndex.ContainsKey(ID) ? this.IdIndex[ID] : default(T);
            return default(T);
        }

        public T GetByTypeName(Type type, string Name)
        {
            if (this.TypeIndex.ContainsKey(type))
                return this.TypeIndex[type].ContainsKey(Name) ? this.TypeIndex[type][Name] : default(T);
            return default(T);
        }

        public List<T> GetObjectsByType(Type type)
        {
            if (type != null)
            {
                if (this.TypeIndex.ContainsKey(type))
                    return this.TypeIndex[type].Values.ToList();
            }
            return null;
        }

        public List<D> GetObjectsByType<D>()
        {
            if (this.TypeIndex.ContainsKey(typeof(D)))
                return this.TypeIndex[typeof(D)].Values.Cast<D>().ToList();
            // Returns an empty list for an unknown type, whereas the Type overload returns null.
            return new List<D>();
        }

        /// <summary>
        /// Acts only on a type that is already indexed and matches exact runtime types, so
        /// subclasses of D are skipped. A blank name falls back to the key ID@UniqueName.
        /// </summary>
        public void RebuildIndex<D>() where D : xObject
        {
            if (this.TypeIndex.ContainsKey(typeof(D)))
            {
                if (this.TypeIndex[typeof(D)] != null)
                {
                    this.TypeIndex[typeof(D)] = new ConcurrentDictionary<string, T>(StringComparer.OrdinalIgnoreCase);
                }
                foreach (T item in this)
                {
                    if (item.GetType() == typeof(D))
                    {
                        dynamic myitem = Convert.ChangeType(item, typeof(D));
                        string mykey = string.IsNullOrWhiteSpace(myitem.UniqueName) ? item.ID.ToString() + "@" + item.UniqueName : myitem.UniqueName;
                        this.TypeIndex[item.GetType()][mykey] = (T)Convert.ChangeType(item, typeof(D));
                    }
                }
            }
        }
    }
}
