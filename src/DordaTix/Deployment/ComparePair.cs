/*
 * Pairs a source and a target object with the raw comparison output and its status.
 */
namespace DordaTix.Deployment
{
    public struct ComparePair
    {
        public CompareObject Source;
        public CompareObject Target;
        public string RawResult;
        public CompareStatus Status;
    }
}
