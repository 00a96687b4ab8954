/*
 * Keeps a thread-safe bag of relationships and indexes each one under several integer hash keys,
 * so relationships can be found by types, by the source and target pair, by either ID alone, or by
 * types plus source and target names. All indexes share one dictionary, TypeIndex, whose buckets
 * map relationship ID to relationship; each lookup recomputes a key from its arguments and reads
 * that bucket. Add indexes an item before putting it in the bag, and Remove takes it out of every
 * bucket and rebuilds the bag. GetFirstByTypes builds per-bucket source and target caches that Add
 * and Remove clear.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.Concurrent;
using System.Runtime.CompilerServices;
using System.Data.SqlTypes;
using System.Data.SqlClient;

namespace RalroRex.Data_Model.Collections
{
	/// <summary>
	/// Add and Remove hide the bag's own methods with new, so calls made through a
	/// ConcurrentBag&lt;T&gt; reference skip the indexes.
	/// </summary>
	public class xListRel<T> : ConcurrentBag<T> where T : xRelationship
	{
		/// <summary>
		/// Holds buckets for every kind of RelationshipKey hash; each bucket maps relationship ID
		/// to relationship, so indexing the same ID again overwrites the entry.
		/// </summary>
		private ConcurrentDictionary<int, ConcurrentDictionary<Guid, T>> TypeIndex = new ConcurrentDictionary<int, ConcurrentDictionary<Guid, T>>();
		/// <summary>
		/// Cache for GetFirstByTypes that maps a type hash to a SourceID lookup over that bucket;
		/// it is rebuilt on demand after a clear.
		/// </summary>
		private ConcurrentDictionary<int, ConcurrentDictionary<Guid, T>> SourceIndex = new ConcurrentDictionary<int, ConcurrentDictionary<Guid, T>>();
		/// <summary>
		/// Same cache as SourceIndex, keyed by TargetID instead.
		/// </summary>
		private ConcurrentDictionary<int, ConcurrentDictionary<Guid, T>> DestinationIndex = new ConcurrentDictionary<int, ConcurrentDictionary<Guid, T>>();

		/// <summary>
		/// Gathers the fields of one relationship and turns them into the hash keys of TypeIndex;
		/// lookups fill only the fields their hash reads.
		/// </summary>
		public struct RelationshipKey
		{
			public Guid SourceID;
			public Guid TargetID;
			public Type RelationshipType;
			public Type SourceType;
			public Type TargetType;
			public string SourceName;
			public string TargetName;

			/// <summary>
			/// Combines the three type hashes; the order of the source and target types does not
			/// change the result, and equal source and target types do not cancel out.
			/// </summary>
			public int GetByTypes()
			{
				return RelationshipType.GetHashCode() ^ (SourceType.GetHashCode() + TargetType.GetHashCode());
			}

			public int GetByIDs()
			{
				// XOR gives the same key for source-target and target-source, so a reversed pair
				// shares a bucket and GetByIDs checks the direction itself.
				return SourceID.GetHashCode() ^ TargetID.GetHashCode();
			}

			public int GetBySourceID()
			{
				// Multiplying by 37 here and by 17 for targets keeps a Guid used as a source apart
				// from the same Guid used as a target: a hash of 2 gives 74 and 34. Unless
				// overflow checking is on, the product wraps.
				return SourceID.GetHashCode() * 37;
			}

			public int GetByTargetID()
			{
				return TargetID.GetHashCode() * 17;
			}

			public int GetByFullKey()
			{
				// Reads the relationship type, the source type and both names. The names are
				// upper-cased so case does not matter, and they are shifted by 16 and 8 bits so
				// swapping them changes the key. A null name throws NullReferenceException.
				return RelationshipType.GetHashCode() ^ SourceType.GetHashCode() ^ (SourceName.ToUpper().GetHashCode() << 16) ^ (TargetName.ToUpper().GetHashCode() << 8);
			}

		}

		/// <summary>
		/// Items that lack a Source or a Target are neither indexed nor added to the bag.
		/// </summary>
		public new void Add(T item)
		{
			//clear the cache
			this.SourceIndex.Clear();
			// Both caches are cleared because the new item can change what GetFirstByTypes
			// returns.
			this.DestinationIndex.Clear();

			if (item.Source != null && item.Target != null)
			{
				RelationshipKey key = new RelationshipKey();
				key.SourceID = item.SourceID;
				key.TargetID = item.TargetID;
				// Runtime types are used, so a lookup must pass the exact derived types of the
				// relationship, source and target, not a base type.
				key.RelationshipType = item.GetType();
				key.SourceType = item.Source.GetType();
				key.TargetType = item.Target.GetType();
				// Name fields take Source.Name and Target.Name respectively.
				key.SourceName = item.Source.Name;
				key.TargetName = item.Target.Name;

				// TryAdd keeps the first bucket created when two threads race, so no entry is
				// lost.
				if (!TypeIndex.ContainsKey(key.GetByTypes()))
				{
					TypeIndex.TryAdd(key.GetByTypes(), new ConcurrentDictionary<Guid, T>());
				}
				// Indexer assignment replaces any entry with the same ID, so indexing an item
				// twice still leaves one entry per bucket.
				TypeIndex[key.GetByTypes()][item.ID] = item;

				if (!TypeIndex.ContainsKey(key.GetByIDs()))
				{
					TypeIndex.TryAdd(key.GetByIDs(), new ConcurrentDictionary<Guid, T>());
				}
				TypeIndex[key.GetByIDs()][item.ID] = item;

				if (!TypeIndex.ContainsKey(key.GetBySourceID()))
				{
					TypeIndex.TryAdd(key.GetBySourceID(), new ConcurrentDictionary<Guid, T>());
				}
				TypeIndex[key.GetBySourceID()][item.ID] = item;

				if (!TypeIndex.ContainsKey(key.GetByTargetID()))
				{
					TypeIndex.TryAdd(key.GetByTargetID(), new ConcurrentDictionary<Guid, T>());
				}
				TypeIndex[key.GetByTargetID()][item.ID] = item;

				// The names are read now; if they change later, Remove computes a different full
				// key.
				int fullKey = key.GetByFullKey();

				if (!TypeIndex.ContainsKey(fullKey))
				{
					TypeIndex.TryAdd(fullKey, new ConcurrentDictionary<Guid, T>());
				}
				TypeIndex[fullKey][item.ID] = item;


				// Added to the bag only after indexing; Remove takes items out of the bag again.
				base.Add(item); //item gets added to the bag
			}

		}

		/// <summary>
		/// Needs the same types and names as when the item was added: the five bucket reads use the
		/// indexer, which throws KeyNotFoundException when a bucket is missing, for example for an
		/// item never added. Items without a Source or a Target are ignored, and the caches then
		/// stay as they are.
		/// </summary>
		public new void Remove(T item)
		{
			if (item.Source != null && item.Target != null)
			{
				//clear the cache
				this.SourceIndex.Clear();
				this.DestinationIndex.Clear();

				RelationshipKey key = new RelationshipKey();
				key.SourceID = item.SourceID;
				key.TargetID = item.TargetID;
				key.RelationshipType = item.GetType();
				key.SourceType = item.Source.GetType();
				key.TargetType = item.Target.GetType();
				key.SourceName = item.Source.Name;
				key.TargetName = item.Target.Name;

				T result;

				TypeIndex[key.GetByTypes()].TryRemove(item.ID, out result);
				TypeIndex[key.GetByIDs()].TryRemove(item.ID, out result);
				TypeIndex[key.GetBySourceID()].TryRemove(item.ID, out result);
				TypeIndex[key.GetByTargetID()].TryRemove(item.ID, out result);
				TypeIndex[key.GetByFullKey()].TryRemove(item.ID, out result);

				// ConcurrentBag cannot remove a chosen item, so the bag is drained and each item
				// with a different ID is put back; every copy carrying the removed item's ID is
				// dropped.
				List<T> kept = new List<T>();
				while (base.TryTake(out result))
					if (result.ID != item.ID)
						kept.Add(result);
				foreach (var other in kept)
					base.Add(other);
			}
		}

		/// <summary>
		/// GetByEitherID returns a new list, so removing while looping over it is fine. A
		/// relationship from ID to itself appears twice, and the second Remove finds nothing left
		/// to take.
		/// </summary>
		public void RemoveAllSourceOrTarget(Guid ID)
		{
			List<T> objects = GetByEitherID(ID);
			foreach (var obj in objects)
				Remove(obj);
		}

		/// <summary>
		/// Returns a copy of the type bucket's values, or an empty list when no item has those
		/// three runtime types.
		/// </summary>
		public List<T> GetByTypes(Type RelationshipType, Type SourceType, Type TargetType)
		{
			RelationshipKey key = new RelationshipKey();
			key.RelationshipType = RelationshipType;
			key.SourceType = SourceType;
			key.TargetType = TargetType;

			return TypeIndex.ContainsKey(key.GetByTypes()) ? TypeIndex[key.GetByTypes()].Values.ToList() : new List<T>();
		}

		public List<T> GetByTypes(Type RelationshipType, Type SourceType, Type TargetType, Guid SenderObject)
		{
			RelationshipKey key = new RelationshipKey();
			key.RelationshipType = RelationshipType;
			key.SourceType = SourceType;
			key.TargetType = TargetType;

			int index = key.GetByTypes();
			// Narrows the type bucket to relationships whose source or target is SenderObject.
			return TypeIndex.ContainsKey(index) ? TypeIndex[index].Values.Where(o => o.SourceID.Equals(SenderObject) || o.TargetID.Equals(SenderObject)).ToList() : new List<T>();
		}

		/// <summary>
		/// Returns a relationship of the given types whose source is senderObject, or failing that
		/// whose target is. It returns default(T) when the types have no bucket or nothing matches.
		/// </summary>
		public T GetFirstByTypes(Type relationshipType, Type sourceType, Type targetType, Guid senderObject)
		{
			RelationshipKey key = new RelationshipKey()
			{
				RelationshipType = relationshipType,
				SourceType = sourceType,
				TargetType = targetType
			};

			int index = key.GetByTypes();
			ConcurrentDictionary<Guid, T> resultList = null;

			TypeIndex.TryGetValue(index, out resultList);

			if (resultList == null) return default(T);

			ConcurrentDictionary<Guid, T> sources;
			// Builds a SourceID map once per bucket until the next clear. TryAdd keeps the first
			// relationship met, and dictionary enumeration order is unspecified, so when several
			// relationships share a source, which one is kept is not defined.
			if (SourceIndex.TryGetValue(index, out sources) == false)
			{
				sources = new ConcurrentDictionary<Guid, T>();
				foreach (var item in resultList)
					sources.TryAdd(item.Value.SourceID, item.Value);
				SourceIndex[index] = sources;
			}


			ConcurrentDictionary<Guid, T> targets;
			// Same lazy build for TargetID, with the same first-one-wins rule.
			if (DestinationIndex.TryGetValue(index, out targets) == false)
			{
				targets = new ConcurrentDictionary<Guid, T>();
				foreach (var item in resultList)
					targets.TryAdd(item.Value.TargetID, item.Value);
				DestinationIndex[index] = targets;
			}

			T val;

			// A source match wins over a target match.
			if (sources.TryGetValue(senderObject, out val) == false)
				targets.TryGetValue(senderObject, out val);

			return val;
		}

		/// <summary>
		/// Returns the item in the bucket whose source and target IDs match; default(T) when none.
		/// </summary>
		public T GetByIDs(Guid SourceID, Guid TargetID)
		{
			RelationshipKey key = new RelationshipKey();
			key.SourceID = SourceID;
			key.TargetID = TargetID;

			return TypeIndex.ContainsKey(key.GetByIDs()) ? TypeIndex[key.GetByIDs()].Values.FirstOrDefault(o => o.SourceID.Equals(SourceID) && o.TargetID.Equals(TargetID)) : default(T);
		}

		public List<T> GetBySourceID(Guid SourceID)
		{
			RelationshipKey key = new RelationshipKey();
			key.SourceID = SourceID;

			// Returns a copy of the bucket's values, or null rather than an empty list when no
			// bucket exists, so callers must check for null.
			return TypeIndex.ContainsKey(key.GetBySourceID()) ? TypeIndex[key.GetBySourceID()].Values.ToList() : null;
		}

		public List<T> GetByTargetID(Guid TargetID)
		{
			RelationshipKey key = new RelationshipKey();
			key.TargetID = TargetID;

			// Same as GetBySourceID, using the target hash; null when there is no bucket.
			return TypeIndex.ContainsKey(key.GetByTargetID()) ? TypeIndex[key.GetByTargetID()].Values.ToList() : null;
		}

		public List<T> GetByEitherID(Guid ID)
		{
			RelationshipKey key = new RelationshipKey();
			key.SourceID = ID;
			key.TargetID = ID;

			// Unlike GetBySourceID and GetByTargetID, missing buckets give empty lists here, so
			// the result is never null; the two lists are concatenated, not merged.
			List<T> sources = TypeIndex.ContainsKey(key.GetBySourceID()) ? TypeIndex[key.GetBySourceID()].Values.ToList() : new List<T>();
			List<T> targets = TypeIndex.ContainsKey(key.GetByTargetID()) ? TypeIndex[key.GetByTargetID()].Values.ToList() : new List<T>();
			List<T> result = sources.Concat(targets).ToList();

			return result;
		}

		public List<T> GetByFullKey(Type RelationshipType, Type SourceType, Type TargetType, string SourceName, string TargetName)
		{
			RelationshipKey key = new RelationshipKey();
			key.RelationshipType = RelationshipType;
			key.SourceType = SourceType;
			key.TargetType = TargetType;
			key.SourceName = SourceName;
			key.TargetName = TargetName;

			int fullKey = key.GetByFullKey();

			// Case in the names does not matter because GetByFullKey upper-cases them; returns
			// null when there is no bucket.
			return TypeIndex.ContainsKey(fullKey) ? TypeIndex[fullKey].Values.ToList() : null;
		}

	}
}
