/*
 * Compares a baseline and a revised TM1 model object of the same kind and reports differences in
 * the object's own properties and in its related objects. The untyped Compare reads the baseline's
 * LogicalName and forwards to a typed overload. Each typed overload runs the inherited
 * base.Compare for the object's own properties, then creates a named bucket per related collection
 * and fills it through CompareRelatedEntities, which keys members by UniqueName and tags each with
 * a ComparisonStatus. Some collections are checked for membership only, while others use
 * ObjComparisonTuple.Compare to test hash values. A separate static, reflection-based
 * AreObjectsEqual walks public properties recursively and writes each mismatch to the console.
 */
namespace DordaTix.Comparison
{
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Web;
using TM1;
using RalroRex;

    /// <summary>
    /// Calls inside this class use base.Compare explicitly so that the inherited property
    /// comparison runs; an unqualified Compare with the same argument types would pick one of the
    /// overloads declared here and recurse.
    /// </summary>
    public class TM1Compare : xCompare
    {
        /// <summary>
        /// Outcome for one related object matched by UniqueName. Added means it exists only in the
        /// revised collection and Omitted only in the baseline. Changed and Equal come from a hash
        /// comparison when it is in both. Undefined is what Compare sets when neither side is
        /// present. NotApplicable marks a member present in both collections whose content was not
        /// compared.
        /// </summary>
        public enum ComparisonStatus
        {
            Added,
            Omitted,
            Changed,
            Equal,
            Undefined,
            NotApplicable
        }

        /// <summary>
        /// Pairs the baseline and revised instance of one related object with its status. Being a
        /// struct, a copy read out of a dictionary must be written back after Compare changes it,
        /// as CompareRelatedEntities does.
        /// </summary>
        public struct ObjComparisonTuple
        {
            public xObject Baseline;
            public xObject Revised;
            public ComparisonStatus ResultStatus;

            public void Compare()
            {
                // The four branches cover every null combination exactly once, so ResultStatus
                // always ends up set; for example, Baseline set and Revised null gives Omitted.
                if (Baseline == null && Revised == null)
                {
                    this.ResultStatus = ComparisonStatus.Undefined;
                }

                if (Baseline != null && Revised == null)
                {
                    this.ResultStatus = ComparisonStatus.Omitted;
                }

                if (Baseline == null && Revised != null)
                {
                    this.ResultStatus = ComparisonStatus.Added;
                }

                if (Baseline != null && Revised != null)
                {
                    // Content equality rests entirely on HashValue: equal hashes give Equal
                    // without looking at anything else, and any hash difference gives Changed.
                    if (Baseline.HashValue != Revised.HashValue)
                    {
                        this.ResultStatus = ComparisonStatus.Changed;
                    }
                    else
                    {
                        this.ResultStatus = ComparisonStatus.Equal;
                    }
                }
            }
        }

        /// <summary>
        /// Result of one typed comparison. On null input or an unrecognised logical name only
        /// AreEqual is set, to false, and Properties and Differences stay null, so callers must
        /// check for null before reading them.
        /// </summary>
        public struct ComparisonResult
        {
            public bool AreEqual;
            public xComparisonResult Properties;
            /// <summary>
            /// The outer key is a collection name such as "Views" or "Elements", and the inner key
            /// is the related object's UniqueName. Both levels are built with OrdinalIgnoreCase, so
            /// "Sales" and "SALES" land in the same entry. This stays null for overloads that have
            /// no related collections.
            /// </summary>
            public Dictionary<string, Dictionary<string, ObjComparisonTuple>> Differences;
        }

