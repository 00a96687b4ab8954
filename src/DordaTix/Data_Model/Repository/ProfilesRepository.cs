/*
 * Looks up profiles by name and lists the profiles valid for a user.
 */
using SqlServerDataAccess.Repository;
using System;
using System.Collections.Generic;
using System.Linq;

namespace DordaTix.Data_Model.Repository
{
    public class ProfilesRepository : BaseRepository
    {
        public Guid GetByProfileName(string profileName)
        {
            // Single throws when no profile or more than one profile has this name.
            return Query<Guid>("SELECT ID FROM Profiles WHERE Name = @profileName", new { profileName }).Single();
        }

        public List<string> GetValidProfilesForUser(string userName)
        {
            // The user name is quote-escaped before being formatted into the query text.
            return Query<string>(string.Format(Queries.GET_VALID_PROFILES_FOR_USER, EscapeLiteral(userName)));
        }

        private static string EscapeLiteral(string value)
        {
            // Doubles single quotes so the value stays inside a quoted SQL literal. A null input
            // returns null.
            return value?.Replace("'", "''");
        }
    }
}
