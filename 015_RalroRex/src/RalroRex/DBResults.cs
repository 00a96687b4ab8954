using System;

namespace RalroRex
{
    /// <summary>
    /// One difference found by a database-side comparison (IPersistance.CompareObjects, used by
    /// DBCompare): a property of an object and its value in each of the two contexts.
    /// </summary>
    public class xCompareDBObject
    {
        public Guid SourceContextID { get; set; }
        public Guid TargetContextID { get; set; }
        public Guid SourceObjectID { get; set; }
        public Guid TargetObjectID { get; set; }
        public string LogicalName { get; set; }
        public string Name { get; set; }
        public string PropertyName { get; set; }
        public string SourceValue { get; set; }
        public string TargetValue { get; set; }
        public xCompareStatus ComparisonStatus { get; set; }

        public override string ToString()
        {
            return LogicalName + " " + Name + "." + PropertyName + ": " + ComparisonStatus;
        }
    }

    /// <summary>
    /// One hit of a database search (IPersistance.SearchDatabase): the object and the property
    /// whose value matched.
    /// </summary>
    public class SearchResultObject
    {
        public Guid ContextID { get; set; }
        public Guid ObjectID { get; set; }
        public string LogicalName { get; set; }
        public string Name { get; set; }
        public string PropertyName { get; set; }
        public string Value { get; set; }

        public override string ToString()
        {
            return LogicalName + " " + Name + "." + PropertyName + " = " + Value;
        }
    }
}
