using RalroRex;

namespace EPM
{
    /// <summary>
    /// Represents the EPM.UserUserGroup core xrelationship object.
    /// </summary>
    /// <seealso cref="RalroRex.xRelationship" />
    public class UserUserGroup : xRelationship
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserUserGroup"/> class.
        /// </summary>
        public UserUserGroup() : base()
        {

        }
    }
}
