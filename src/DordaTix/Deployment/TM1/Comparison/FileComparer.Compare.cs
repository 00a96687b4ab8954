/*
 * Builds a side-by-side comparison of two model snapshots, matching objects by their runtime type
 * name plus UniqueName. Filtered source objects are entered first, each as Added. Each filtered
 * target object then either fills the Target of the matching entry and sets its status from hashes
 * or dates, or becomes a new Removed entry. The combined entries are grouped by type and returned.
 * The connection record of each snapshot is looked up by ConnectionID so that each side carries
 * its connection type and QD package flag.
 */
using Fenletia.Connections;
using DordaTix.Deployment.Comparison.Algorithms;
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Linq.Expressions;
using System.Web;
using TM1;
using Process = TM1.Process;
using RalroRex;

namespace DordaTix.Deployment.TM1.Comparison
{
    public partial class FileComparer
    {
        public Dictionary<string, List<ComparePair>> Compare(global::TM1.Model snapshotSource, global::TM1.Model snapshotTarget)
        {
            Stopwatch stopwatch = new Stopwatch();
            stopwatch.Start();
            // Keys ignore case, so two keys that differ only in letter case share one entry, and a
            // later write replaces the earlier pair.
            Dictionary<string, ComparePair> listOutput = new Dictionary<string, ComparePair>(StringComparer.InvariantCultureIgnoreCase);
            // The connection row is fetched with a filter on ID built from the snapshot's
            // ConnectionID, and only the first matching row is used.
            var connSource = _dbProvider.GetObjects<Connection>("dbo", "Connections", string.Empty,
                    new[] { "ID = '" + snapshotSource.ConnectionID.ToString() + "'" }).FirstOrDefault();
            var connTarget = _dbProvider.GetObjects<Connection>("dbo", "Connections", string.Empty,
                    new[] { "ID = '" + snapshotTarget.ConnectionID.ToString() + "'" }).FirstOrDefault();
            // An object passes only when its full type name equals an entry in _allowedTypes. An
            // object implementing IObjectInvalid must also have isInvalid false. An IFileParsing
            // object must also have a non-blank SourceFile. An object implementing neither
            // interface passes on type alone.
            var sources = snapshotSource.Objects.Where(x => _allowedTypes.Any(z => x.GetType().ToString().Equals(z) && ((x is IObjectInvalid && !((IObjectInvalid)x).isInvalid) || !(x is IObjectInvalid)) && ((x is IFileParsing && !String.IsNullOrWhiteSpace(((IFileParsing)x).SourceFile)) || !(x is IFileParsing))));
            var targets = snapshotTarget.Objects.Where(x => _allowedTypes.Any(z => x.GetType().ToString().Equals(z) && ((x is IObjectInvalid && !((IObjectInvalid)x).isInvalid) || !(x is IObjectInvalid)) && ((x is IFileParsing && !String.IsNullOrWhiteSpace(((IFileParsing)x).SourceFile)) || !(x is IFileParsing))));
            // Because obj is dynamic, members such as ID, Name, HashValue and Context are resolved
            // at run time for whatever object type is present.
            foreach (dynamic obj in sources)
            {
                // Only file-backed objects become entries, so allowed types that do not implement
                // IFileParsing are skipped here.
                if (obj != null && obj is IFileParsing)
                {

                    // ParentID is set only when GetParent returns a parent; otherwise it keeps its
                    // default.
                    xObject parent = GetParent(obj);
                    var source = new CompareObject()
                    {
                        ID = obj.ID,
                        ObjectType = obj.LogicalName,
                        ObjectName = obj.Name,
                        HashValue = obj.HashValue,
                        RelHashValue = obj.RelHashValue,
                        ConnectionType = connSource.ConnectionType(),
                        SourceQDPackage = connSource.UseQDPackage
                    };
                    if (parent != null)
                        source.ParentID = parent.ID;
                    source.LastModifiedDate = (obj as IFileParsing).LastUpdateFile;
                    // The stored file name is relative to the object's database directory, while
                    // ObjectFullFileName keeps the absolute path.
                    source.ObjectFileName = global::TM1.PathExtensions.GetRelativePath(obj.Context.DatabaseDirectory, (obj as IFileParsing).SourceFile,
                       true);
                    source.ObjectFullFileName = (obj as IFileParsing).SourceFile;

                    // Raw text is captured only when the type is exactly Rule or Process, because
                    // only these two types get a line diff later.
                    if (obj != null && obj.GetType() == typeof(Rule))
                    {
                        source.RawContent = (obj as Rule).RawRuleFile;
                    }
                    else if (obj.GetType() == typeof(Process))
                    {
                        source.RawContent = (obj as Process).RawFile;
                    }


                    // Every source entry starts as Added and stays that way unless a target with
                    // the same key is found below.
                    var pair = new ComparePair() { Status = CompareStatus.Added, RawResult = string.Empty, Source = source };
                    // For example, a Rule named Sales is stored under its full type name, then an
                    // underscore, then Sales.
                    listOutput[obj.GetType().ToString() + '_' + obj.UniqueName] = pair;
                }
            }
            foreach(dynamic obj in targets)
            {
                if (obj != null && obj is IFileParsing && ((obj is IObjectInvalid && !((IObjectInvalid)obj).isInvalid) || !(obj is IObjectInvalid)) && ((obj is IFileParsing && !String.IsNullOrWhiteSpace(((IFileParsing)obj).SourceFile)) || !(obj is IFileParsing)))
                {

                    xObject parent = GetParent(obj);
                    var target = new CompareObject()
                    {
                        ID = obj.ID,
                        ObjectType = obj.LogicalName,
                        ObjectName = obj.Name,
                        HashValue = obj.HashValue,
                        RelHashValue = obj.RelHashValue,
                        ConnectionType = connTarget.ConnectionType(),
                        SourceQDPackage = connTarget.UseQDPackage
                    };
                    if (parent != null)
                        target.ParentID = parent.ID;
                    target.LastModifiedDate = (obj as IFileParsing).LastUpdateFile;
                    // SourceFile is checked before the relative path is computed, so a blank value
                    // leaves both file name fields unset.
                    if (!String.IsNullOrWhiteSpace((obj as IFileParsing).SourceFile))
                    {
                        target.ObjectFileName = global::TM1.PathExtensions.GetRelativePath(obj.Context.DatabaseDirectory, (obj as IFileParsing).SourceFile,
                   true);
                        target.ObjectFullFileName = (obj as IFileParsing).SourceFile;
                    }

                    if (obj.GetType() == typeof(Rule))
                    {
                        target.RawContent = (obj as Rule).RawRuleFile;
                    }
                    else if (obj.GetType() == typeof(Process))
                    {
                        target.RawContent = (obj as Process).RawFile;
                    }
                    ComparePair fileOutput;
                    // A matching key means the object exists on both sides, so the existing pair
                    // is completed rather than replaced.
                    if (listOutput.ContainsKey(obj.GetType().ToString() + '_' + obj.UniqueName))
                    {
                        fileOutput = listOutput[obj.GetType().ToString() + '_' + obj.UniqueName];
                        fileOutput.Target = target;
                        if (obj.GetType() == typeof(Rule) || obj.GetType() == typeof(Process))
                        {
                            // For rules and processes the diff is always computed and its HTML is
                            // stored, even when the status turns out Equal.
                            var lines = StringDifferences.CalculateStringDifferences(fileOutput.Source.RawContent, fileOutput.Target.RawContent);
                            // Either hash differing marks a change, so an equal HashValue with a
                            // different RelHashValue still gives ValueChanged.
                            if (fileOutput.Source.HashValue != fileOutput.Target.HashValue || fileOutput.Source.RelHashValue != fileOutput.Target.RelHashValue)
                                fileOutput.Status = CompareStatus.ValueChanged;
                            else
                                fileOutput.Status = CompareStatus.Equal;
                            fileOutput.RawResult = StringDifferences.CalculateStringDifferencesHTML(lines);
                        }
                        else
                        {
                            var date1 = fileOutput.Source.LastModifiedDate;
                            var date2 = fileOutput.Target.LastModifiedDate;
                            // Other types need both a different modified date and a different
                            // HashValue; a new date with the same hash, or a new hash with the
                            // same date, gives Equal.
                            if (!date1.Equals(date2) && fileOutput.Source.HashValue != fileOutput.Target.HashValue)
                                fileOutput.Status = CompareStatus.ValueChanged;
                            else
                                fileOutput.Status = CompareStatus.Equal;
                        }
                    }
                    else
                    {
                        // A target with no source counterpart becomes Removed and has no Source
                        // object.
                        fileOutput = new ComparePair() { RawResult = string.Empty, Status = CompareStatus.Removed, Target = target };
                    }
                    listOutput[obj.GetType().ToString() + '_' + obj.UniqueName] = fileOutput;

                }
            }

            // Each group key is the text before the first underscore of the entry key, and each
            // group lists the pairs that share that key.
            var dict = listOutput.GroupBy(pair => pair.Key.Split('_')[0]).ToDictionary(s => s.Key, s => s.Select(x => x.Value).ToList());
            stopwatch.Stop();
            // Elapsed time is printed as TimeSpan ticks of 100 nanoseconds, not milliseconds.
            Console.WriteLine("Compare Time: " + stopwatch.Elapsed.Ticks.ToString());
            return dict;
        }
    }
}
