/*
 * An abstract context holds a model: a collection of objects, a collection of relationships
 * between them, and a lookup from lower-cased source file to object. Objects and relationships
 * enter through AddObject and AddRelationship, which stamp each one with a back-reference to this
 * context and its ID. The context converts to and from a DataSet in two layouts: three fixed
 * tables (context, objects, relationships) or one table per logical name. XML export and import go
 * through those DataSets. Hashing methods fingerprint the relationship set and each comparable
 * object, filling HashValue and RelHashValue.
 */
using System.ComponentModel.DataAnnotations;
using System.Xml.Serialization;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.Serialization;
using System.Web;
using System.Data;
using System.Text;
using System.Threading.Tasks;
using System.Collections.Concurrent;

using System.IO;
using System.Web.UI;
using System.Security;
using System.Security.Cryptography;
using System.Diagnostics;
using System.Collections;

using RalroRex.Data_Model.Collections;
using Newtonsoft.Json.Linq;
using Newtonsoft.Json;
using System.Runtime.Serialization.Formatters.Binary;

namespace RalroRex
{
    /// <summary>
    /// The Boolean, Guid and string properties below keep no backing fields; they read and write
    /// named values through ValueBoolean, ValueGuid, ValueString and SetData, keyed by the
    /// property's own name.
    /// </summary>
    [Serializable]
    [DataContract]
    public abstract class xContext : xTransport, IDataTable
    {
        [XmlIgnore]
        [Editable(false)]
        public List<xProperty> _properties { get; set; }

        [XmlIgnore]
        [Editable(false)]
        private List<xObject> _objects { get; set; }

        [XmlIgnore]
        [Editable(false)]
        private List<xRelationship> _relationships { get; set; }

        /// <summary>
        /// Maps a lower-cased SourceFile value to the first object cached for it; in this class it
        /// is filled by AddObject with addToFileCache set and read by GetObject(string
        /// SourceFileName).
        /// </summary>
        [Editable(false)]
        public Dictionary<string, xObject> FileParsingCache { get; set; }

        [Editable(false)]
        private Boolean _includeUserDefinedRel = false;

        /// <summary>
        /// Creates empty collections and sets ContextID to this instance's own ID, so a context
        /// refers to itself; Attributes and AttributeTypeDict are not created here and stay null
        /// until assigned.
        /// </summary>
        public xContext()
        {
            Objects = new xList<xObject>();
            Relationships = new xListRel<xRelationship>();
            ContextID = ID;
            FileParsingCache = new Dictionary<string, xObject>();
        }

        /// <summary>
        /// Same setup as the parameterless constructor, but the given id goes to the base first, so
        /// ContextID takes that value.
        /// </summary>
        public xContext(Guid id) : base(id)
        {
            Objects = new xList<xObject>();
            Relationships = new xListRel<xRelationship>();
            ContextID = ID;
            FileParsingCache = new Dictionary<string, xObject>();
        }

        /// <summary>
        /// Represents the Model Object collection within the Context.
        /// The list contains models as a collection of objects.
        /// </summary>
        [XmlIgnore]
        [Editable(false)]
        public xList<xObject> Objects { get; set; }

        /// <summary>
        /// Represents the Model Relationship collection within the Context.
        /// The list contains models as a collection of relationships.
        /// </summary>
        [XmlIgnore]
        [Editable(false)]
        public xListRel<xRelationship> Relationships { get; set; }

        /// <summary>
        /// A collection of Attribute -> TypeIDs and ObjectIDs
        /// </summary>
        [Editable(false)]
        public Dictionary<string, List<RalroRex.Data_Model.Attributes.ModelAttribute>> Attributes { get; set; }

        /// <summary>
        /// A collection of Attribute -> TypeIDs and the Attribute which declares the type
        /// </summary>
        [Editable(false)]
        public Dictionary<Guid, RalroRex.Data_Model.Attributes.FenletiaAttribute> AttributeTypeDict { get; set; }


