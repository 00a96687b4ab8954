using Newtonsoft.Json;
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RalroRex.Data_Model;
using RalroRex.Data_Model.Attributes;
using RalroRex.Diagrams;
using System.Reflection;
using RalroRex.Extensions;
using System.IO;

namespace RalroRex
{
    /// <summary>
    /// This class represents the base object that should be returned and consumed by the client
    /// </summary>
    [Serializable]
    public abstract class xObject : xTransport
    {
        /// <summary>
        /// Only the context-taking constructor sets this; the parameterless one leaves it null
        /// until Context is assigned.
        /// </summary>
        private xContext _context;

        /// <summary>
        /// Relationships serialised by rules of the class's own (see HasCustomSerialisationRules);
        /// none unless a class overrides it.
        /// </summary>
        public virtual IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            return new List<xRelationship>();
        }

        /// <summary>
        /// Creates a new instance of the clas Xobject, sets the timestamp of the instantiation
        /// </summary>
        public xObject()
        {
            // GenerateDate is only stamped here, so objects built through the context constructor
            // keep its default value.
            GenerateDate = DateTime.UtcNow;
        }

        /// <summary>
        /// Create a new x object that has no relationships. xContext passed by reference
        /// </summary>
        /// <param name="context"></param>
        public xObject(xContext context)
        {
            _context = context;
        }

        public virtual void PostCreationInitialize()
        {
            return;
        }

        [System.Xml.Serialization.XmlIgnore]
        [NonSearchable]
        public xContext Context
        {
            get
            {
                return _context;
            }
            set
            {
                _context = value;
            }
        }


        [System.Xml.Serialization.XmlIgnore]
        [NonSearchable]
        public IList<xRelationship> Relationships
        {
            get
            {
                // Without a context an object reports no relationships instead of throwing, which
                // lets the searches treat it as a leaf.
                if (Context != null)
                {
                    return this.Context.Relationships.GetByEitherID(this.ID);
                }
                else
                { return new List<xRelationship>(); }
            }
        }


        /// <summary>
        /// Generates a list of diagrams for the object
        /// </summary>
        /// <param name="ControlObjectsOn"></param>
        /// <param name="pShowExternalMappings"></param>
        /// <returns></returns>
        public virtual IList<Diagram> Diagrams(bool ControlObjectsOn = true, bool pShowExternalMappings = true)
        {
            return new List<Diagram>();
        }

        public virtual Diagram Diagram(int DiagramIndex, bool pControlObjectsOn = true)
        {
            return new Diagram("");
        }

        /// <summary>
        /// Hashvalue of relationships of the object long
        /// </summary>
        [NonSearchable]
        [CoreDefault(Order = 6, IsComparable = false, IsSearchable = false)]
        public UInt64 RelHashValue
        {
            get
            {
                return ValueUInt64("RelHashValue");
            }
            set
            {
                SetData("RelHashValue", value);
            }
        }


        /// <summary>
        /// Defines an arbitary list of name=>value pairs
        /// </summary>
        [NonSearchable]
        [CoreDefault(Order = 7, IsComparable = false, IsSearchable = false)]
        [System.Xml.Serialization.XmlIgnore]
        public Dictionary<string, string> Tags
        {
            get
            {
                Dictionary<string, string> d = new Dictionary<string, string>();

                // Attributes are keyed by UniqueName, so renaming an object detaches it from its
                // stored attribute values.
                IEnumerable<ModelAttribute> ObjectAttributes = from x in Context.Attributes where x.Key == UniqueName from a in x.Value select a;
                foreach (ModelAttribute atr in ObjectAttributes)
                {
                    FenletiaAttribute t;
                    // Attributes whose type ID is not in the dictionary are skipped; two
                    // attributes sharing a type name make Add throw.
                    Context.AttributeTypeDict.TryGetValue(atr.ObjectAttributeID, out t);

                    if (t != null)
                        d.Add(t.Name, atr.Value);

                }
                return d;

            }

        }



