using RalroRex;

namespace EPM
{
    /// <summary>
    /// Marked comparable, so comparison descends through task calculation relationships.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class TaskCalculation : xRelationship
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskCalculation"/> class.
        /// </summary>
        public TaskCalculation() : base()
        {
        }
    }
}