        [CoreDefault(IsComparable = false)]
        public Boolean IncludeUserDefinedVariables
        {
            get { return this.ValueBoolean("IncludeUserDefinedVariables"); }
            set { this.SetData("IncludeUserDefinedVariables", value); }
        }

        [CoreDefault(IsComparable = false)]
        public Boolean RequiresSpecialPermissions
        {
            get { return this.ValueBoolean("RequiresSpecialPermissions"); }
            set { this.SetData("RequiresSpecialPermissions", value); }
        }

        [CoreDefault(IsComparable = false)]
        public Guid ConnectionID
        {
            get { return this.ValueGuid("ConnectionID"); }
            set { this.SetData("ConnectionID", value); }
        }

        /// <summary>
        /// UpdateHashValues does not assign this value on the context itself; only objects get
        /// their RelHashValue set there.
        /// </summary>
        [NonSearchable()]
        [CoreDefault(Order = 6, IsComparable = false, IsSearchable = false)]
        public string RelHashValue
        {
            get { return this.ValueString("RelHashValue"); }
            set { this.SetData("RelHashValue", value); }
        }

        /// <summary>
        /// When addToFileCache is true, the object's SourceFile entry and its Value must be
        /// present, since both are dereferenced to build the key; a key already cached keeps its
        /// first object, so a second object from the same file still goes into Objects but not into
        /// the cache.
        /// </summary>
        public void AddObject(xObject o, Boolean addToFileCache = false)
        {
            if (addToFileCache)
            {
                String cacheKeyToLower = o.GetData("SourceFile").Value.ToString().ToLower();
                if (!FileParsingCache.ContainsKey(cacheKeyToLower))
                {
                    FileParsingCache.Add(cacheKeyToLower, o);
                }
            }

            // Context and ContextID are set before the object joins Objects, tying it to this
            // context.
            o.Context = this;
            o.ContextID = this.ID;
            Objects.Add(o);
        }

        /// <summary>
        /// Passes false for every object, so objects added in bulk cannot be found by
        /// GetObject(string SourceFileName) unless they were also cached through AddObject.
        /// </summary>
        public void AddObjects(IList<xObject> ObjectList)
        {
            for (int i = 0; i < ObjectList.Count; i++)
            {
                AddObject(ObjectList[i], false);
            }
        }

        public void AddRelationship(xRelationship r)
        {
            r.Context = this;
            r.ContextID = this.ID;
            Relationships.Add(r);
        }
        /// <summary>
        /// Walks the sequence by position with Count() and ElementAt, so it is enumerated again for
        /// each element.
        /// </summary>
        public void AddRelationships(IEnumerable<xRelationship> RelationshipList)
        {
            for (int i = 0; i < RelationshipList.Count(); i++) AddRelationship(RelationshipList.ElementAt(i));
        }

        /// <summary>
        /// Relationships are removed by the object's ID first, and only then is the object taken
        /// out of Objects.
        /// </summary>
        public void RemoveObject(xObject o)
        {
            Relationships.RemoveAllSourceOrTarget(o.ID);

            Objects.Remove(o);
        }

        public xObject GetObject(Guid id)
        {
            return Objects.GetByID(id);
        }

        /// <summary>
        /// Get an xObject where Name=Name and Type=Type
        /// NOW TAKES Type into consideration, so compacts objects by Type Name
        /// if a Type is not provided then it will return the first Name.
        /// </summary>
        /// <param name="Name">Name of the Object</param>
        /// <returns></returns>
        public xObject GetObject(string Name, string Type = null)
        {
            // With a null, empty or whitespace type, names match ignoring case and every space on
            // both sides, so "Order Line" matches "orderline", and the first match in Objects
            // wins.
            if (String.IsNullOrWhiteSpace(Type))
                return Objects.FirstOrDefault(o => string.Compare(o.Name.Replace(" ", string.Empty), Name.Replace(" ", string.Empty), ignoreCase: true) == 0);
            else
            {
                // A type name that TypesFactory cannot resolve returns null without any search by
                // name.
                var T = TypesFactory.ResolveType(Type);
                if (T != null)
                    return Objects.GetByTypeName(T, Name);
                else
                    return null;                
            }
        }

