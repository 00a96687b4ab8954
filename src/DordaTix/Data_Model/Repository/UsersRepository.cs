/*
 * Counts and lists the distinct usernames in ProfilesBySysUser, so a user with several profiles is
 * counted and listed once.
 */
using SqlServerDataAccess.Repository;
using System.Collections.Generic;
using System.Linq;

namespace DordaTix.Data_Model.Repository
{
    public class UsersRepository : BaseRepository
    {

        public int UsersCount()
        {
            return Query<int>(string.Format("SELECT COUNT(DISTINCT Username) FROM ProfilesBySysUser"), null).First();
        }

        public List<string> Users()
        {
            return Query<string>("SELECT DISTINCT Username FROM ProfilesBySysUser", null).ToList();
        }
    }
}
