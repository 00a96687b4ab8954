namespace DordaTix.Deployment
{
    /// <summary>
    /// Enumerator for the status of the comparison
    /// Undefined is mainly for internal usage
    /// Equal means that everything is matching
    /// Added means to say that has been added in Snapshot2
    /// Removed, if removed in Snapshot2
    /// ValueChanged if compare is run on the same object in both snapshots
    /// NotComparable should never occur
    /// </summary>
    public enum CompareStatus
    {
        /// <summary>
        /// Zero is the default, so a new ComparePair starts as Undefined until a status is set.
        /// </summary>
        Undefined = 0,
        /// <summary>
        /// Not described in the summary above; sits between Undefined and NotComparable in the
        /// numbering.
        /// </summary>
        ToBeCompared = 1,
        NotComparable = 2,
        Equal = 3,
        Added = 4,
        Removed = 5,
        ValueChanged = 6
    }
}