        /// <summary>
        /// Unique name of the exportable string property of a xObject - changing it will allow for renaming of objects
        /// </summary>
        [NonSearchable]
        [CoreDefault(IsComparable = false, IsSearchable = false)]
        public virtual string UniqueName
        {
            get
            {
                // An object given no unique name goes by its Name.
                string s = ValueString("UniqueName");
                return string.IsNullOrEmpty(s) ? this.Name : s;
            }
            set
            {
                SetData("UniqueName", value);
            }
        }

        public virtual void setUniqueName(string UniqueName)
        {
            this.UniqueName = UniqueName;
        }

        public static xObject CreateClass(string type)
        {
            // Any failure to resolve or construct the type, including a type without a
            // parameterless constructor or one that is not an xObject, yields null.
            try
            {
                Type tType = TypesFactory.ResolveType(type);

                return (xObject)Activator.CreateInstance(tType);
            }
            catch (System.Exception)
            {

                return null;
            }
        }

        /// <summary>
        /// Create a new relationship instance given a relationship type and a target
        /// </summary>
        /// <param name="t"></param>
        /// <param name="o"></param>
        /// <returns></returns>
        public xRelationship AddRelationship(Type t, xObject o)
        {
            xRelationship r = null;
            // The relationship is only created when both the target and the type are given;
            // otherwise null is returned and nothing is added.
            if (this != null && o != null && t != null)
            {

                // This object needs a non-null Context for the ContextID line below.
                r = NewRelationship(t);

                //Set the Source & Target

                r.Source = this;
                r.Target = o;
                r.ContextID = this.Context.ID;

                this.Context.Relationships.Add(r);
            }
            return r;
        }


        /// <summary>
        /// Create a new relationship instance given a relationship type and a target
        /// </summary>
        /// <param name="t"></param>
        /// <param name="o"></param>
        /// <returns></returns>
        public xRelationship AddRelationship(Type t, xObject o, bool UserDefined)
        {
            xRelationship r = null;
            if (this != null && o != null && t != null)
            {

                r = NewRelationship(t);

                //Set the Source & Target

                r.Source = this;
                r.Target = o;
                r.ContextID = this.Context.ID;
                r.UserDefined = UserDefined;
                this.Context.Relationships.Add(r);
            }
            return r;
        }

        /// <summary>
        /// An instance of relationship type t made with its context constructor (TM1's take the
        /// Model), or, for a type that has none, its parameterless one with Context set after.
        /// </summary>
        private xRelationship NewRelationship(Type t)
        {
            xRelationship r;
            try
            {
                r = (xRelationship)Activator.CreateInstance(t, this.Context);
            }
            catch (MissingMethodException)
            {
                r = (xRelationship)Activator.CreateInstance(t);
            }
            if (r.Context == null) r.Context = this.Context;
            return r;
        }

        /// <summary>
        /// Returns a boolean indicating whether the relationship of the given type already exists
        /// </summary>
        /// <param name="t"></param>
        /// <param name="Target"></param>
        /// <returns></returns>
        public bool RelationshipExists(Type t, xObject Target)
        {
            // Matching is by type and trimmed, case-insensitive name rather than by ID, so a
            // differently cased or padded name still counts as existing.
            var ExistingRelationshipQuery = (from d in Context.Relationships where d.Source.GetType() == this.GetType() && string.Compare(d.Source.Name.Trim(), this.Name.Trim(), true) == 0 && d.GetType() == t && d.Target.GetType() == Target.GetType() && string.Compare(d.Target.Name.Trim(), Target.Name.Trim(), true) == 0 select d);
            return ExistingRelationshipQuery.Any();
        }

        /// <summary>
        /// This function will return the first direct target with the specified kind
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public T GetRelationshipTarget<T>() where T : xObject
        {
            // Only relationships from this object count, not those that point at it.
            return (from r in this.Relationships where r.Target.GetType() == typeof(T) && (object)r.Source == (object)this select (T)r.Target).FirstOrDefault();
        }


        /// <summary>
        /// Indicates that this object has complex serialisation rules and that it'll be serailised from the call GetRelationshipsWithCustomSerialisationRules()
        /// </summary>
        [NonSearchable]
        public bool HasCustomSerialisationRules { get; set; }

        
        
        /// <summary>
        /// Generates the relative path of the objects source for the purpose of generating a deployment build
        /// </summary>
        /// <returns></returns>
        public virtual string GetFilePathForDeployment()
        {
            throw new System.Exception("Not a valid type for deployment planninng");
        }

