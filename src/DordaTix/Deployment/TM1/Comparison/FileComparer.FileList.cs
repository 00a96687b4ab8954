/*
 * Builds, from a model snapshot, lists of file-backed objects grouped by runtime type name, each
 * wrapped as an undecided comparison entry. The snapshot's connection is looked up once and its
 * type and package flag are copied into every entry. Each kept object yields a CompareObject with
 * parent, date, size, file paths and, for rules and processes, raw text. Entries are keyed
 * case-insensitively by type and unique name, so a later duplicate replaces an earlier one.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using Fenletia.Connections;
using TM1;
using RalroRex;

namespace DordaTix.Deployment.TM1.Comparison
{
    public partial class FileComparer : IComparer
    {
        public Dictionary<string, List<ComparePair>> GetFileList(Model snapshotSource)
        {
            var stopWatch = new Stopwatch();
            stopWatch.Start();
            var comparePairs = new Dictionary<string, ComparePair>(StringComparer.InvariantCultureIgnoreCase);
            var connection = _dbProvider.GetObjects<Connection>("dbo", "Connections",
                string.Empty, new[] { $"ID = '{snapshotSource.ConnectionID}'" }).FirstOrDefault();
          
            // An object passes only if its type name exactly equals an allowed entry, it is not
            // flagged invalid when it supports that flag, and it has a non-blank source file when
            // it parses files.
            foreach (dynamic t in snapshotSource.Objects.Where(x =>
                _allowedTypes.Any(z => x.GetType().ToString().Equals(z) &&
                                       (!(x is IObjectInvalid) ||
                                        x is IObjectInvalid invalid && !invalid.isInvalid) &&
                                       (!(x is IFileParsing) ||
                                        x is IFileParsing parsing && !string.IsNullOrWhiteSpace(parsing.SourceFile)))))
            {
                if (t != null && t is IFileParsing)
                {
                    xObject parent = GetParent(t);
                    var pair = new CompareObject()
                    {
                        ID = t.ID,
                        ObjectType = t.LogicalName,
                        ObjectName = t.Name,
                        ConnectionType = connection.ConnectionType(),
                        SourceQDPackage =  connection.UseQDPackage
                    };
                    if (parent != null)
                        pair.ParentID = parent.ID;

                    pair.LastModifiedDate = ((IFileParsing)t).LastUpdateFile;
                    pair.ObjectFileSize = t.FileSize;

                    // With an empty database directory the unique name is used, with '@' turned
                    // into '/', so "a@b" gives "a/b"; otherwise the source path is made relative
                    // to that directory.
                    if (t.Context.DatabaseDirectory.ToString() == string.Empty)
                        pair.ObjectFileName = t.UniqueName.ToString().Replace('@', '/');
                    else
                        pair.ObjectFileName = PathExtensions.GetRelativePath(t.Context.DatabaseDirectory,
                            ((IFileParsing)t).SourceFile, true);
                    pair.ObjectFullFileName = ((IFileParsing)t).SourceFile;

                    // Exact type checks, so subclasses of Rule or Process get no raw content.
                    if (t != null && t.GetType() == typeof(Rule))
                    {
                        var rule = (Rule)t;
                        pair.RawContent = rule.RawRuleFile;
                    }
                    else if (t.GetType() == typeof(global::TM1.Process))
                    {
                        var proc = (global::TM1.Process)t;
                        pair.RawContent = proc.RawFile;
                    }

                    // Only the source side is set; status starts as Undefined with an empty raw
                    // result.
                    var result = new ComparePair
                    {
                        Status = CompareStatus.Undefined,
                        RawResult = string.Empty,
                        Source = pair
                    };
                    
                    // For type "TM1.Rule" and unique name "X" the key is "TM1.Rule_X";
                    // "TM1.Rule_x" would overwrite it.
                    comparePairs[t.GetType().ToString() + '_' + t.UniqueName] = result;
                }
            }

            // Taking the text before the first '_' turns "TM1.Rule_X" back into "TM1.Rule" as the
            // group key.
            var dic = comparePairs.GroupBy(pair => pair.Key.Split(new[] {'_'})[0])
                .ToDictionary(s => s.Key, s => s.Select(x => x.Value).ToList());
            return dic;
        }
    }
}
