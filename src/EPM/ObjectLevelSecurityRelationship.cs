using RalroRex;

namespace EPM
{
    [CoreClassObject(IsComparable = true)]
    public class ObjectLevelSecurityRelationship : xRelationship
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="ObjectLevelSecurityRelationship"/> class.
        /// </summary>
        public ObjectLevelSecurityRelationship() : base()
        {
        }

        /// <summary>
        /// Binds the new relationship to the given context, which is assigned after the base
        /// constructor has run.
        /// </summary>
        public ObjectLevelSecurityRelationship(xContext Model) : base()
        {
            this.Context = Model;
        }
    }
}
