/*
 * Loads deployment objects from Queries templates: all of them, those of one object type, or those
 * missing for a server URL. Each result is sorted by Created ascending.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using DordaTix.Data_Model.Repository;
using SqlServerDataAccess.Repository;
using TM1.Deployment;

namespace TM1.Repository
{
    public class DeploymentObjectRepository : BaseRepository
    {
        public IEnumerable<DeploymentObject> GetAll()
        {
            return Query<DeploymentObject>(Queries.ALL_DEPLOYMENT_OBJECTS, null).OrderBy(x => x.Created);
        }

        public IEnumerable<DeploymentObject> GetByType(ObjectType type)
        {
            var query = string.Format(Queries.ALL_DEPLOYMENT_OBJECTS_FOR_TYPE, (int) type);
            return Query<DeploymentObject>(query, null).OrderBy(x => x.Created);
        }

        public IEnumerable<DeploymentObject> GetMissingDeploymentsForUrl(ObjectType type, string url)
        {
            // The type goes in as its integer value, and quotes in the URL are doubled, because
            // both are formatted into the SQL text.
            var query = string.Format(Queries.MISSING_DEPLOYMENT_OBJECTS_FOR_URL, (int)type, url?.Replace("'", "''"));
            return Query<DeploymentObject>(query, null).OrderBy(x => x.Created);
        }
    }
}
