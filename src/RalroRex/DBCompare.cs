/*
 * Pairs two transports' columns through xComparisonResult, then asks an IPersistance provider for
 * database-side results for the two IDs and times the whole call. The column pairs keep their
 * Undefined statuses, and comparing contexts returns null.
 */
using System.Diagnostics;


namespace RalroRex
{
    public class DBCompare : IXComparer
    {
        private IPersistance db;

        public DBCompare(IPersistance DatabaseProvider)
        {
            db = DatabaseProvider;
        }

        /// <summary>
        /// Both transports are dereferenced for ID and LogicalName, so neither may be null.
        /// </summary>
        public xComparisonResult Compare(xTransport Source, xTransport Target)
        {
            Stopwatch timer = new Stopwatch();
            timer.Start();
            
            xComparisonResult result = new xComparisonResult(Source,Target);


            result.DataBaseResults = db.CompareObjects(Source.ID, Target.ID, Source.LogicalName, "object", "");
            timer.Stop();
            result.ElapsedMilliseconds = timer.Elapsed.TotalMilliseconds;
            return result;
        }

        public xComparisonResultContext Compare(xContext SourceContext, xContext TargetContext)
        {
            return null;
        }
    }
}
