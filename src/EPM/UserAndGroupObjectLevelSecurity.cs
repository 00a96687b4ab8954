using RalroRex;

namespace EPM
{
    /// <summary>
    /// Represents the EPM.UserAndGroupObjectLevelSecurity core xrelationship object.
    /// </summary>
    /// <seealso cref="RalroRex.xRelationship" />
    public class UserAndGroupObjectLevelSecurity : xRelationship
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="UserAndGroupObjectLevelSecurity"/> class.
        /// </summary>
        public UserAndGroupObjectLevelSecurity() : base()
        {

        }

        /// <summary>
        /// Initializes a new instance of the <see cref="UserAndGroupObjectLevelSecurity"/> class with a context.
        /// </summary>
        public UserAndGroupObjectLevelSecurity(xContext Model) : base()
        {
            // The context is set after the base constructor runs. Unlike
            // ObjectLevelSecurityRelationship, this type carries no CoreClassObject attribute.
            this.Context = Model;
        }
    }
}
