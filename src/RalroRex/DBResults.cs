namespace RalroRex
{
    /// <summary>
    /// One difference found by a database-side comparison (IPersistance.CompareObjects, used by
    /// DBCompare). Nothing implements IPersistance, so no caller reads a member of it.
    /// </summary>
    public class xCompareDBObject
    {
    }

    /// <summary>
    /// One hit of a database search (IPersistance.SearchDatabase); no caller reads a member of it.
    /// </summary>
    public class SearchResultObject
    {
    }
}