        /// <summary>
        /// Routes on the baseline's LogicalName, matched case-sensitively, and casts both arguments
        /// to the matching TM1 type. Baseline must not be null because LogicalName is read first,
        /// and Revised must be of the same kind or the cast throws. Overloads that take a
        /// LiveObjectCompare flag are reached with its default of false. Configuration and
        /// Hierarchy get only the property comparison, and any other name yields a default result
        /// whose AreEqual is false.
        /// </summary>
        public TM1Compare.ComparisonResult Compare(xObject Baseline, xObject Revised)
        {
            switch (Baseline.LogicalName)
            {
                case "TM1.Cube":
                    return Compare((Cube)Baseline, (Cube)Revised);
                case "TM1.Rule":
                    return Compare((Rule)Baseline, (Rule)Revised);
                case "TM1.NativeView":
                    return Compare((NativeView)Baseline, (NativeView)Revised);
                case "TM1.Dimension":
                    return Compare((Dimension)Baseline, (Dimension)Revised);
                case "TM1.Process":
                    return Compare((Process)Baseline, (Process)Revised);
                case "TM1.Chore":
                    return Compare((Chore)Baseline, (Chore)Revised);
                case "TM1.Subset":
                    return Compare((Subset)Baseline, (Subset)Revised);
                case "TM1.Attribute":
                    return Compare((TM1.Attribute)Baseline, (TM1.Attribute)Revised);
                case "TM1.Element":
                    return Compare((Element)Baseline, (Element)Revised);
                case "TM1.Configuration":
                    return CompareProperties(Baseline, Revised);
                case "TM1.Hierarchy":
                    return CompareProperties(Baseline, Revised);
                default:
                    return new TM1Compare.ComparisonResult();
            }
        }