        public static new xObject CreateFromDataRow(xContext context, DataRow dr)
        {
            // A failed row conversion leaves obj null, and setting Context then throws.
            xObject obj = CreateClass<xObject>(dr);
            obj.Context = context;
            return obj;

        }

        /// <summary>
        /// Converts a table of with rows and columns into a list of object
        /// </summary>
        /// <param name="context"></param>
        /// <param name="dt"></param>
        /// <returns></returns>
        public static IList<xObject> CreateFromDataTable(xContext context, System.Data.DataTable dt)
        {
            // Capacity is preset to the row count; the result keeps row order.
            IList<xObject> objects = new List<xObject>(dt.Rows.Count);
            foreach (DataRow item in dt.Rows)
            {
                objects.Add(CreateFromDataRow(context, item));
            }

            return objects;
        }


        /// <summary>
        /// Generates a typed dataset from the list of attributes
        /// </summary>
        /// <param name="dataSetName"></param>
        /// <returns></returns>
        public DataSet DataSet(string dataSetName = "")
        {
            DataSet ds;
            if (string.IsNullOrEmpty(dataSetName))
            {
                ds = new DataSet();
            }
            else
            {
                ds = new DataSet(dataSetName);
            }
            ds.Tables.Add(GetDataTableObject(this));

            return ds;
        }

        public string ToXml()
        {
            try
            {
                DataSet ds = DataSet(Name);
                return ds.GetXml();

            }
            catch (Exception)
            {

                throw;
            }
        }

        public static T FromXML<T>(string ObjectXML) where T : xObject
        {
            try
            {
                DataSet dsInput = new DataSet();
                StringReader sr = new StringReader(ObjectXML);

                dsInput.ReadXml(sr);

                // Only the first row of the first table is read; empty XML or an empty table
                // throws.
                return CreateClass<T>(dsInput.Tables[0].Rows[0]);
            }
            catch (Exception)
            {
                throw;
            }
        }

        /// <summary>
        /// Returns types which support serialisation of xObject called by serializer
        /// </summary>
        /// <returns></returns>
        public IEnumerable<Type> GetKnownTypesAux()
        {
            return TypesFactory.GetDerivedTypes(typeof(xObject));
        }

        #region Algorithmic

        /// <summary>
        /// Creates a hash of the relationship status in order to detect visible changes without recursively searching
        /// </summary>
        /// <returns></returns>
        public UInt64 GetRelHashStatus()
        {
            try
            {
                // Only comparable relationships count, and names are lower-cased and the strings
                // sorted, so order and name case do not change the hash.
                var relationshipKeys = (from rel in Relationships where rel.MetaData.IsComparable == true select string.Concat(rel.LogicalName.ToString(), rel.Source.LogicalName.ToString(), rel.Source.Name.ToLower(), rel.Target.LogicalName.ToString(), rel.Target.Name.ToLower())).OrderBy(x => x);
                // With no comparable relationships the hashed string is empty, so every such
                // object gets the same value.
                string ValueToHash = string.Join(string.Empty, relationshipKeys);
                return CalculateHash(ValueToHash);
            }
            catch (Exception)
            {

                throw;
            }
        }
        #endregion

        public bool IsValid()
        {
            // All checks run with no early exit; any one failing makes the object invalid.
            bool IsValid = true;

            if (string.IsNullOrWhiteSpace(this.LogicalName))
                IsValid = false;

            if (string.IsNullOrWhiteSpace(this.BaseLogicalName))
                IsValid = false;

            if (Context == null)
                IsValid = false;



            return IsValid;
        }


        [NonSearchable]
        public virtual string ContextNodeStyle { get { return string.Empty; } set { string a = value; } }

        public IEnumerable<T> GetRelationshipsOfType<T>() where T : xRelationship
        {
            return from r in Relationships
                   where r.GetType() == typeof(T)
                   select (T)r;
        }

        public IEnumerable<T> GetRelationshipsTargetOfType<T>() where T : xObject
        {
            return from r in Relationships
                   where r.Target.GetType() == typeof(T)
                   select (T)r.Target;
        }

