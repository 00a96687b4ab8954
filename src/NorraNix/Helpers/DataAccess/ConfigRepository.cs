using System;
using System.Data.SQLite;
using Dapper;

namespace NorraNix.Helpers.DataAccess
{
    /// <summary>
    /// Reads server settings (name/value rows of the ServerConfig table) from the program's SQLite
    /// database, the same file and table the service's ServerConfigRepository writes.
    /// </summary>
    public class ConfigRepository
    {
        public static string DatabaseLocation { get => AppDomain.CurrentDomain.BaseDirectory + "\\..\\FenleTia.sqlite"; }

        /// <summary>
        /// Returns the setting converted to T, or default(T) when the name is absent.
        /// </summary>
        public T GetServerConfigValue<T>(string name)
        {
            using (var conn = new SQLiteConnection("Data Source=" + DatabaseLocation))
            {
                conn.Open();
                var value = conn.QueryFirstOrDefault<string>("select value from ServerConfig where name = @name", new { name = name });

                if (value == null) return default(T);

                return (T)Convert.ChangeType(value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
            }
        }
    }
}