        /// <summary>
        /// Compares two cubes on their own properties and on related views, dimensions and cube
        /// properties. Source and target cubes and processes are compared only when
        /// LiveObjectCompare is false. In live mode those four buckets are never created, so
        /// callers must not index them.
        /// </summary>
        public ComparisonResult Compare(TM1.Cube BaselineCube, TM1.Cube RevisedCube, bool LiveObjectCompare = false)
        {
            if (BaselineCube != null && RevisedCube != null)
            {
                ComparisonResult outResult = new ComparisonResult();
                Dictionary<string, Dictionary<string, ObjComparisonTuple>> differences = new Dictionary<string, Dictionary<string, ObjComparisonTuple>>(StringComparer.OrdinalIgnoreCase);

                // Handle the case where the rules are uploaded to a cube
                if (BaselineCube.Rule != null && BaselineCube.Rule.RawRuleFile != null)
                {
                    // Copies the attached rule's raw text onto each cube as string data before
                    // base.Compare runs, so the rule text is part of the cube's data when its
                    // properties are compared. This changes the caller's cube objects.
                    BaselineCube.SetData("RawRuleFile", BaselineCube.Rule.RawRuleFile, typeof(string));
                }

                if (RevisedCube.Rule != null && RevisedCube.Rule.RawRuleFile != null)
                {
                    RevisedCube.SetData("RawRuleFile", RevisedCube.Rule.RawRuleFile, typeof(string));
                }

                // set these properties from the base compare method, which allows us to see what changed at the cube level.
                xComparisonResult p = base.Compare(BaselineCube, RevisedCube);

                // set up an output structure
                differences["Views"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                // Every bucket must exist before CompareRelatedEntities runs for it, because that
                // method indexes Differences[name] directly and a missing key throws
                // KeyNotFoundException.
                differences["Dimensions"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                differences["CubeProperties"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                if (!LiveObjectCompare)
                {
                    differences["SourceCubes"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                    differences["TargetCubes"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                    differences["SourceProcesses"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                    differences["TargetProcesses"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);

                    // Lineage is compared for membership only, with IncludeChanges false. A cube
                    // linked in both versions is recorded as NotApplicable rather than Changed or
                    // Equal.
                    CompareRelatedEntities("SourceCubes", BaselineCube.SourceCubes.ToList(), RevisedCube.SourceCubes.ToList(), differences, false);
                    CompareRelatedEntities("TargetCubes", BaselineCube.TargetCubes.ToList(), RevisedCube.TargetCubes.ToList(), differences, false);
                    CompareRelatedEntities("SourceProcesses", BaselineCube.SourceProcesses.ToList(), RevisedCube.SourceProcesses.ToList(), differences, false);
                    CompareRelatedEntities("TargetProcesses", BaselineCube.TargetProcesses.ToList(), RevisedCube.TargetProcesses.ToList(), differences, false);
                }

                // Views and cube properties use the default IncludeChanges of true, so a view
                // present in both cubes gets Changed or Equal from its hash. Dimensions only
                // record being added or dropped.
                CompareRelatedEntities("Views", BaselineCube.Views.ToList(), RevisedCube.Views.ToList(), differences);
                CompareRelatedEntities("Dimensions", BaselineCube.Dimensions.ToList(), RevisedCube.Dimensions.ToList(), differences, false);
                CompareRelatedEntities("CubeProperties", BaselineCube.CubeProperties.ToList(), RevisedCube.CubeProperties.ToList(), differences);

                // AreEqual is copied only from the property comparison. Entries collected in
                // differences do not lower it, so callers wanting the full picture must also
                // inspect Differences.
                outResult.AreEqual = p.AreEqual;
                outResult.Properties = p;
                outResult.Differences = differences;

                return outResult;
            }
            else
            {
                return new ComparisonResult
                {
                    AreEqual = false
                };
            }
        }

        /// <summary>
        /// Rules have no related collections here, so only the property comparison is returned and
        /// Differences stays null.
        /// </summary>
        public ComparisonResult Compare(TM1.Rule BaselineRule, TM1.Rule RevisedRule)
        {
            if (BaselineRule != null && RevisedRule != null)
            {
                ComparisonResult outResult = new ComparisonResult();

                xComparisonResult p = base.Compare(BaselineRule, RevisedRule);

                outResult.AreEqual = p.AreEqual;
                outResult.Properties = p;

                return outResult;
            }
            else
            {
                return new ComparisonResult
                {
                    AreEqual = false
                };
            }
        }

        /// <summary>
        /// Compares views on their properties and on the elements placed on columns, rows and
        /// titles. Elements present in both views are compared by hash, since IncludeChanges is
        /// left at its default of true.
        /// </summary>
        public ComparisonResult Compare(NativeView BaselineView, NativeView RevisedView)
        {
            if (BaselineView != null && RevisedView != null)
            {
                Dictionary<string, Dictionary<string, ObjComparisonTuple>> differences = new Dictionary<string, Dictionary<string, ObjComparisonTuple>>(StringComparer.OrdinalIgnoreCase);
                ComparisonResult outResult = new ComparisonResult();

                xComparisonResult p = base.Compare(BaselineView, RevisedView);

                // set up an output structure
                differences["ColumnElements"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                differences["RowElements"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                differences["TitleElements"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);

                CompareRelatedEntities("ColumnElements", BaselineView.ColumnElements.ToList(), RevisedView.ColumnElements.ToList(), differences);
                CompareRelatedEntities("RowElements", BaselineView.RowElements.ToList(), RevisedView.RowElements.ToList(), differences);
                CompareRelatedEntities("TitleElements", BaselineView.TitleElements.ToList(), RevisedView.TitleElements.ToList(), differences);

                outResult.AreEqual = p.AreEqual;
                outResult.Properties = p;
                outResult.Differences = differences;

                return outResult;
            }
            else
            {
                return new ComparisonResult
                {
                    AreEqual = false
                };
            }
        }

        /// <summary>
        /// Compares dimensions on their properties and on attributes, elements, subsets and
        /// hierarchies, each compared by hash when present in both. Processes and Cubes are checked
        /// for membership only and are skipped entirely, buckets included, when LiveObjectCompare
        /// is true.
        /// </summary>
        public ComparisonResult Compare(Dimension BaselineDim, Dimension RevisedDim, bool LiveObjectCompare = false)
        {
            if (BaselineDim != null && RevisedDim != null)
            {
                Dictionary<string, Dictionary<string, ObjComparisonTuple>> differences = new Dictionary<string, Dictionary<string, ObjComparisonTuple>>(StringComparer.OrdinalIgnoreCase);
                ComparisonResult outResult = new ComparisonResult();

                xComparisonResult p = base.Compare(BaselineDim, RevisedDim);

                // set up an output structure
                if (!LiveObjectCompare)
                {
                    differences["Processes"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                }

                differences["Attributes"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                differences["Elements"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                differences["Subsets"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                differences["Hierarchies"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);

                if (!LiveObjectCompare)
                {
                    differences["Cubes"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                }

                if (!LiveObjectCompare)
                {
                    CompareRelatedEntities("Processes", BaselineDim.Processes.ToList(), RevisedDim.Processes.ToList(), differences, false);
                }

                CompareRelatedEntities("Attributes", BaselineDim.Attributes.ToList(), RevisedDim.Attributes.ToList(), differences);
                CompareRelatedEntities("Elements", BaselineDim.Elements.ToList(), RevisedDim.Elements.ToList(), differences);
                CompareRelatedEntities("Subsets", BaselineDim.Subsets.ToList(), RevisedDim.Subsets.ToList(), differences);
                CompareRelatedEntities("Hierarchies", BaselineDim.Hierarchies.ToList(), RevisedDim.Hierarchies.ToList(), differences);

                if (!LiveObjectCompare)
                {
                    CompareRelatedEntities("Cubes", BaselineDim.Cubes.ToList(), RevisedDim.Cubes.ToList(), differences, false);
                }

                outResult.AreEqual = p.AreEqual;
                outResult.Properties = p;
                outResult.Differences = differences;

                return outResult;
            }
            else
            {
                return new ComparisonResult
                {
                    AreEqual = false
                };
            }
        }

        /// <summary>
        /// Compares processes on their properties and on process links, updated dimensions, cube
        /// lineage, chores and parameters. Only Parameters are compared by hash; every other
        /// collection records membership only. SourceCubes, TargetCubes and Chores are skipped in
        /// live mode.
        /// </summary>
        public ComparisonResult Compare(Process BaselineProc, Process RevisedProc, bool LiveObjectCompare = false)
        {
            if (BaselineProc != null && RevisedProc != null)
            {
                Dictionary<string, Dictionary<string, ObjComparisonTuple>> differences = new Dictionary<string, Dictionary<string, ObjComparisonTuple>>(StringComparer.OrdinalIgnoreCase);
                ComparisonResult outResult = new ComparisonResult();

                xComparisonResult p = base.Compare(BaselineProc, RevisedProc);

                // set up an output structure
                differences["ExecutedByProcess"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                differences["ExecutesProcess"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);

                differences["DimensionUpdates"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                differences["ParameterDimensionUpdates"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);

                if (!LiveObjectCompare)
                {
                    differences["SourceCubes"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                }

                if (!LiveObjectCompare)
                {
                    differences["TargetCubes"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                }

                if (!LiveObjectCompare)
                {
                    differences["Chores"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);
                }

                differences["Parameters"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);

                // Membership only: a process linked in both versions is recorded as NotApplicable
                // regardless of its content.
                CompareRelatedEntities("ExecutedByProcess", BaselineProc.ExecutedByProcess.ToList(), RevisedProc.ExecutedByProcess.ToList(), differences, false);
                CompareRelatedEntities("ExecutesProcess", BaselineProc.ExecutesProcess.ToList(), RevisedProc.ExecutesProcess.ToList(), differences, false);

                CompareRelatedEntities("DimensionUpdates", BaselineProc.DimensionUpdates.ToList(), RevisedProc.DimensionUpdates.ToList(), differences, false);
                CompareRelatedEntities("ParameterDimensionUpdates", BaselineProc.ParameterDimensionUpdates.ToList(), RevisedProc.ParameterDimensionUpdates.ToList(), differences, false);

                if (!LiveObjectCompare)
                {
                    CompareRelatedEntities("SourceCubes", BaselineProc.SourceCubes.ToList(), RevisedProc.SourceCubes.ToList(), differences, false);
                }

                if (!LiveObjectCompare)
                {
                    CompareRelatedEntities("TargetCubes", BaselineProc.TargetCubes.ToList(), RevisedProc.TargetCubes.ToList(), differences, false);
                }

                if (!LiveObjectCompare)
                {
                    CompareRelatedEntities("Chores", BaselineProc.Chores.ToList(), RevisedProc.Chores.ToList(), differences, false);
                }

                // Parameters run with IncludeChanges true, so a parameter kept under the same
                // UniqueName but with a different hash is reported as Changed.
                CompareRelatedEntities("Parameters", BaselineProc.Parameters.ToList(), RevisedProc.Parameters.ToList(), differences);

                outResult.AreEqual = p.AreEqual;
                outResult.Properties = p;
                outResult.Differences = differences;

                return outResult;
            }
            else
            {
                return new ComparisonResult
                {
                    AreEqual = false
                };
            }
        }

        /// <summary>
        /// Compares chores on their properties and on their ChoreProcesses, which are compared by
        /// hash when present in both.
        /// </summary>
        public ComparisonResult Compare(Chore BaselineChore, Chore RevisedChore)
        {
            if (BaselineChore != null && RevisedChore != null)
            {
                Dictionary<string, Dictionary<string, ObjComparisonTuple>> differences = new Dictionary<string, Dictionary<string, ObjComparisonTuple>>(StringComparer.OrdinalIgnoreCase);
                ComparisonResult outResult = new ComparisonResult();

                xComparisonResult p = base.Compare(BaselineChore, RevisedChore);

                // set up an output structure
                differences["ChoreProcesses"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);

                CompareRelatedEntities("ChoreProcesses", BaselineChore.ChoreProcesses.ToList(), RevisedChore.ChoreProcesses.ToList(), differences);

                outResult.AreEqual = p.AreEqual;
                outResult.Properties = p;
                outResult.Differences = differences;

                return outResult;
            }
            else
            {
                return new ComparisonResult
                {
                    AreEqual = false
                };
            }
        }

        /// <summary>
        /// Compares subsets on their properties and on element membership. The bucket key is the
        /// singular "Element", unlike "Elements" in the dimension result, so readers must use that
        /// exact name (case aside).
        /// </summary>
        public ComparisonResult Compare(Subset BaselineSubset, Subset RevisedSubset)
        {
            if (BaselineSubset != null && RevisedSubset != null)
            {
                Dictionary<string, Dictionary<string, ObjComparisonTuple>> differences = new Dictionary<string, Dictionary<string, ObjComparisonTuple>>(StringComparer.OrdinalIgnoreCase);
                ComparisonResult outResult = new ComparisonResult();

                xComparisonResult p = base.Compare(BaselineSubset, RevisedSubset);

                // set up an output structure
                differences["Element"] = new Dictionary<string, ObjComparisonTuple>(StringComparer.OrdinalIgnoreCase);

                // IncludeChanges is false, so an element in both subsets becomes NotApplicable and
                // only additions and removals show.
                CompareRelatedEntities("Element", BaselineSubset.Elements.ToList(), RevisedSubset.Elements.ToList(), differences, false);

                outResult.AreEqual = p.AreEqual;
                outResult.Properties = p;
                outResult.Differences = differences;

                return outResult;
            }
            else
            {
                return new ComparisonResult
                {
                    AreEqual = false
                };
            }
        }

        /// <summary>
        /// Attributes have no related collections, so only property differences are returned and
        /// Differences stays null.
        /// </summary>
        public ComparisonResult Compare(TM1.Attribute BaselineAttribute, TM1.Attribute RevisedAttribute)
        {
            if (BaselineAttribute != null && RevisedAttribute != null)
            {
                ComparisonResult outResult = new ComparisonResult();

                xComparisonResult p = base.Compare(BaselineAttribute, RevisedAttribute);

                outResult.AreEqual = p.AreEqual;
                outResult.Properties = p;

                return outResult;
            }
            else
            {
                return new ComparisonResult
                {
                    AreEqual = false
                };
            }
        }

        /// <summary>
        /// Same shape as the attribute comparison: property differences only, with Differences left
        /// null.
        /// </summary>
        public ComparisonResult Compare(Element BaselineElement, Element RevisedElement)
        {
            if (BaselineElement != null && RevisedElement != null)
            {
                ComparisonResult outResult = new ComparisonResult();

                xComparisonResult p = base.Compare(BaselineElement, RevisedElement);

                outResult.AreEqual = p.AreEqual;
                outResult.Properties = p;

                return outResult;
            }
            else
            {
                return new ComparisonResult
                {
                    AreEqual = false
                };
            }
        }

        /// <summary>
        /// Used by the Configuration and Hierarchy routes in the dispatcher, which have no typed
        /// overload. It wraps base.Compare with no related-collection step.
        /// </summary>
        private ComparisonResult CompareProperties(xObject Baseline, xObject Revised)
        {
            if (Baseline != null && Revised != null)
            {
                xComparisonResult p = base.Compare(Baseline, Revised);

                return new ComparisonResult { AreEqual = p.AreEqual, Properties = p };
            }

            return new ComparisonResult { AreEqual = false };
        }

        /// <summary>
        /// Fills Differences[EntityCollectionName] by matching baseline and revised members on
        /// UniqueName, and that bucket must already exist. Baseline items are first entered as
        /// Omitted; each revised item then adds a new Added entry or resolves an existing one.
        /// Example: with baseline {A, B} and revised {B, C}, A stays Omitted and C becomes Added. B
        /// is Changed or Equal by hash when IncludeChanges is true, or NotApplicable when it is
        /// false. If either collection is null, nothing is written.
        /// </summary>
        private void CompareRelatedEntities(string EntityCollectionName, IEnumerable<xObject> BaselineCollectionObject, IEnumerable<xObject> RevisedCollecitonObject, Dictionary<string, Dictionary<string, ObjComparisonTuple>> Differences, bool IncludeChanges = true)
        {
            if (BaselineCollectionObject != null && RevisedCollecitonObject != null)
            {
                foreach (var item in BaselineCollectionObject)
                {
                    // A later baseline item with the same UniqueName, ignoring case, overwrites an
                    // earlier one, so duplicates collapse into one entry.
                    Differences[EntityCollectionName][item.UniqueName] = new ObjComparisonTuple() { Baseline = item, ResultStatus = ComparisonStatus.Omitted };
                }

                foreach (var item in RevisedCollecitonObject)
                {
                    // A revised item whose name is already present, whether entered by the
                    // baseline or by an earlier revised item, takes the else branch.
                    if (!Differences[EntityCollectionName].ContainsKey(item.UniqueName))
                    {
                        Differences[EntityCollectionName][item.UniqueName] = new ObjComparisonTuple() { Revised = item, ResultStatus = ComparisonStatus.Added };
                    }
                    else
                    {
                        if (IncludeChanges)
                        {
                            // The tuple is a struct, so t is a copy; setting Revised and calling
                            // Compare on it changes nothing in the dictionary until it is stored
                            // back below.
                            ObjComparisonTuple t = Differences[EntityCollectionName][item.UniqueName];
                            t.Revised = item;
                            t.Compare();
                            Differences[EntityCollectionName][item.UniqueName] = t;
                        }
                        else
                        {
                            // Replaces the entry with a fresh tuple that holds neither Baseline
                            // nor Revised. Consumers of membership-only buckets therefore get only
                            // the status for names present in both.
                            Differences[EntityCollectionName][item.UniqueName] = new ObjComparisonTuple() { ResultStatus = ComparisonStatus.NotApplicable };
                        }
                    }
                }
            }
        }

        private Dictionary<string, Dictionary<ComparisonStatus, xObject>> ObjectChanges = new Dictionary<string, Dictionary<ComparisonStatus, xObject>>();

        // quick and dirty way to compare values of two instances of the same type 
        // and report on any different
        public static bool AreObjectsEqual(object objectA, object objectB, params string[] ignoreList)
        {
            // initial object/null checks and logic
            bool result;

            // When both objects are non-null, every readable public instance property of objectA's
            // runtime type is compared, skipping names in ignoreList. The ignore list is passed to
            // every recursive call, so a name ignored at the top is ignored at every depth. A
            // mismatch sets result to false, but the loop continues, so every differing property
            // is written to the console before returning.
            if (objectA != null && objectB != null)
            {
                // Property metadata comes from objectA's type alone and is also used to read
                // objectB, so both objects are expected to share that type.
                var objectType = objectA.GetType();
                result = true;

                // handle each public property i.e. value type or reference type
                foreach (var propertyInfo in objectType
                    .GetProperties(BindingFlags.Instance | BindingFlags.Public)
                    .Where(p => p.CanRead && !ignoreList.Contains(p.Name)))
                {
                    var valueA = propertyInfo.GetValue(objectA, null);
                    var valueB = propertyInfo.GetValue(objectB, null);


                    // The order of tests matters. String implements both IComparable and
                    // IEnumerable and is caught here first, so it is compared as one value rather
                    // than character by character. Any struct also lands here because IsValueType
                    // is true.
                    if (CanDirectlyCompare(propertyInfo.PropertyType))
                    {
                        if (!AreValuesEqual(valueA, valueB))
                        {
                            Console.WriteLine("Mismatch with property '{0}.{1}' found.", objectType.FullName, propertyInfo.Name);
                            result = false;
                        }
                    }
                    else if (typeof(IEnumerable).IsAssignableFrom(propertyInfo.PropertyType))
                    {
                        // Exactly one null side counts as a mismatch. When both sides are null,
                        // neither branch runs and the property counts as equal.
                        if ((valueA == null && valueB != null) || (valueA != null && valueB == null))
                        {
                            Console.WriteLine("Mismatch with property '{0}.{1}' found.", objectType.FullName, propertyInfo.Name);
                            result = false;
                        }
                        // If it is not a value type, and it is enumerable, we need to iterate each value
                        else if (valueA != null && valueB != null)
                        {
                            var collectionItems1 = ((IEnumerable)valueA).Cast<object>();
                            var collectionItems2 = ((IEnumerable)valueB).Cast<object>();
                            // Count() and ElementAt enumerate the sequences again, and items are
                            // matched by position. So [1, 2] against [2, 1] reports mismatches at
                            // items 0 and 1 even though both hold the same values.
                            var collectionItemsLength1 = collectionItems1.Count();
                            var collectionItemsLength2 = collectionItems2.Count();
                            if (collectionItemsLength1 != collectionItemsLength2)
                            {
                                Console.WriteLine("Collection counts for property '{0}.{1}' do not match.", objectType.FullName, propertyInfo.Name);
                                result = false;
                            }
                            else
                            {
                                for (var i = 0; i < collectionItemsLength1; i++)
                                {
                                    var item1 = collectionItems1.ElementAt(i);
                                    var item2 = collectionItems2.ElementAt(i);

                                    // The item type is taken from the baseline item alone to
                                    // choose between direct comparison and recursion.
                                    var itemType = item1.GetType();

                                    if (CanDirectlyCompare(itemType))
                                    {
                                        if (!AreValuesEqual(item1, item2))
                                        {
                                            Console.WriteLine("Item {0} in property collection '{1}.{2}' does not match.", i, objectType.FullName, propertyInfo.Name);
                                            result = false;
                                        }
                                    }
                                    else
                                    {
                                        if (!AreObjectsEqual(item1, item2, ignoreList))
                                        {
                                            Console.WriteLine("Item {0} in property collection '{1}.{2}' does not match.", i, objectType.FullName, propertyInfo.Name);
                                            result = false;
                                        }
                                    }
                                }
                            }
                        }
                    }
                    else if (propertyInfo.PropertyType.IsClass)
                    {
                        // Reference-typed properties recurse. When either value is null, the
                        // recursive call falls back to Equals, which is true only when both are
                        // null.
                        if (!AreObjectsEqual(propertyInfo.GetValue(objectA, null),
                                            propertyInfo.GetValue(objectB, null), ignoreList))
                        {
                            Console.WriteLine("Mismatch with property '{0}.{1}' found.", objectType.FullName, propertyInfo.Name);
                            result = false;
                        }
                    }
                    else
                    {
                        // Reached for properties whose type is not a value type, not a class and
                        // not IEnumerable, such as a non-enumerable interface type. Such
                        // properties are treated as unequal.
                        Console.WriteLine("Cannot compare property '{0}.{1}'.", objectType.FullName, propertyInfo.Name);
                        result = false;
                    }
                }
            }
            else
            {
                // Object.Equals with a null argument returns true only when both are null, so one
                // null side means not equal.
                result = Equals(objectA, objectB);
            }


            return result;
        }

        /// <summary>
        /// True for anything implementing IComparable, such as string, DateTime and the numeric
        /// types, and for every value type, including structs that implement neither interface.
        /// IsPrimitive adds nothing beyond IsValueType, since every primitive is a value type.
        /// </summary>
        private static bool CanDirectlyCompare(Type type)
        {
            return typeof(IComparable).IsAssignableFrom(type) || type.IsPrimitive || type.IsValueType;
        }

        /// <summary>
        /// Values are equal only when every applicable check agrees. CompareTo must return 0 when
        /// valueA implements IComparable, and Object.Equals must also hold. Example: int 1 against
        /// int 1 passes both checks, and two nulls skip the comparer and pass Equals.
        /// </summary>
        private static bool AreValuesEqual(object valueA, object valueB)
        {
            bool result;
            // The as cast yields null for types that do not implement IComparable, and then only
            // Equals decides.
            var selfValueComparer = valueA as IComparable;

            if ((valueA == null && valueB != null) || (valueA != null && valueB == null))
                result = false; // One of the values is null
            else if (selfValueComparer != null &&
                     selfValueComparer.CompareTo(valueB) != 0)
                result = false; // The comparison using IComparable failed
            else if (!Equals(valueA, valueB))
                result = false; // The comparison using Equals failed
            else
                result = true; // match

            return result;
        }
    }
}