        /// <summary>
        /// Based on the actual DFS Algorithm.  
        /// 
        /// Parameters are:
        /// 
        /// MaxDepth - a max depth for which the traversal should stop at. For instance a MaxDepth of 1 will just return the immediate children.
        /// TraverseChildrenOfSolution - indicates if the algorith should continue searching past the depth of the object type we are searching for
        /// so, for instance if we want to find Dashboards at level 2 deep, but they themselves - Dashboards may contain Dashboards, should we continue searching deeper
        /// for further level Dashboards - The search is based upon unique relationships, and so will search any object type not just the root
        /// VisitedDictionary - allows the method to retain info about the logic - i.e. how many degrees an object is away from the orginal object the traversal begun from.
        /// 
        /// Relationships may be non cyclic, so we track by hash of GUDIDs
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="maxDepth"></param>
        /// <param name="traverseChildrenOfSolution"></param>
        /// <param name="visitedDictionary"></param>
        /// <returns></returns>
        public IEnumerable<T> DfsGetChildrenOfType<T>(int maxDepth = 16, bool traverseChildrenOfSolution = false, Dictionary<Guid, int> visitedDictionary = null) where T : xObject
        {
            // A depth limit and the shortest depth recorded per ID bound the walk; a node seen
            // again is expanded again only when reached by a shorter path.
            List<T> result = new List<T>(); // to be returned
            Stack<xObject> stack = new Stack<xObject>(); // used a pushdown stack for algorithm
            if (visitedDictionary == null)
            {
                // dictionary to track if object already existsurn result
                visitedDictionary = new Dictionary<Guid, int>();
            }

            // The indexer rather than Add is used so a caller-supplied dictionary that already
            // holds this ID does not throw.
            visitedDictionary[this.ID] = 0; // start at 0 depth
            stack.Push(this);

            while (stack.Any())
            {
                // Take the node from the top of the stack
                xObject thisItem = stack.Pop();

                // Nodes exactly at maxDepth are not expanded; with maxDepth 1 only the root's
                // direct targets are read. A maxDepth of 0 stops at the root and returns nothing.
                if (visitedDictionary[thisItem.ID] == maxDepth)
                {
                    continue;
                }

                // find all its local relationships
                foreach (xRelationship xRelationship in thisItem.Relationships)
                {
                    // if the relationship source is this object - we've gone down the tree
                    if (xRelationship.SourceID.Equals(thisItem.ID))
                    {
                        // if the child object is the same type as what we're searching for, add it
                        if (xRelationship.Target.LogicalName.Equals(typeof(T).FullName))
                        {

                            // Don't add any duplicates
                            if (!visitedDictionary.ContainsKey(xRelationship.TargetID))
                                result.Add((T)xRelationship.Target);

                            // By default, once we've reached the object type we are searching for
                            // we do not continue from this level onwards - as our object tyep might cascade
                            // to more of the same tyep.  However, in some circumstances, we want to continue
                            // searching until we find something else
                            if (traverseChildrenOfSolution)
                            {
                                // Depth of node is the depth of the Search Object plus this iteration of the search;
                                // a node is pushed again only when reached by a shorter path
                                int targetDepth = visitedDictionary[thisItem.ID] + 1;
                                if (!visitedDictionary.ContainsKey(xRelationship.TargetID) || targetDepth < visitedDictionary[xRelationship.TargetID])
                                {
                                    stack.Push(xRelationship.Target);
                                    visitedDictionary[xRelationship.TargetID] = targetDepth;
                                }

                            }
                            else if (!visitedDictionary.ContainsKey(xRelationship.TargetID))
                                visitedDictionary.Add(xRelationship.TargetID, visitedDictionary[thisItem.ID] + 1);

                        }
                        else
                        {
                            // Depth of node is the depth of the Search Object plus this iteration of the search;
                            // a node is pushed again only when reached by a shorter path
                            int targetDepth = visitedDictionary[thisItem.ID] + 1;
                            if (!visitedDictionary.ContainsKey(xRelationship.TargetID) || targetDepth < visitedDictionary[xRelationship.TargetID])
                            {
                                // We're going down the tree until we find our object, so add it to the stack
                                stack.Push(xRelationship.Target);
                                visitedDictionary[xRelationship.TargetID] = targetDepth;
                            }
                        }

                    }

                    else // we are looking at the alternative, is current source is the target, we need to go back up and then down
                        continue;
                }

            }

            return result;
        }

