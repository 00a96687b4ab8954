/*
 * Keeps relationships in a List<T> and also files each one into hash buckets, so lookups by type
 * triple, by source and target IDs, by a single ID or by a name-based full key avoid a linear
 * scan. Add builds a RelationshipKey from the item and its Source and Target, computes five int
 * keys, and stores the item under each key in the single TypeIndex. Remove recomputes the same
 * keys to take the item out. SourceIndex and DestinationIndex are caches built lazily by
 * GetFirstByTypes and emptied by Add and Remove. Add and Remove hide the List<T> methods with new,
 * so calls through a List<T> or IList<T> reference reach only the base list and skip the indexes.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Collections.Concurrent;

using RalroRex;

namespace RalroRex.Data_Model.Collections
{
    // This class is used to store relationships in a list
    // It is designed to be fast and efficient in retrieving information based on relationship values

    public class xListRel<T> : List<T> where T : xRelationship
    {
        // ---------------------------------------------
        // Relationship Search Index
        // ---------------------------------------------

        // KEY = Indext Combination
        // VALUE = dictionary of KEY = relationship ID && VALUE = relationship
        private ConcurrentDictionary<int, ConcurrentDictionary<Guid, T>> TypeIndex = new ConcurrentDictionary<int, ConcurrentDictionary<Guid, T>>();
        /// <summary>
        /// These are caches for GetFirstByTypes that map each type key to relationships by SourceID
        /// and by TargetID. They are rebuilt on demand, so clearing them only costs a rebuild.
        /// </summary>
        private ConcurrentDictionary<int, ConcurrentDictionary<Guid, T>> SourceIndex = new ConcurrentDictionary<int, ConcurrentDictionary<Guid, T>>();
        private ConcurrentDictionary<int, ConcurrentDictionary<Guid, T>> DestinationIndex = new ConcurrentDictionary<int, ConcurrentDictionary<Guid, T>>();

        /// <summary>
        /// A relationship with a null Source or Target is dropped without notice and is not even
        /// added to the base list, yet the caches are still cleared first. The Source and Target
        /// Name must be non-null, because the full key calls ToUpper on them.
        /// </summary>
        public new void Add(T item)
        {
            // CLEAR ALL INDEXES
            this.SourceIndex.Clear();
            this.DestinationIndex.Clear();

            if(item.Source!=null && item.Target!=null)
            {
                RelationshipKey MyKey = new RelationshipKey();

                MyKey.SourceID = item.SourceID;
                MyKey.TargetID = item.TargetID;
                MyKey.RelationshipType = item.GetType();
                MyKey.SourceType = item.Source.GetType();
                MyKey.TargetType = item.Target.GetType();
                MyKey.SourceName = item.Source.Name;
                MyKey.TargetName = item.Target.Name;

                // Create Index for the lookup by types
                int iIndex = MyKey.GetByTypes();
                // All five key kinds share TypeIndex, so a bucket is found by the int alone; a
                // types key and an ID key with equal values land in the same bucket. Buckets are
                // never deleted, even when Remove empties them.
                if (!this.TypeIndex.ContainsKey(iIndex)) { this.TypeIndex[iIndex] = new ConcurrentDictionary<Guid, T>(); }

                // Add Object To Types Index
                this.TypeIndex[iIndex][item.ID] = item;

                iIndex = MyKey.GetByIDs();
                if (!this.TypeIndex.ContainsKey(iIndex)) { this.TypeIndex[iIndex] = new ConcurrentDictionary<Guid, T>(); }

                // Add Object To IDs Index
                this.TypeIndex[iIndex][item.ID] = item;

                iIndex = MyKey.GetBySourceID();
                if (!this.TypeIndex.ContainsKey(iIndex)) { this.TypeIndex[iIndex] = new ConcurrentDictionary<Guid, T>(); }

                // Add Object To SourceID Index
                this.TypeIndex[iIndex][item.ID] = item;

                iIndex = MyKey.GetByTargetID();
                if (!this.TypeIndex.ContainsKey(iIndex)) { this.TypeIndex[iIndex] = new ConcurrentDictionary<Guid, T>(); }

                // Add Object To Target Index
                this.TypeIndex[iIndex][item.ID] = item;

                // Create Index for the lookup by the full key
                iIndex = MyKey.GetByFullKey();
                if (!this.TypeIndex.ContainsKey(iIndex)) { this.TypeIndex[iIndex] = new ConcurrentDictionary<Guid, T>(); }

                // Add Object To Full Key Index
                this.TypeIndex[iIndex][item.ID] = item;

                // Add To Default List
                base.Add(item);
            }    
        }

        /// <summary>
        /// The item must have gone through Add, and its Source, Target, their types and their names
        /// must be unchanged since then, because the keys are recomputed from them. A missing
        /// bucket makes the indexer throw KeyNotFoundException. An item with a null Source or
        /// Target is ignored, and the caches are then left as they are.
        /// </summary>
        public new void Remove(T item)
        {
            // Prevent Errors
            if (item.Source != null && item.Target != null)
            {
                // CLEAR ALL INDEXES
                this.SourceIndex.Clear();
                this.DestinationIndex.Clear();

                RelationshipKey MyKey = new RelationshipKey();

                MyKey.SourceID = item.SourceID;
                MyKey.TargetID = item.TargetID;
                MyKey.RelationshipType = item.GetType();
                MyKey.SourceType = item.Source.GetType();
                MyKey.TargetType = item.Target.GetType();
                MyKey.SourceName = item.Source.Name;
                MyKey.TargetName = item.Target.Name;

                // Remove Object From All Indexes
                T tempItem;
                this.TypeIndex[MyKey.GetByTypes()].TryRemove(item.ID,out tempItem);
                this.TypeIndex[MyKey.GetByIDs()].TryRemove(item.ID, out tempItem);
                this.TypeIndex[MyKey.GetBySourceID()].TryRemove(item.ID, out tempItem);
                this.TypeIndex[MyKey.GetByTargetID()].TryRemove(item.ID, out tempItem);
                this.TypeIndex[MyKey.GetByFullKey()].TryRemove(item.ID, out tempItem);

                // Remove From Default List
                base.Remove(item);
            }    
        }

       
        /// <summary>
        /// GetByEitherID returns a new list, so removing items while iterating it does not disturb
        /// the enumeration. A relationship whose source and target are both ID appears twice, and
        /// the second Remove finds nothing left in the indexes or the list.
        /// </summary>
        public void RemoveAllSourceOrTarget(Guid ID)
        {
            // Find all the parts of this
            List<T> RelatedParts = GetByEitherID(ID);

            // Remove All of them
            foreach (T MyPart in RelatedParts)
            {
                this.Remove(MyPart);
            }
        }

        // Optimized For Fast For Fast Search Performance
        public struct RelationshipKey
        {
            public Guid SourceID;
            public Guid TargetID;
            public Type RelationshipType;
            public Type SourceType;
            public Type TargetType;
            public String SourceName;
            public String TargetName;

            /// <summary>
            /// The addition before the XOR makes the key symmetric in SourceType and TargetType, so
            /// swapping the two types gives the same key and the same bucket.
            /// </summary>
            public int GetByTypes()
            {
                return (RelationshipType.GetHashCode()
                     ^ (SourceType.GetHashCode()
                     + TargetType.GetHashCode()));
            }
            /// <summary>
            /// XOR is symmetric as well: (A, B) and (B, A) give the same key, and a relationship
            /// from an ID to itself gives 0. This is why GetByIDs filters the bucket for the exact
            /// pair.
            /// </summary>
            public int GetByIDs()
            {
                return (SourceID.GetHashCode()
                     ^ TargetID.GetHashCode());
            }
            /// <summary>
            /// The different multipliers keep a source key and a target key for the same ID apart;
            /// unless overflow checking is enabled, the products wrap around.
            /// </summary>
            public int GetBySourceID()
            {
                return (SourceID.GetHashCode() * 37);
            }
            public int GetByTargetID()
            {
                return (TargetID.GetHashCode() * 17);
            }
            /// <summary>
            /// Names are upper-cased, so the key ignores letter case. TargetType is not part of the
            /// key, and the shifts drop the high bits of each name hash. String hash codes can
            /// differ between runs, so these keys only make sense in memory within one process.
            /// </summary>
            public int GetByFullKey()
            {
                return (RelationshipType.GetHashCode()
                ^ SourceType.GetHashCode()
                ^ (SourceName.ToUpper().GetHashCode()<< 16)
                ^ (TargetName.ToUpper().GetHashCode() << 8));
            }
        }

        #region Search Methods
        // Add Methods To Search For Objects Based On Different Keys
        // This allows for a nice and fast way to find out how TM1 Objects related to others

        public List<T> GetByTypes(Type RelationshipType, Type SourceType, Type TargetType)
        {
            
            RelationshipKey MyKey = new RelationshipKey();
            MyKey.RelationshipType = RelationshipType;
            MyKey.SourceType = SourceType;
            MyKey.TargetType = TargetType;

            // Only the three types are set, and the IDs and names left at their defaults do not
            // enter GetByTypes. An empty list, not null, comes back when no bucket exists.
            if (this.TypeIndex.ContainsKey(MyKey.GetByTypes()))
            {
                return this.TypeIndex[MyKey.GetByTypes()].Values.ToList();
            }
            else
            {
                return new List<T>();
            }
        }

        public List<T> GetByTypes(Type RelationshipType, Type SourceType, Type TargetType, Guid SenderObject)
        {
            RelationshipKey MyKey = new RelationshipKey();
            MyKey.RelationshipType = RelationshipType;
            MyKey.SourceType = SourceType;
            MyKey.TargetType = TargetType;

            if (this.TypeIndex.ContainsKey(MyKey.GetByTypes()))
            {
                // Narrows the bucket to relationships that touch SenderObject at either end.
                return this.TypeIndex[MyKey.GetByTypes()].Values.Where(o => o.SourceID.Equals(SenderObject) || o.TargetID.Equals(SenderObject)).ToList();
            }
            else
            {
                return new List<T>();
            }
        }

        /// <summary>
        /// Returns one relationship of the given types that has senderObject as its source,
        /// otherwise as its target, or null. On first use for a key it fills SourceIndex and
        /// DestinationIndex from the bucket with TryAdd, so when several relationships share a
        /// source ID only the first one enumerated is kept. Example: with A-&gt;B and C-&gt;A in
        /// the bucket, sender A is found in SourceIndex and A-&gt;B is returned.
        /// </summary>
        public T GetFirstByTypes(Type relationshipType, Type sourceType, Type targetType, Guid senderObject)
        {

            var MyKey = new RelationshipKey()
            {
                RelationshipType = relationshipType,
                SourceType = sourceType,
                TargetType = targetType
            };
            int key = MyKey.GetByTypes();

            if (!this.TypeIndex.TryGetValue(key, out var indexDict)) return null;

            if (!this.SourceIndex.ContainsKey(key))
            {
                this.SourceIndex[key] = new ConcurrentDictionary<Guid, T>();
                foreach (var pair in indexDict)
                {
                    this.SourceIndex[key].TryAdd(pair.Value.SourceID, pair.Value);
                }
            }
            if (!this.DestinationIndex.ContainsKey(key))
            {
                this.DestinationIndex[key] = new ConcurrentDictionary<Guid, T>();
                foreach (var pair in indexDict)
                {
                    this.DestinationIndex[key].TryAdd(pair.Value.TargetID, pair.Value);
                }
            }
            
            T obj;
            if (!this.SourceIndex[key].TryGetValue(senderObject, out obj))
                this.DestinationIndex[key].TryGetValue(senderObject, out obj);
            return obj;
             
        }

        /// <summary>
        /// Returns default(T), which is null here, when no bucket has the key.
        /// </summary>
        public T GetByIDs(Guid SourceID, Guid TargetID)
        {

            RelationshipKey MyKey = new RelationshipKey();
            MyKey.SourceID = SourceID;
            MyKey.TargetID = TargetID;
            if (!this.TypeIndex.ContainsKey(MyKey.GetByIDs()))
            {
                return default(T);
            }
            else
            {
                // If a bucket holds several relationships, the one with this exact source and
                // target is returned, or null when none matches.
                return this.TypeIndex[MyKey.GetByIDs()].Values.FirstOrDefault(o => o.SourceID.Equals(SourceID) && o.TargetID.Equals(TargetID));
            }
        }

        /// <summary>
        /// Unlike GetByTypes, this returns null rather than an empty list when no bucket exists, so
        /// callers must check for null. A bucket emptied by Remove still yields an empty list.
        /// </summary>
        public List<T> GetBySourceID(Guid SourceID)
        {
            RelationshipKey MyKey = new RelationshipKey();
            MyKey.SourceID = SourceID;

            if (this.TypeIndex.ContainsKey(MyKey.GetBySourceID()))
            {
                return this.TypeIndex[MyKey.GetBySourceID()].Values.ToList();
            }
            else
            {
                return null;
            }
        }

        public List<T> GetByTargetID(Guid TargetID)
        {
            RelationshipKey MyKey = new RelationshipKey();
            MyKey.TargetID = TargetID;

            if (this.TypeIndex.ContainsKey(MyKey.GetByTargetID()))
            {
                return this.TypeIndex[MyKey.GetByTargetID()].Values.ToList();
            }
            else
            {
                return null;
            }
        }

        /// <summary>
        /// Missing buckets give empty lists here instead of null, and the result lists the
        /// source-side matches before the target-side ones.
        /// </summary>
        public List<T> GetByEitherID(Guid ID)
        {
            RelationshipKey MyKey = new RelationshipKey();
            MyKey.SourceID = ID;
            MyKey.TargetID = ID;

            List<T> LeftParts = this.TypeIndex.ContainsKey(MyKey.GetBySourceID()) ? this.TypeIndex[MyKey.GetBySourceID()].Values.ToList() : new List<T>();
            List<T> RightParts = this.TypeIndex.ContainsKey(MyKey.GetByTargetID()) ? this.TypeIndex[MyKey.GetByTargetID()].Values.ToList() : new List<T>();

            return LeftParts.Concat(RightParts).ToList();
        }

        /// <summary>
        /// Returns null when no bucket matches. The types and names are hashed as in Add, including
        /// upper-casing the names.
        /// </summary>
        public List<T> GetByFullKey(Type RelationshipType, Type SourceType, Type TargetType, String SourceName, String TargetName)
        {
            RelationshipKey MyKey = new RelationshipKey();
            MyKey.RelationshipType = RelationshipType;
            MyKey.SourceType = SourceType;
            MyKey.TargetType = TargetType;
            MyKey.SourceName = SourceName;
            MyKey.TargetName = TargetName;

            if (this.TypeIndex.ContainsKey(MyKey.GetByFullKey()))
            {
                return this.TypeIndex[MyKey.GetByFullKey()].Values.ToList();
            }
            else
            {
                return null;
            }
        }
        #endregion Search Methods
    }
}
