/*
 * Reads profile rows through the base repository's query helpers, using the query texts in
 * Queries.
 */
using Fenletia.Connections;
using SqlServerDataAccess.Repository;
using System;
using System.Collections.Generic;

namespace RalroRex.Data_Model.Profiles.Repository
{
    public class ProfilesRepository : BaseRepository
    {
        public IEnumerable<RalroRex.Profile.Profile> GetAll()
        {
            return Query<RalroRex.Profile.Profile>(Queries.ALL_PROFILES);
        }

        /// <summary>
        /// Formats the Guid into PROFILE_BY_VALUE and returns the first matching profile's name, or
        /// null when no row matches.
        /// </summary>
        public string GetProfileByValue(Guid value)
        {
            var result = QueryFirstOrDefault<RalroRex.Profile.Profile>(string.Format(Queries.PROFILE_BY_VALUE, value));
            return result?.ProfileName;
        }
    }
}