        /// <summary>
        /// A call with a single string argument binds to this overload rather than the name lookup
        /// above, because C# prefers the candidate that needs no default argument; to search by
        /// name with no type, pass the type argument explicitly.
        /// </summary>
        public xObject GetObject(string SourceFileName)
        {
            // Lower-cased to match the key form AddObject stores, so the lookup ignores the case
            // of the file name.
            String cacheKey = SourceFileName.ToLower();
            if (FileParsingCache.ContainsKey(cacheKey))
            {
                return FileParsingCache[cacheKey];
            }

            return null;
        }

        /// <summary>
        /// Returns an instance of the requested T model object and name
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="ObjectName"></param>
        /// <returns></returns>
        public T GetObject<T>(String ObjectName) where T : xObject
        {
            // GetByTypeName receives typeof(T), and its result is cast to T.
            return (T)this.Objects.GetByTypeName(typeof(T), ObjectName);
        }

        /// <summary>
        /// Any exception from GetObjectsByType is written to the console and null is returned, so
        /// callers must handle null as well as an empty list.
        /// </summary>
        public List<T> GetObjects<T>() where T : xObject
        {
            try
            {
                return Objects.GetObjectsByType<T>();
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex.Message);
                return null;
            }
        }

        /// <summary>
        /// This returns the target of every relationship whose source has the given id and whose
        /// target's runtime type is exactly T, and subclasses of T are not included.
        /// </summary>
        public List<T> GetRelationshipTarget<T>(Guid id) where T : xObject
        {

            return Relationships
                .Where(r => r.Source.ID == id && r.Target.GetType() == typeof(T))
                .Select(r => r.Target)
                .Cast<T>()
                .ToList<T>();
        }
        /// <summary>
        /// Mirror of GetRelationshipTarget: returns the sources of relationships whose target has
        /// the given id, keeping only sources whose exact runtime type is T.
        /// </summary>
        public List<T> GetRelationshipSource<T>(Guid id) where T : xObject
        {

            return Relationships
                .Where(r => r.Target.ID == id && r.Source.GetType() == typeof(T))
                .Select(r => r.Source)
                .Cast<T>()
                .ToList<T>();
        }

        /// <summary>
        /// Return this Context as a Datatable
        /// </summary>
        /// <param name="IncludeData">If true then include property values.</param>
        /// <returns></returns>
        public DataTable ToDataTable(bool IncludeData = true)
        {
            // Builds a one-row table from this context alone through xTransport.GetDataTable.
            return xTransport.GetDataTable<xContext>(new List<xContext>() { this });
        }


        public object FromDataRow(DataRow row)
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Always produces three tables in this order: context (one row), all objects, all
        /// relationships. FromDataset reads Tables[0], [1] and [2] and depends on that order. An
        /// empty name leaves the DataSet's default name.
        /// </summary>
        public DataSet DataSet(string dataSetName = "", DataSetSettings Settings = null)
        {
            DataSet dataSet;

            if (Settings == null)
            {
                
                dataSet = string.IsNullOrEmpty(dataSetName) ? new DataSet() : new DataSet(dataSetName);
                dataSet.Tables.Add(xTransport.GetDataTable<xContext>(new List<xContext>() { this }));
                dataSet.Tables.Add(xTransport.GetDataTable<xObject>(Objects));
                dataSet.Tables.Add(xTransport.GetDataTable<xRelationship>(Relationships));
            }
            else
            {
                dataSet = string.IsNullOrEmpty(dataSetName) ? new DataSet() : new DataSet(dataSetName);
                dataSet.Tables.Add(xTransport.GetDataTable<xContext>(new List<xContext>() { this }, Sanitised: Settings.Sanitised));
                dataSet.Tables.Add(xTransport.GetDataTable<xObject>(Objects, Sanitised: Settings.Sanitised));
                dataSet.Tables.Add(xTransport.GetDataTable<xRelationship>(Relationships, Sanitised: Settings.Sanitised));
            }
            return (dataSet);
        }

