/*
 * Holds the types that pair up two versions of an object, or two whole contexts, and record how
 * each pair differs. xComparisonResult pairs the columns of two transports by key into
 * xComparisonProperty entries. xComparisonResultContext pairs a context's objects and
 * relationships by composite keys into xComparisonObject and xComparisonRelationship entries. In
 * both, the source side must be loaded before the target side, because the target pass merges into
 * entries the source pass created. Pairing only sets statuses to Undefined; a comparer behind
 * IXComparer then fills in the real statuses. xCompare holds the chosen comparer and forwards
 * calls to it, and its CompareRelatedEntities sorts two lists of xObject by UniqueName into
 * ObjComparisonTuple entries.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
namespace RalroRex
{
    /// <summary>
    /// Value type bundling an equality flag, a detailed result, child results and per-collection
    /// tuples; being a struct, it is copied on assignment, so changes to a copy don't reach the
    /// original.
    /// </summary>
    public struct ComparisonResult
    {
        public bool AreEqual;
        public xComparisonResult Properties;
        /// <summary>
        /// Results of the children of the object compared, by type name (EPMCompare).
        /// </summary>
        public Dictionary<string, List<ComparisonResult>> Children;
        /// <summary>
        /// Keyed first by collection name, then by object UniqueName, which is the layout
        /// CompareRelatedEntities fills.
        /// </summary>
        public Dictionary<string, Dictionary<string, ObjComparisonTuple>> Differences;
    }

    /// <summary>
    /// Status of one ObjComparisonTuple; NotApplicable is what CompareRelatedEntities writes when
    /// changes are excluded.
    /// </summary>
    public enum ComparisonStatus
    {
        Added,
        Omitted,
        Changed, //property value changed
        Equal,
        Undefined,
        NotApplicable
    }

    /// <summary>
    /// Tells SetObjectPropertiesForComparison which side of a new xComparisonProperty a column goes
    /// to.
    /// </summary>
    public enum xCompareDirection
    {
        Source,
        Target
    }

    /// <summary>
    /// Per-property status; only Added, Removed and ValueChanged count as a difference in
    /// xComparisonResult, so Undefined, NotComparable and Equal properties all leave AreEqual true.
    /// </summary>
    public enum xCompareStatus
    {
        Undefined,
        NotComparable,
        Equal,
        Added,
        Removed,
        ValueChanged
    }

    /// <summary>
    /// Status for a whole paired object, relationship or result; DefaultCompare sets it from which
    /// sides exist and from the property results.
    /// </summary>
    public enum xCompareStatusObject
    {
        Undefined,
        NotComparable,
        Equal,
        Added,
        Removed,
        Changed
    }

    /// <summary>
    /// Mutable struct, so a copy taken out of a dictionary must be written back after Compare, as
    /// CompareRelatedEntities does.
    /// </summary>
    public struct ObjComparisonTuple
    {
        public xObject Baseline;
        public xObject Revised;
        public ComparisonStatus ResultStatus;
         
        /// <summary>
        /// Sets ResultStatus from which sides are present; when both are present it compares only
        /// HashValue, so two objects with equal hashes count as Equal whatever their other fields
        /// hold.
        /// </summary>
        public void Compare()
        {
            // The four null tests are mutually exclusive, so exactly one of them assigns
            // ResultStatus.
            if (Baseline == null && Revised == null)
                ResultStatus = ComparisonStatus.Undefined;
            if (Baseline != null && Revised == null)
                ResultStatus = ComparisonStatus.Omitted;
            if (Baseline == null && Revised != null)
                ResultStatus = ComparisonStatus.Added;
            if (Baseline != null && Revised != null)
            {
                if (Baseline.HashValue != Revised.HashValue)
                    ResultStatus = ComparisonStatus.Changed;
                else
                    ResultStatus = ComparisonStatus.Equal;
            }
        }
    }

    /// <summary>
    /// Comparison strategy that xCompare forwards to: one overload compares a single pair of
    /// transports, the other two whole contexts.
    /// </summary>
    public interface IXComparer
    {
        xComparisonResult Compare(xTransport SourceObject, xTransport TargetObject);
        xComparisonResultContext Compare(xContext SourceContext, xContext TargetContext);
    }

    /// <summary>
    /// Comparison whose result is a list of database-side object results rather than a property
    /// breakdown.
    /// </summary>
    public interface IXComparerDB
    {
        List<xCompareDBObject> Compare(xTransport SourceContext, xTransport TargetContext);   
    }

    //Detail level, intersection
    public class xComparisonResult
    {
        /// <summary>
        /// Columns are paired only when both transports are given; with either one null, Properties
        /// stays empty, so AreEqual is true and Differences is empty until the setters are called.
        /// </summary>
        public xComparisonResult(xTransport SourceObject, xTransport TargetObject)
        {
            Properties = new Dictionary<string, xComparisonProperty>();

            if (SourceObject != null && TargetObject != null)
            {
                // Source must go first, because SetObjectPropertiesForComparison puts a column
                // whose key already exists into TargetProperty, whatever the direction.
                SetSourceObject(SourceObject);
                SetTargetObject(TargetObject);
            }                
        }

        /// <summary>
        /// The statuses that count as a difference; a new list is built on every access.
        /// </summary>
        private List<xCompareStatus> DifferencesIntances =>
            new List<xCompareStatus>() {
                xCompareStatus.Added,
                xCompareStatus.Removed,
                xCompareStatus.ValueChanged
            };        

        /// <summary>
        /// True when no property carries a difference status, which includes the case where pairing
        /// ran but no comparer has set statuses yet.
        /// </summary>
        public bool AreEqual
        {
            get { return Properties.Values.ToList().Where(x => DifferencesIntances.Contains(x.ComparisonStatus)).Count() == 0; }
        }

        public double ElapsedMilliseconds { get; set; }

        public xTransport SourceObject { get; set; }

        public xTransport TargetObject { get; set; }

        public Dictionary<string, xComparisonProperty> Properties { get; set; }

        /// <summary>
        /// Whole-result status that DefaultCompare sets to Changed or Equal; otherwise it keeps the
        /// enum default, Undefined.
        /// </summary>
        public xCompareStatusObject ComparisonStatus { get; set; }

        /// <summary>
        /// Filtered list of the properties with a difference status, rebuilt on every read, so
        /// later changes to Properties show up on the next access.
        /// </summary>
        public List<xComparisonProperty> Differences
        {
            get
            {
                return Properties.Values.ToList().Where(x => DifferencesIntances.Contains(x.ComparisonStatus)).ToList();
            }
        }

        /// <summary>
        /// Filled by DBCompare from the persistence provider; DefaultCompare never assigns it.
        /// </summary>
        public List<xCompareDBObject> DataBaseResults { get; set; }



        /// <summary>
        /// Returns the number of differing properties as text, e.g. "2" when one property is Added
        /// and another is ValueChanged.
        /// </summary>
        public override string ToString()
        {
            return Properties.Values.ToList().Where(x => 
                DifferencesIntances.Contains(x.ComparisonStatus)).Count().ToString();
        }

        /// <summary>
        /// A null argument is ignored, so the previous SourceObject and its pairs stay in place.
        /// </summary>
        public void SetSourceObject(xTransport SourceObject)
        {
            if (SourceObject != null)
            {
                this.SourceObject = SourceObject;                                
                SetObjectPropertiesForComparison(SourceObject, xCompareDirection.Source);
            }
        }

        public void SetTargetObject(xTransport TargetObject)
        {
            if (TargetObject != null)
            {
                this.TargetObject = TargetObject;
                SetObjectPropertiesForComparison(TargetObject, xCompareDirection.Target);
            }
        }

        /// <summary>
        /// Merges the columns of Obj into Properties, keyed by each column's Data.Key; every entry
        /// it touches is reset to Undefined, so a comparer must run again after any call.
        /// </summary>
        public void SetObjectPropertiesForComparison(xTransport Obj, xCompareDirection Direction)
        {
            xComparisonProperty candidate;
            foreach (var prop in Obj.Columns)
            {
                
                // A key not seen before gets a fresh entry, with the column placed on the side
                // named by Direction.
                if (!Properties.ContainsKey(prop.Data.Key))
                {
                    candidate = new xComparisonProperty();
                    if (Direction == xCompareDirection.Source)
                        candidate.SourceProperty = prop;
                    else
                        candidate.TargetProperty = prop;
                    candidate.ComparisonStatus = xCompareStatus.Undefined;
                }
                else
                {
                    // An existing key receives the column as TargetProperty; with the
                    // source-then-target order used by the constructor, this is the target column
                    // matching a source column with the same key.
                    candidate = Properties[prop.Data.Key];
                    candidate.TargetProperty = prop;
                    candidate.ComparisonStatus = xCompareStatus.Undefined;
                }
                Properties[prop.Data.Key] = candidate;
            }
        }

        public DataSet DataSet()
        {
            return null;
        }
    }

    /// <summary>
    /// One column pair; either side may be null when the key exists in only one of the two objects.
    /// </summary>
    public class xComparisonProperty
    {
        public xComparisonProperty()
        {
        }

        /// <summary>
        /// Compares the two values as strings via ValueString, independently of ComparisonStatus;
        /// false when either side is missing.
        /// </summary>
        public bool AreEqual
        {
            get { return SourceProperty != null && TargetProperty != null && SourceProperty.Data.ValueString().Equals(TargetProperty.Data.ValueString()); } 
        }

        public xPropertyDetail SourceProperty { get; set; }
        public xPropertyDetail TargetProperty { get; set; }
        public xCompareStatus ComparisonStatus { get; set; }

        /// <summary>
        /// Recomputed on every read, like HTMLDifferences, so keep the list if it is needed more
        /// than once.
        /// </summary>
        public List<DiffMatchPatch.Diff> StringDifferences
        {
            get { return CalculateStringDifferences(); }
        }

        public string HTMLDifferences
        {
            get { return DifferencesToHTML(CalculateStringDifferences());}
        }

        /// <summary>
        /// Runs diff_main on the two values as strings; returns null unless both sides exist and
        /// both report string as their data type.
        /// </summary>
        public List<DiffMatchPatch.Diff> CalculateStringDifferences()
        {
            List<DiffMatchPatch.Diff> diffs = null;

            if(SourceProperty != null && TargetProperty != null)
            {
                if (SourceProperty.Data.DataType() == typeof(string)
                    && TargetProperty.Data.DataType() == typeof(string))
                {
                    DiffMatchPatch.diff_match_patch DiffMatcher = new DiffMatchPatch.diff_match_patch();
                    diffs = DiffMatcher.diff_main(SourceProperty.Data.ValueString(), TargetProperty.Data.ValueString());
                }
            }
            return diffs;
        }

        /// <summary>
        /// Renders a diff list through diff_prettyHtml; null input gives an empty string rather
        /// than null.
        /// </summary>
        public string DifferencesToHTML(List<DiffMatchPatch.Diff> Differences)
        {
            string HTMLDiffs = string.Empty;
            if (Differences != null)
            {
                DiffMatchPatch.diff_match_patch DiffMatcher = new DiffMatchPatch.diff_match_patch();
                HTMLDiffs = DiffMatcher.diff_prettyHtml(Differences);                
            }
            return HTMLDiffs;
        }
        /// <summary>
        /// Labels the property with the source key, else the target key, else "Empty: ", then
        /// appends the status, e.g. "Name: ValueChanged" or, with no keys, "Empty: : Undefined".
        /// </summary>
        public override string ToString()
        {
            string Value;
            if (!string.IsNullOrWhiteSpace(SourceProperty?.Data.Key))
                Value = $"{SourceProperty.Data.Key:s}";
            else
            {
                if (!string.IsNullOrWhiteSpace(TargetProperty?.Data.Key))
                    Value = $"{TargetProperty.Data.Key:s}";
                else
                    Value = "Empty: ";
            }
                
            Value += ": " + this.ComparisonStatus;
            return Value;
        }

        

    }
    //
    public class xComparisonResultContext
    {
        /// <summary>
        /// Starts with AreEqual false and empty maps; as in xComparisonResult, pairing happens here
        /// only when both contexts are given.
        /// </summary>
        public xComparisonResultContext(xContext SourceContext, xContext TargetContext)
        {
            Objects = new Dictionary<string, xComparisonObject>();
            Relationships  = new Dictionary<string, xComparisonRelationship>();
            AreEqual = false;

            if (SourceContext != null && TargetContext != null)
            {
                // Source first: SetSourceContext creates entries unconditionally and would replace
                // target-only entries if it ran second.
                SetSourceContext(SourceContext);
                SetTargetContext(TargetContext);
            }            
        }

        public bool AreEqual { get; set; }
        public double ElapsedMilliseconds { get; set; }
        public xContext SourceContext { get; set; }
        public xContext TargetContext { get; set; }
        public Dictionary<string, xComparisonObject> Objects { get; set; }
        public List<xCompareDBObject> DataBaseResults { get; set; }
        public Dictionary<string, xComparisonRelationship> Relationships { get; set; }
        public xCompareStatusObject ComparisonStatus { get; set; }

        /// <summary>
        /// Creates a fresh source-only entry for every object, and for every relationship that has
        /// both ends, replacing any entry already under the same key.
        /// </summary>
        public void SetSourceContext(xContext SourceContext)
        {
            if (SourceContext != null)
            {
                this.SourceContext = SourceContext;
                xComparisonObject candidate;
                xComparisonRelationship candidateRel;
                foreach (var obj in SourceContext.Objects)
                {                    
                    candidate = new xComparisonObject();
                    candidate.SourceObject = obj;
                    candidate.ComparisonStatus = xCompareStatusObject.Undefined;                    
                    // Object key is LogicalName-Name, e.g. "account-Acme"; if two source objects
                    // share that pair, only the later one is kept.
                    Objects[obj.LogicalName +"-"+ obj.Name] = candidate;
                }

                foreach (var rel in SourceContext.Relationships)
                {
                    // Relationships missing either end are skipped, because their key is built
                    // from both ends.
                    if (rel.Source != null && rel.Target != null)
                    {
                        //LogicalName from relationship is empty
                        string relKey = rel.LogicalName + "-" + rel.Source.LogicalName + "-" + rel.Source.Name + "-" + rel.Target.LogicalName + "-" + rel.Target.Name;
                        candidateRel = new xComparisonRelationship();
                        candidateRel.SourceRelationship = rel;
                        candidateRel.ComparisonStatus = xCompareStatusObject.Undefined;

                        Relationships[relKey] = candidateRel;
                    }
                }
            }
        }

        /// <summary>
        /// Merges target objects and relationships into the source entries by the same keys;
        /// unmatched ones become target-only entries, and every entry it touches is reset to
        /// Undefined.
        /// </summary>
        public void SetTargetContext(xContext TargetContext)
        {
            if (TargetContext != null)
            {
                this.TargetContext = TargetContext;

                xComparisonObject candidate;
                xComparisonRelationship candidateRel;
                foreach (var obj in TargetContext.Objects)
                {
                    // Adding a char to a string builds the same key as the "-" string used in
                    // SetSourceContext.
                    if (!Objects.ContainsKey(obj.LogicalName + '-' + obj.Name))
                    {
                        candidate = new xComparisonObject();
                        candidate.TargetObject = obj;
                        candidate.ComparisonStatus = xCompareStatusObject.Undefined;
                        
                        
                    }
                    else
                    {
                        candidate = Objects[obj.LogicalName + '-' + obj.Name];
                        candidate.TargetObject = obj;
                        candidate.ComparisonStatus = xCompareStatusObject.Undefined;

                        
                    }

                    Objects[obj.LogicalName + '-' + obj.Name] = candidate;
                }

                foreach (var rel in TargetContext.Relationships)
                {
                    if (rel.Source != null && rel.Target != null)
                    {
                        //LogicalName from relationship is empty
                        string relKey = rel.LogicalName + "-" + rel.Source.LogicalName + "-" + rel.Source.Name + "-" + rel.Target.LogicalName + "-" + rel.Target.Name;

                        if (!Relationships.ContainsKey(relKey))
                        {
                            candidateRel = new xComparisonRelationship();
                            candidateRel.TargetRelationship = rel;
                            candidateRel.ComparisonStatus = xCompareStatusObject.Undefined;
                        }
                        else
                        {
                            candidateRel = Relationships[relKey];
                            candidateRel.TargetRelationship = rel;
                            candidateRel.ComparisonStatus = xCompareStatusObject.Undefined;
                        }

                        Relationships[relKey] = candidateRel;
                    }
                }


            }
        }

        /// <summary>
        /// Looks up the pair under Type-Name with spaces removed from Name, e.g. Type null and Name
        /// "Big Co" give "-BigCo"; throws KeyNotFoundException when no pair has that key.
        /// </summary>
        public xComparisonObject GetObjectPair(string Name, string Type = null, xCompareStatusObject? ComparisonStatus = null)
        {
            return Objects[Type + "-" + Name.Replace(" ", "")];
        }

        /// <summary>
        /// Returns the pairs whose status equals the argument; the list is empty when none match.
        /// </summary>
        public List<xComparisonObject> GetObjectPairs(xCompareStatusObject ComparisonStatus)
        {
            return Objects.Where(o => o.Value.ComparisonStatus == ComparisonStatus).Select(x => x.Value).ToList();
        }

        /// <summary>
        /// Rebuilds the relationship key from its parts, removing spaces from the two end names;
        /// throws KeyNotFoundException when no pair has that key.
        /// </summary>
        public xComparisonRelationship GetRelationshipPair(string LogicalName, string SourceLogicalName, string SourceName,
            string TargetLogicalName, string TargetName, xCompareStatusObject? ComparisonStatus = null)
        {
            return Relationships[LogicalName + "-" + SourceLogicalName + "-" + SourceName.Replace(" ", "") + "-" + TargetLogicalName + "-" + TargetName.Replace(" ","")];
        }

        public List<xComparisonRelationship> GetRelationshipPairs(xCompareStatusObject ComparisonStatus)
        {
            return Relationships.Where(o => o.Value.ComparisonStatus == ComparisonStatus).Select(x => x.Value).ToList();
        }
    }

    /// <summary>
    /// One object pair; PropertyDifferences is filled only when DefaultCompare compares both sides,
    /// and stays null for one-sided or non-comparable pairs.
    /// </summary>
    public class xComparisonObject
    {
        public xComparisonObject()
        {
            AreEqual = false;
        }

        public bool AreEqual { get; set; }
        public xObject SourceObject { get; set; }
        public xObject TargetObject { get; set; }
        public xComparisonResult PropertyDifferences { get; set; }
        public xCompareStatusObject ComparisonStatus { get; set; }

        /// <summary>
        /// Labels the pair with the source name, else the target name, else "Empty: ", then appends
        /// the status.
        /// </summary>
        public override string ToString()
        {
            string Value;
            if (!string.IsNullOrWhiteSpace(SourceObject?.Name))
                Value = $"{SourceObject.Name:s}";
            else
            {
                if (!string.IsNullOrWhiteSpace(TargetObject?.Name))
                    Value = $"{TargetObject.Name:s}";
                else
                    Value = "Empty: ";
            }
            Value += ": " + this.ComparisonStatus;
            return Value;
        }

    }

    /// <summary>
    /// Relationship counterpart of xComparisonObject, stored in xComparisonResultContext under its
    /// relationship key.
    /// </summary>
    public class xComparisonRelationship
    {
        public xComparisonRelationship()
        {
            AreEqual = false;
        }

        public bool AreEqual { get; set; }
        public xRelationship SourceRelationship { get; set; }
        public xRelationship TargetRelationship { get; set; }
        public xComparisonResult PropertyDifferences { get; set; }
        public xCompareStatusObject ComparisonStatus { get; set; }
    }

    /// <summary>
    /// Holds the chosen IXComparer and forwards both Compare overloads to it.
    /// </summary>
    public class xCompare
    {
        public xCompare()
        {
            SetComparisonAlgorithm(new DefaultCompare());
        }

        public xCompare(IXComparer ComparisonAlgorithm)
        {
            SetComparisonAlgorithm(ComparisonAlgorithm);
        }

        public IXComparer ComparisonAlgorithm { get; set; }

        private xComparisonResultContext ContextComparisonResult { get; set; }

        /// <summary>
        /// A null argument is ignored and the current algorithm is kept; only a direct assignment
        /// to ComparisonAlgorithm can make it null, and then both Compare overloads return null.
        /// </summary>
        public void SetComparisonAlgorithm(IXComparer ComparisonAlgorithm)
        {
            if (ComparisonAlgorithm != null)
                this.ComparisonAlgorithm = ComparisonAlgorithm;
        }

        public xComparisonResultContext Compare(xContext Source, xContext Target)
        {
            if (ComparisonAlgorithm != null)
                return (ComparisonAlgorithm.Compare(Source, Target));
            else
                return null;
        }

        public xComparisonResult Compare(xTransport Source, xTransport Target)
        {
            if (ComparisonAlgorithm != null)
                return (ComparisonAlgorithm.Compare(Source, Target));
            else
                return null;
        }

        public class ComparisonConfig
        {
            public ComparisonConfig()
            {

            }
        }

        /// <summary>
        /// Sorts two lists by UniqueName into Differences[EntityCollectionName], which must already
        /// exist, or the indexer throws KeyNotFoundException; nothing happens unless both lists are
        /// non-null.
        /// </summary>
        public void CompareRelatedEntities(string EntityCollectionName,
            List<xObject> BaselineCollectionObject, List<xObject> RevisedCollecitonObject,
            Dictionary<string, Dictionary<string, ObjComparisonTuple>> Differences,
            bool IncludeChanges = true)
        {
            if(BaselineCollectionObject != null && RevisedCollecitonObject != null)
            {
                // Baseline objects start as Omitted, and those that no revised object matches keep
                // that status; for a repeated UniqueName the later object wins.
                foreach (var obj in BaselineCollectionObject)
                    Differences[EntityCollectionName][obj.UniqueName] =
                        new ObjComparisonTuple() { Baseline = obj, ResultStatus = ComparisonStatus.Omitted };
                // A revised object with no baseline of the same UniqueName becomes Added.
                foreach (var obj in RevisedCollecitonObject)
                {
                    if (!Differences[EntityCollectionName].ContainsKey(obj.UniqueName))
                        Differences[EntityCollectionName][obj.UniqueName] =
                            new ObjComparisonTuple() { Revised = obj, ResultStatus = ComparisonStatus.Added };
                    else
                    {
                        if (IncludeChanges)
                        {
                            // Copy out, update and write back, since the tuple is a struct; for
                            // example, baseline HashValue 1 against revised HashValue 2 stores
                            // Changed.
                            ObjComparisonTuple tuple = Differences[EntityCollectionName][obj.UniqueName];
                            tuple.Revised = obj;
                            tuple.Compare();
                            Differences[EntityCollectionName][obj.UniqueName] = tuple;
                        }
                        else
                        {
                            // With changes excluded, a matched pair is replaced by an empty
                            // NotApplicable tuple that holds neither object.
                            Differences[EntityCollectionName][obj.UniqueName] =
                                new ObjComparisonTuple() { ResultStatus = ComparisonStatus.NotApplicable };
                        }
                    }                        
                }
            }
            
        }
    }
}
