using RalroRex;

namespace EPM
{
    /// <summary>
    /// Marked comparable, so comparison descends through task form relationships.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class TaskForm : xRelationship
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="TaskForm"/> class.
        /// </summary>
        public TaskForm() : base()
        {
        }
    }
}
