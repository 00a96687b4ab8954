/*
 * Comparison contract returning source/target pairs grouped by string key, for whole models,
 * single objects, or one model's file list.
 */
using System.Collections.Generic;

namespace DordaTix.Deployment
{
    public interface IComparer
    {
        Dictionary<string, List<ComparePair>> Compare(global::TM1.Model SnapshotSource, global::TM1.Model SnapshotTarget);
        Dictionary<string, List<ComparePair>> SingleObjectCompare(RalroRex.xObject snapshotObject, RalroRex.xObject liveObject);
        Dictionary<string, List<ComparePair>> GetFileList(global::TM1.Model SnapshotSource);
    }
}
