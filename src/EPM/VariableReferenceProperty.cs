using RalroRex;

namespace EPM
{
    /// <summary>
    /// Marked comparable, so variable reference relationships are followed during comparison.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class VariableReferenceProperty : xRelationship
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="VariableReferenceProperty"/> class.
        /// </summary>
        public VariableReferenceProperty() : base()
        {
        }
    }
}