        /// <summary>
        /// Options for DataSet and DataSetByType; Sanitised starts as false, and ToXMLOutput sets
        /// it to true.
        /// </summary>
        public class DataSetSettings
        {
            public DataSetSettings()
            {
                this.Sanitised = false;
            }

            public bool Sanitised { get; set; }
        }


        /// <summary>
        /// Unlike DataSet, includes only objects and relationships whose MetaData.PersistObject is
        /// true, with one table per LogicalName after a leading context table; FromDatasetByTypes
        /// reads this layout back.
        /// </summary>
        public DataSet DataSetByType(string dataSetName = "", DataSetSettings Settings = null)
        {
            Boolean SanitisedValues = false;
            if (Settings != null)
            {
                SanitisedValues = Settings.Sanitised;
            }

            DataSet dataSet = string.IsNullOrEmpty(dataSetName) ? new DataSet() : new DataSet(dataSetName);

            var contextTable = GetDataTableObject<xContext>(this, this.GetType().ToString());
            contextTable.Prefix = "context";
            dataSet.Tables.Add(contextTable);
            
            // Grouping by LogicalName gives one table per logical name, and every group has at
            // least one member, so Rows[0] below always exists; for example, three persisted
            // objects with LogicalName X make one three-row table.
            List<DataTable> tableGroupsObject = Objects
                .Where(t => t.MetaData.PersistObject)
                .GroupBy(row => row.LogicalName)
                .Select(g => xTransport.GetDataTable<xObject>(g.ToList<xObject>(), Sanitised: SanitisedValues))
                .ToList();

            for (var i = 0; i < tableGroupsObject.Count; i++)
            {
                // DataSet.Tables.Add throws when a table with the same name is already present, so
                // an object and a relationship sharing a LogicalName cannot both be exported.
                var newTable = tableGroupsObject[i];
                //need to resolve the table name from the logical name - so that we can have serialize names and planguage names
                newTable.TableName = newTable.Rows[0].Field<String>("LogicalName");
                // The prefix marks the table's role, but FromDatasetByTypes sorts tables by their
                // BaseLogicalName column rather than by this prefix.
                newTable.Prefix = "object";
                dataSet.Tables.Add(newTable);
            }

            List<DataTable> tableGroupsRelationship =
              Relationships
                .Where(t => t.MetaData.PersistObject)
                .GroupBy(row => row.LogicalName)
                .Select(g => xTransport.GetDataTable<xRelationship>(g.ToList<xRelationship>(), Sanitised: SanitisedValues))
                .ToList();

            for (var i = 0; i < tableGroupsRelationship.Count; i++)
            {
                var newTable = tableGroupsRelationship[i];
                //need to resolve the table name from the logical name - so that we can have serialize names and planguage names
                newTable.TableName = newTable.Rows[0].Field<String>("LogicalName");
                newTable.Prefix = "relationship";
                dataSet.Tables.Add(newTable);
            }

            return (dataSet);
        }

        /// <summary>
        /// Expects the three-table layout from DataSet; an empty dataset or context table throws on
        /// indexing. The casts require CreateFromDataTable to return xList and xListRel instances.
        /// Collections are assigned directly, so the file cache is not filled.
        /// </summary>
        public static T FromDataset<T>(DataSet ds) where T : xContext
        {
            var context = CreateClass<T>(ds.Tables[0].Rows[0]);
            context.Objects = (xList<xObject>)xObject.CreateFromDataTable(context, ds.Tables[1]);
            context.Relationships = (xListRel<xRelationship>)xRelationship.CreateFromDataTable(context, ds.Tables[2]);
            return (context);
        }

