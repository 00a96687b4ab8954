using RalroRex;

namespace EPM
{
    /// <summary>
    /// Marked comparable, so relationships of this type are followed when two objects are compared.
    /// </summary>
    [CoreClassObject(IsComparable = true)]
    public class SystemSettingsEmailOptions : xRelationship
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="SystemSettingsEmailOptions"/> class.
        /// </summary>
        public SystemSettingsEmailOptions() : base()
        {
        }
    }
}
