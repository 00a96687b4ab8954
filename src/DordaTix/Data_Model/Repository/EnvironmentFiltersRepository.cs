/*
 * Builds a map from each environment ID in a profile to that environment's filters. It runs one
 * query for the environment IDs, then one filter query per environment, with the profile name
 * quote-escaped before it is formatted into both queries.
 */
using DordaTix.Data_Model.Filters;
using SqlServerDataAccess.Repository;
using System;
using System.Collections.Generic;

namespace DordaTix.Data_Model.Repository
{
    public class EnvironmentFiltersRepository : BaseRepository
    {
        public Dictionary<Guid, List<EnvironmentFilter>> GetEnvironmentFiltersDictionary(string profile)
        {
            var result = new Dictionary<Guid, List<EnvironmentFilter>>();

            //Get all environments available in profile
            var environmentIds = Query<Guid>(string.Format(Queries.GET_ENVIRONMENTS, EscapeLiteral(profile)));

            //Loop through environments in profile and grab all filter details
            foreach (Guid environmentId in environmentIds)
            {
                // Each environment gets its own query, so a profile with N environments costs N+1
                // round trips.
                var filters = Query<EnvironmentFilter>(string.Format(Queries.GET_ENVIRONMENTFILTERS, EscapeLiteral(profile), environmentId.ToString()));

                // Dictionary.Add throws if the environment query returns the same ID twice.
                result.Add(environmentId, filters);
            }

            return result;
        }

        /// <summary>
        /// Doubles single quotes so the value stays inside a quoted SQL literal. For example, a'b
        /// becomes a''b. A null input returns null.
        /// </summary>
        private static string EscapeLiteral(string value)
        {
            return value?.Replace("'", "''");
        }
    }
}