        /// <summary>
        /// Returns null when there are no tables, the first table has no rows, or no table's first
        /// row has a BaseLogicalName of RALROREX.XCONTEXT. Apart from that first-table check, table
        /// order does not matter.
        /// </summary>
        public static T FromDatasetByTypes<T>(DataSet ds) where T : xContext
        {
            T context;

            context = null;

            if (ds.Tables.Count > 0)
            {
                if (ds.Tables[0].Rows.Count != 0)
                {
                    var allTables = new List<DataTable>();
                    DataTable contextTable = null;

                    IList<DataTable> allObjectTables = new List<DataTable>();
                    IList<DataTable> allRelTables = new List<DataTable>();


                    for (int i = 0; i < ds.Tables.Count; i++)
                    {
                        DataTable dt = ds.Tables[i];
                        // Tables with no rows are skipped, since their role is read from the first
                        // row; if several tables qualify as the context table, the last one wins.
                        if (dt.Rows.Count > 0)
                        {                       
                            if (String.Compare(dt.Rows[0].Field<String>("BaseLogicalName"), "RALROREX.XCONTEXT", ignoreCase: true) == 0)
                            {
                                dt.Prefix = "context";
                                contextTable = dt;
                            }
                            else if (String.Compare(dt.Rows[0].Field<String>("BaseLogicalName"), "RALROREX.XOBJECT", ignoreCase: true) == 0)
                            {
                                dt.Prefix = "object";
                                allObjectTables.Add(dt);
                            }
                            else if (String.Compare(dt.Rows[0].Field<String>("BaseLogicalName"), "RALROREX.XRELATIONSHIP", ignoreCase: true) == 0)
                            {
                                dt.Prefix = "relationship";
                                allRelTables.Add(dt);
                            }
                        }
                    }

                    if (contextTable != null)
                    {
                        context = CreateClass<T>(contextTable.Rows[0]);
                        if (context != null)
                        {
                            for (int i = 0; i < allObjectTables.Count; i++)
                            {
                                DataTable objectTable = allObjectTables[i];
                                IList<xObject> t = xObject.CreateFromDataTable(context, objectTable);
                                //Activate all objects - some code requires this for serialized file loads
                                for (int pi = 0; pi < t.Count; pi++) t[pi].PostCreationInitialize();
                                // Objects go in through AddObjects, so each gets Context and
                                // ContextID set, and none are placed in the file cache.
                                context.AddObjects(t);
                            }

                            // Relationship tables are read only after every object table has been
                            // added, so the context already holds all objects when it is passed to
                            // xRelationship.CreateFromDataTable.
                            for (int i = 0; i < allRelTables.Count; i++)
                            {
                                DataTable relTable = allRelTables[i];
                                if (context != null)
                                    context.AddRelationships(xRelationship.CreateFromDataTable(context, relTable));
                            }
                        }
                    }
                }
            }
            return (context);
        }

        /// <summary>
        /// Builds one key per relationship from its logical name and the logical names and names of
        /// its source and target. The keys are sorted so the result does not depend on collection
        /// order, joined with no separator, ASCII-encoded (non-ASCII characters become '?') and
        /// MD5-hashed.
        /// </summary>
        public string GetRelHashStatus()
        {
            StringBuilder sb = new StringBuilder();
            byte[] saltedHashData;
            byte[] relationshipKeyBytes;

            var relationshipKeys = Relationships.Select(rel => rel.LogicalName + rel.Source.LogicalName + rel.Source.Name + rel.Target.LogicalName + rel.Target.Name)
                .OrderBy(x => x);

            relationshipKeyBytes = System.Text.Encoding.ASCII.GetBytes(string.Join(string.Empty, relationshipKeys));

            var hashData = new MD5CryptoServiceProvider().ComputeHash(relationshipKeyBytes);

            StringBuilder builder = new StringBuilder(hashData.Length);

            // Each of the 16 hash bytes becomes two uppercase hex digits, for example 10 becomes
            // "0A", giving a 32-character string.
            for (int i = 0; i < hashData.Length; i++)
            {
                builder.Append(hashData[i].ToString("X2"));
            }

            return builder.ToString();
        }

