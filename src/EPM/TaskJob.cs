using RalroRex;

namespace EPM
{
    /// <summary>
    /// Marked comparable, so comparison descends through task job relationships.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class TaskJob : xRelationship
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskJob"/> class.
        /// </summary>
        public TaskJob() : base()
        {
        }
    }
}