        /// <summary>
        /// BFS Search for Children of the object that matches a certain object type - using variable Algorithm logic - 
        /// not subject to stack overflow
        /// 
        /// Parameters are:
        /// 
        /// MaxDepth - a max depth for which the traversal should stop at. For instance a MaxDepth of 1 will just return the immediate children.
        /// TraverseChildrenOfSolution - indicates if the algorith should continue searching past the depth of the object type we are searching for
        /// so, for instance if we want to find Dashboards at level 2 deep, but they themselves - Dashboards may contain Dashboards, should we continue searching deeper
        /// for further level Dashboards
        /// VisitedDictionary - allows the method to retain info about the logic - i.e. how many degrees an object is away from the orginal object the traversal begun from.
        /// 
        /// Since relationships are not unique, the child items are tracked by GUID, and visited once only to avoid cyclic loops
        /// 
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="maxDepth"></param>
        /// <param name="traverseChildrenOfSolution"></param>
        /// <param name="visitedDictionary"></param>
        /// <returns></returns>
        public IEnumerable<T> BfsGetChildrenOfType<T>(int maxDepth = 16, bool traverseChildrenOfSolution = false, Dictionary<Guid, int> visitedDictionary = null) where T : xObject
        {
            List<T> result = new List<T>();
            Queue<xObject> queue = new Queue<xObject>();

            if (visitedDictionary == null)
            {
                visitedDictionary = new Dictionary<Guid, int>();
            }

            // Add throws if the caller's dictionary already contains this ID.
            visitedDictionary.Add(this.ID, 0);
            queue.Enqueue(this);

            while (queue.Any())
            {
                // Take the node from the top of the stack
                xObject thisItem = queue.Dequeue();

                if (visitedDictionary[thisItem.ID] == maxDepth)
                {
                    continue;
                }

                // find all its local relationships
                foreach (xRelationship xRelationship in thisItem.Relationships)
                {
                    // A target is marked visited when queued, so every object is queued and
                    // returned at most once, which breaks cycles.
                    if (visitedDictionary.ContainsKey(xRelationship.TargetID))
                    {
                        /// Already visited
                        continue;
                    }

                    if (xRelationship.SourceID.Equals(thisItem.ID))
                    {
                        // A matching target is marked visited whether or not it is queued, so it is
                        // returned only once.
                        if (xRelationship.Target.LogicalName.Equals(typeof(T).FullName))
                        {
                            // Don't add any duplicates
                            if (!visitedDictionary.ContainsKey(xRelationship.TargetID))
                                result.Add((T)xRelationship.Target);

                            // By default, once we've reached the object type we are searching for
                            // we do not continue from this level onwards - as our object tyep might cascade
                            // to more of the same tyep.  However, in some circumstances, we want to continue
                            // searching until we find something else

                            if (traverseChildrenOfSolution)
                            {
                                queue.Enqueue(xRelationship.Target);
                                visitedDictionary.Add(xRelationship.TargetID, visitedDictionary[thisItem.ID] + 1);
                            }
                            else
                                visitedDictionary.Add(xRelationship.TargetID, visitedDictionary[thisItem.ID] + 1);

                        }
                        else
                        {
                            queue.Enqueue(xRelationship.Target);
                            visitedDictionary.Add(xRelationship.TargetID, visitedDictionary[thisItem.ID] + 1);
                        }
                    }
                }

            }

            return result;
        }
        /// <summary>
        /// Traverses children (Non BFS - i.e. can crawl too deep)
        /// </summary>
        /// <param name="maxDepth"></param>
        /// <param name="visitedDictionary"></param>
        /// <returns></returns>
        public IEnumerable<xObject> DfsGetChildren(int maxDepth = 16, Dictionary<Guid, int> visitedDictionary = null)
        {
            List<xObject> result = new List<xObject>(); // to be returned
            Stack<xObject> stack = new Stack<xObject>(); // used a pushdown stack for algorithm
            if (visitedDictionary == null)
            {
                // dictionary to track if object already existsurn result
                visitedDictionary = new Dictionary<Guid, int>();
            }

            visitedDictionary[this.ID] = 0; // start at 0 depth
            stack.Push(this);

            while (stack.Any())
            {
                // Take the node from the top of the stack
                xObject thisItem = stack.Pop();

                if (visitedDictionary[thisItem.ID] == maxDepth)
                {
                    continue;
                }

                // find all its local relationships
                foreach (xRelationship xRelationship in thisItem.Relationships)
                {
                    // if the relationship source is this object - we've gone down the tree
                    if (xRelationship.SourceID.Equals(thisItem.ID))
                    {
                        // A target is reported only the first time it is seen, and is pushed again
                        // only when reached by a shorter path.
                        if (!visitedDictionary.ContainsKey(xRelationship.TargetID))
                            result.Add(xRelationship.Target);

                        // Depth of node is the depth of the Search Object plus this iteration of the search
                        int targetDepth = visitedDictionary[thisItem.ID] + 1;
                        if (!visitedDictionary.ContainsKey(xRelationship.TargetID) || targetDepth < visitedDictionary[xRelationship.TargetID])
                        {
                            // We're going down the tree until we find our object, so add it to the stack
                            stack.Push(xRelationship.Target);
                            visitedDictionary[xRelationship.TargetID] = targetDepth;
                        }


                    }

                    else // we are looking at the alternative, is current source is the target, we need to go back up and then down
                        continue;
                }


            }

            return result;
        }