        //This generates a hash value unique to the individual context object we have just loaded.
        public void UpdateHashValues()
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();

            // The context's own HashValue comes from GetHashStatus1; only objects get a
            // RelHashValue below.
            this.HashValue = this.GetHashStatus1();

            ConcurrentQueue<Exception> exceptions = new ConcurrentQueue<Exception>();
            // Objects are hashed in parallel by index, and each index handles a single object;
            // objects whose MetaData.IsComparable is false keep their previous hash values.
            Parallel.For(0, Objects.Count(), i =>
            {
                try
                {
                    var o = Objects.ElementAt(i);
                    
                    if (o.MetaData.IsComparable)
                    {
                        o.HashValue = o.GetHashStatus1();
                        o.RelHashValue = o.GetRelHashStatus();
                    }

                }
                catch (Exception ex)
                {
                    // Failures are queued instead of thrown inside the loop, so the remaining
                    // objects are still hashed. Afterwards they are all rethrown together as one
                    // AggregateException, and in that case the timing line is not printed.
                    exceptions.Enqueue(ex);
                    return; //Returning here does not stop the parallel loop completely, just continue to next item, break will do this!
                }
            });

            if (exceptions.Count > 0) throw new AggregateException(exceptions);

            stopWatch.Stop();
            Console.WriteLine("Total Processing time Hashing Model Objects and Relationships: " + stopWatch.Elapsed.TotalMilliseconds + " ms.");
        }

        #region xml export

        public string ToXML()
        {
            // Serializes the three-table DataSet named after the runtime type; FromXML turns it
            // back into a context through FromDataset, so both rely on the same table order.
            return Serialization.SerializeObject(this.DataSet(this.GetType().ToString()));
        }

        public static T FromXML<T>(string s) where T : xContext
        {
            var ds = (DataSet)Serialization.DeserializeString(typeof(DataSet), s);
            return FromDataset<T>(ds);
        }

        /// <summary>
        /// Uses DataSet.WriteXml instead of Serialization.SerializeObject, so the DataSet name
        /// becomes the XML root element; any exception is printed and an empty string returned, so
        /// "" signals failure.
        /// </summary>
        public string DsToXML()
        {
            try
            {
                StringWriter stringWriter = new StringWriter();

                DataSet ds = DataSet("FenleTia");
                ds.WriteXml(stringWriter);

                return stringWriter.ToString();

            }
            catch (Exception ex)
            {
                Console.WriteLine("{0} Exception caught.", ex);

                return "";
            }
        }

        //Outputs only the variables allowed to be sent 
        public string ToXMLOutput() //Externally declared variables ONLY!
        {
            // Same as ToXML except that Sanitised is set to true for all three tables.
            return Serialization.SerializeObject(DataSet(this.GetType().ToString(), new DataSetSettings() { Sanitised = true }));
        }

        #endregion

        /// <summary>
        /// Returns a list of diagram objects that have been configured at the source .net model level, that display useful Model information relative to the object itself.
        /// </summary>
        /// <param name="pControlObjectsON">Add objects that predominantly control relationships, e.g. XValidation, or show the context level objects (environment settings, etc).</param>
        /// <param name="showExternalMappings">Include the variables with an mapping set to true, but mapping another object. This is required for a clean export of a model object.</param>
        /// <returns></returns>
        public virtual List<RalroRex.Diagrams.Diagram> Diagrams(Boolean pControlObjectsON = true, Boolean showExternalMappings = false)
        {
            // Returns a new empty list on every call; being virtual, derived contexts can override
            // it to supply diagrams.
            List<RalroRex.Diagrams.Diagram> diagrams = new List<RalroRex.Diagrams.Diagram>();
            return diagrams;
        }

    }

}
