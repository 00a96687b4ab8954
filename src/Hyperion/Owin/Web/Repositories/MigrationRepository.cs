/*
 * Lists and records applied migrations and executes raw SQL scripts. Each method opens and
 * disposes its own connection, so running a script and recording it with Create are separate steps
 * with no shared transaction.
 */
using Dapper;
using Dapper.Contrib.Extensions;
using Hyperion.Owin.Web.Models;
using System.Collections.Generic;
using System.Linq;

namespace Hyperion.Owin.Web.Repositories
{
    public class MigrationRepository : BaseRepository
    {
        public IEnumerable<Migration> GetAll()
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                // ToList materialises the rows before the connection is disposed.
                return conn.GetAll<Migration>().ToList();
            }
        }

        public Migration Create(Migration m)
        {
            using (var conn = DatabaseConnection())
            {
                conn.Open();
                conn.Insert(m);
            }
            return m;
        }

        public void RunScript(string script)
        {
            using(var conn = DatabaseConnection())
            {
                conn.Open();
                // The whole script is sent as a single Execute call with no parameters and no
                // transaction.
                conn.Execute(script);
            }
        }
    }
}