        /// <summary>
        /// Traverses children avoiding cyclic, avoids infinite loops.  BFS
        /// </summary>
        /// <param name="maxDepth"></param>
        /// <param name="visitedDictionary"></param>
        /// <returns></returns>
        public IEnumerable<xObject> BfsGetChildren(int maxDepth = 16, Dictionary<Guid, int> visitedDictionary = null)
        {
            List<xObject> result = new List<xObject>();
            Queue<xObject> queue = new Queue<xObject>();

            if (visitedDictionary == null)
            {
                visitedDictionary = new Dictionary<Guid, int>();
            }

            visitedDictionary.Add(this.ID, 0);
            queue.Enqueue(this);

            while (queue.Any())
            {
                // Take the node from the top of the stack
                xObject thisItem = queue.Dequeue();

                if (visitedDictionary[thisItem.ID] == maxDepth)
                {
                    continue;
                }

                // find all its local relationships
                foreach (xRelationship xRelationship in thisItem.Relationships)
                {
                    // Relationships pointing back at an already visited source are dropped here,
                    // before the direction check.
                    if (visitedDictionary.ContainsKey(xRelationship.TargetID))
                    {
                        /// Already visited
                        continue;
                    }

                    if (xRelationship.SourceID.Equals(thisItem.ID))
                    {
                        // Don't add any duplicates
                        if (!visitedDictionary.ContainsKey(xRelationship.TargetID))
                            result.Add(xRelationship.Target);

                        queue.Enqueue(xRelationship.Target);
                        visitedDictionary.Add(xRelationship.TargetID, visitedDictionary[thisItem.ID] + 1);

                    }
                }


            }

            return result;
        }

        public xObject GetParent()
        {
            xObject parent = null;


            // Hacky, but we retain control
            PropertyInfo SearchProperty = this.GetType().GetProperty("Search", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            if (SearchProperty != null)
            {
                parent = (xObject)SearchProperty.GetValue(this);
            }



            PropertyInfo ParentProperty = this.GetType().GetProperty("Parent", BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance | BindingFlags.Static);
            if (ParentProperty != null && parent == null)
            {
                parent = (xObject)ParentProperty.GetValue(this);
            }


            return parent;
        }

        public List<xObject> GetAncestry()
        {
            List<xObject> ancestry = new List<xObject>() { this };

            xObject current = this;

            // The loop ends when an ancestor lacks a Parent property or GetParent returns null.
            while (current != null && current.HasProperty("Parent"))
            {
                xObject parent = current.GetParent();
                current = parent;

                if (parent != null)
                    ancestry.Add(parent);
            }

            return ancestry;
        }
    }
}
