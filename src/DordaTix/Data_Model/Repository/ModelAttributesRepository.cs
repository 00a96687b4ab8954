/*
 * Reads and saves model attribute rows stored in attributes.ObjectProperties.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using RalroRex;
using SqlServerDataAccess.Repository;

namespace DordaTix.Data_Model.Repository
{
    public class ModelAttributesRepository : BaseRepository
    {
        public ModelAttributesRepository()
        {
            // GetByContext reads this TableName to build its query.
            TableName = "attributes.ObjectProperties";
        }

        public List<RalroRex.Property> GetByContext(Guid context)
        {
            // Returns every property row whose ContextId matches the given context.
            return Query<Property>(string.Format("SELECT * FROM {0} WHERE ContextId = '{1}'", TableName, context));
        }

        public void Save(IEnumerable<RalroRex.Property> properties)
        {
            base.Save(properties.ToList());
        }
    }
}
