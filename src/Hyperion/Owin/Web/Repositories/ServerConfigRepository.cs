/*
 * Name-value settings store in ServerConfig. PlanningAnalyticsConnectionRepository reads the
 * encryption salt and password from it. The class also returns a fixed string that EncryptPassword
 * appends to that password as key input.
 */
using Dapper;
using Dapper.Contrib.Extensions;
using Hyperion.Contracts.Models;

namespace Hyperion.Owin.Web.Repositories
{
    public class ServerConfigRepository : BaseRepository, IEntityRepository
    {
        /// <summary>
        /// Constant returned by GetFancyString; changing it changes the key input EncryptPassword
        /// uses for every later encryption.
        /// </summary>
        private string FancyString = "ENCRYPTION_KEY_SUFFIX_PLACEHOLDER";
        public void Create(ServerConfig serverConfig)
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                conn.Insert(serverConfig);
            }
        }

        public string FindByName(string name)
        {
            using(var conn = DatabaseConnection())
            {
                conn.Open();
                // Returns null when no row has the name. Because name is not unique, duplicate
                // rows make QuerySingleOrDefault throw.
                return conn.QuerySingleOrDefault<string>("select value from ServerConfig where name = @name", new { name = name });
            }
        }

        public void CreateTable()
        {
            using(var conn = DatabaseConnection())
            {
                conn.Open();
                // The "if not exists" clause makes repeat calls a no-op once the table exists,
                // unlike the CreateTable methods of the other repositories.
                conn.Execute(@"create table if not exists ServerConfig (
                        id integer primary key autoincrement,
                        name varchar(512), 
                        value varchar(512) 
                    )");
            }
        }

        public string GetFancyString()
        {
            return FancyString;
        }
    }
}
