/*
 * Compares one snapshot TM1 object with its live counterpart and returns the outcome grouped by
 * object type. A ComparePair is first recorded for the snapshot side with status Added. It is then
 * given a Target and a status of ValueChanged or Equal when the live object has the same key, or
 * marked Removed otherwise. Rules and processes are judged by hashes and also get an HTML text
 * diff, while other objects are judged by modification date together with hash.
 */
namespace DordaTix.Deployment.TM1.Comparison
{
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Linq;
    using global::DiffMatchPatch;
    using global::TM1;
    using Process = global::TM1.Process;
    using RalroRex;

    using DordaTix.Deployment.Comparison.Algorithms;
    using DordaTix.Deployment.TM1.Comparison;

    public partial class FileComparer : IComparer   
    {
        /// <summary>
        /// The returned dictionary holds exactly one pair, because every write to result uses the
        /// snapshot key or a key that matched it case-insensitively.
        /// </summary>
        public Dictionary<string, List<ComparePair>> SingleObjectCompare(xObject snapshotObject, xObject liveObject)
        {

            // Elapsed ticks are written to the console at the end, as TimeSpan ticks of 100
            // nanoseconds each.
            Stopwatch sw = new Stopwatch();
            sw.Start();

            // Keys are the runtime type name, an underscore and UniqueName, so with this comparer
            // two objects whose names differ only in letter case share one entry.
            Dictionary<string, ComparePair> result = new Dictionary<string, ComparePair>(System.StringComparer.InvariantCultureIgnoreCase);

            dynamic dynSnapshotObject = snapshotObject;
            // Members are read through dynamic, so a snapshot object that lacks any of them fails
            // at run time.
            xObject parent = GetParent(dynSnapshotObject);

            CompareObject compareObject = new CompareObject
            {
                ID = dynSnapshotObject.ID,
                ObjectType = dynSnapshotObject.LogicalName,
                ObjectName = dynSnapshotObject.Name,
                HashValue = dynSnapshotObject.HashValue,
                RelHashValue = dynSnapshotObject.RelHashValue,
            };
            if (parent != null)
                compareObject.ParentID = parent.ID;

            // The snapshot object must implement IFileParsing, otherwise this cast throws.
            var parsedObject = (IFileParsing)dynSnapshotObject;
            compareObject.LastModifiedDate = parsedObject.LastUpdateFile;

            compareObject.ObjectFileName =
                PathExtensions.GetRelativePath(dynSnapshotObject.Context.DatabaseDirectory,
                ((IFileParsing)dynSnapshotObject).SourceFile, true);
            compareObject.ObjectFullFileName = ((IFileParsing)dynSnapshotObject).SourceFile;


            // An exact type match is used, so subclasses of Rule or Process get no RawContent.
            if (dynSnapshotObject != null && dynSnapshotObject.GetType() == typeof(Rule))
                compareObject.RawContent = ((Rule)dynSnapshotObject).RawRuleFile;
            else if (dynSnapshotObject.GetType() == typeof(Process))
                compareObject.RawContent = ((Process)dynSnapshotObject).RawFile;


            // Added is only the starting status; every path below overwrites it with ValueChanged,
            // Equal or Removed.
            ComparePair comparePair = new ComparePair() { Source = compareObject, Status = CompareStatus.Added, RawResult = string.Empty };
            result[dynSnapshotObject.GetType().ToString() + '_' + dynSnapshotObject.UniqueName] = comparePair;

            // Compare against Target version
            dynamic dynLiveObject = liveObject;
            // The live side is read with ContextID as its ID, while the snapshot side uses ID.
            if (dynLiveObject != null)
            {
                xObject parent2 = GetParent(dynLiveObject);

                compareObject = new CompareObject
                {
                    ID = dynLiveObject.ContextID,
                    ObjectType = dynLiveObject.LogicalName,
                    ObjectName = dynLiveObject.Name,
                    HashValue = dynLiveObject.HashValue,
                    RelHashValue = dynLiveObject.RelHashValue,
                };
                if (parent2 != null)
                    compareObject.ParentID = parent2.ID;

                var parsedObject2 = (IFileParsing)dynLiveObject;
                compareObject.LastModifiedDate = parsedObject2.LastUpdateFile;

                // File names are filled only for a non-blank SourceFile, and a null Context gives
                // an empty base directory.
                if (!string.IsNullOrWhiteSpace(((IFileParsing)dynLiveObject).SourceFile))
                {
                    compareObject.ObjectFileName =
                        PathExtensions.GetRelativePath(dynLiveObject.Context == null ? string.Empty : dynLiveObject.Context.DatabaseDirectory,
                        ((IFileParsing)dynLiveObject).SourceFile, true);
                    compareObject.ObjectFullFileName = ((IFileParsing)dynLiveObject).SourceFile;
                }

                if (dynLiveObject.GetType() == typeof(Rule))
                    compareObject.RawContent = ((Rule)dynLiveObject).RawRuleFile;
                else if (dynLiveObject.GetType() == typeof(Process))
                    compareObject.RawContent = ((Process)dynLiveObject).RawFile;

            }

            // A live object whose key differs from the snapshot key is dropped, and the snapshot
            // pair is marked Removed.
            if (dynLiveObject != null && result.ContainsKey(dynLiveObject.GetType().ToString() + '_' + dynLiveObject.UniqueName))
            {
                // Compare Source to Target
                ComparePair resultCompareObject = result[dynLiveObject.GetType().ToString() + '_' + dynLiveObject.UniqueName];
                resultCompareObject.Target = compareObject;

                if (dynLiveObject.GetType() == typeof(Rule) || dynLiveObject.GetType() == typeof(Process))
                {
                    // The diff runs before the status is decided and is kept whatever the hashes
                    // say.
                    List<Diff> diffs = StringDifferences.CalculateStringDifferences(resultCompareObject.Source.RawContent, resultCompareObject.Target.RawContent);

                    // For rules and processes, either hash differing is enough, so equal HashValue
                    // with a different RelHashValue still gives ValueChanged.
                    if (resultCompareObject.Source.HashValue != resultCompareObject.Target.HashValue ||
                        resultCompareObject.Source.RelHashValue != resultCompareObject.Target.RelHashValue)
                        resultCompareObject.Status = CompareStatus.ValueChanged;
                    else
                        resultCompareObject.Status = CompareStatus.Equal;

                    resultCompareObject.RawResult = StringDifferences.CalculateStringDifferencesHTML(diffs);

                }
                else
                {
                    // Both conditions must hold: with different dates but the same HashValue, or
                    // with the same dates but different hashes, the status is Equal.
                    if ((resultCompareObject.Source.LastModifiedDate != resultCompareObject.Target.LastModifiedDate) &&
                        resultCompareObject.Source.HashValue != resultCompareObject.Target.HashValue)
                        resultCompareObject.Status = CompareStatus.ValueChanged;
                    else
                        resultCompareObject.Status = CompareStatus.Equal;
                }

                // This key is the same runtime type name key used for the lookup above, so the
                // pair stays a single entry.
                result[dynLiveObject.GetType().ToString() + '_' + dynLiveObject.UniqueName] = resultCompareObject;


            }
            else
            {
                // Target doesn't exist
                comparePair.Status = CompareStatus.Removed;
                // Only the status changes here; Target stays unset.
                result[dynSnapshotObject.GetType().ToString() + '_' + dynSnapshotObject.UniqueName] = comparePair;
            }

            // Group objects by Type
            var returnSet = result.GroupBy(
                pair => pair.Key.Split('_')[0],
                pair => pair.Value,
                (key, g) => new { ObjectType = key, Objects = g.ToList() }).ToDictionary(x => x.ObjectType, x => x.Objects);

            sw.Stop();
            System.Console.WriteLine("Compare Time: " + sw.Elapsed.Ticks.ToString());
            // Groups use the text before the first underscore of each key, which is the runtime
            // type name unless that name itself contains an underscore.
            return returnSet;
        }
    }
}
