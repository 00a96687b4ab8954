// Stand-in for SqlServerDataAccess, a private library that is not served: the base class of the
// SQL Server repositories (RalroRex.Data_Model.*.Repository, DordaTix.Data_Model.Repository)
// with the members they call, built on Dapper over System.Data.SqlClient.
// - The connection string is the app's connection string named "SqlServerDataAccess" (else the
//   first one configured, else the app setting "SqlServerConnectionString").
// - Query/QueryFirstOrDefault/Execute/ExecuteScalar run the SQL text given, with Dapper
//   parameters from param.
// - Save inserts entities into TableName (every simple-typed property except an [AutoIncrement]
//   one); Update sets every other column WHERE key = @key, the key being the [Key] property.
// The Windows service itself keeps its data in SQLite and never opens these repositories.
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Configuration;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Reflection;
using Dapper;

namespace SqlServerDataAccess
{
    /// <summary>
    /// Raised when the SQL Server connection cannot be made or a statement fails.
    /// </summary>
    [Serializable]
    public class DataAccessException : Exception
    {
        public DataAccessException(string message, Exception inner = null) : base(message, inner) { }
    }
}

// The callers name these namespaces in using directives but use nothing of them.
namespace SqlServerDataAccess.Exceptions { }

namespace SqlServerDataAccess.Extensions { }

namespace SqlServerDataAccess.Repository
{
    /// <summary>
    /// The column is filled by the database (IDENTITY): Save leaves it out.
    /// </summary>
    [AttributeUsage(AttributeTargets.Property)]
    public class AutoIncrementAttribute : Attribute { }

    public abstract class BaseRepository
    {
        /// <summary>
        /// The table Save and Update write to (schema-qualified if needed).
        /// </summary>
        public string TableName { get; set; }

        public virtual string ConnectionString
        {
            get
            {
                var named = ConfigurationManager.ConnectionStrings["SqlServerDataAccess"];
                if (named != null) return named.ConnectionString;
                foreach (ConnectionStringSettings cs in ConfigurationManager.ConnectionStrings)
                    if (!string.IsNullOrEmpty(cs.ConnectionString) && cs.Name != "LocalSqlServer") return cs.ConnectionString;
                return ConfigurationManager.AppSettings["SqlServerConnectionString"];
            }
        }

        /// <summary>
        /// A new, closed connection.
        /// </summary>
        public virtual SqlConnection CreateConnection()
        {
            string cs = ConnectionString;
            if (string.IsNullOrEmpty(cs))
                throw new DataAccessException("No SQL Server connection string is configured.");
            return new SqlConnection(cs);
        }

        public List<T> Query<T>(string sql, object param = null)
        {
            using (var c = CreateConnection())
                return c.Query<T>(sql, param).ToList();
        }

        public T QueryFirstOrDefault<T>(string sql, object param = null)
        {
            using (var c = CreateConnection())
                return c.QueryFirstOrDefault<T>(sql, param);
        }

        public int Execute(string sql, object param = null)
        {
            using (var c = CreateConnection())
                return c.Execute(sql, param);
        }

        public object ExecuteScalar(string sql, object param = null)
        {
            using (var c = CreateConnection())
                return c.ExecuteScalar(sql, param);
        }

        private static bool IsSimple(Type t)
        {
            t = Nullable.GetUnderlyingType(t) ?? t;
            return t.IsPrimitive || t.IsEnum || t == typeof(string) || t == typeof(decimal) || t == typeof(DateTime)
                || t == typeof(DateTimeOffset) || t == typeof(TimeSpan) || t == typeof(Guid) || t == typeof(byte[]);
        }

        private static List<PropertyInfo> Columns(Type t)
        {
            return t.GetProperties(BindingFlags.Public | BindingFlags.Instance)
                .Where(p => p.CanRead && p.CanWrite && p.GetIndexParameters().Length == 0 && IsSimple(p.PropertyType))
                .ToList();
        }

        /// <summary>
        /// Inserts every entity into TableName; returns the number of rows written.
        /// </summary>
        public int Save<T>(List<T> entities)
        {
            if (entities == null || entities.Count == 0) return 0;
            var cols = Columns(typeof(T)).Where(p => !p.IsDefined(typeof(AutoIncrementAttribute), true)).ToList();
            string sql = "INSERT INTO " + TableName + " (" + string.Join(", ", cols.Select(p => "[" + p.Name + "]"))
                + ") VALUES (" + string.Join(", ", cols.Select(p => "@" + p.Name)) + ")";
            return Execute(sql, entities);
        }

        /// <summary>
        /// Writes every column of entity to the row with its key; returns the number of rows changed.
        /// </summary>
        public int Update<T>(T entity)
        {
            var cols = Columns(typeof(T));
            var key = cols.FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute), true));
            if (key == null) throw new DataAccessException(typeof(T).Name + " has no key property to update by.");
            var set = cols.Where(p => p != key && !p.IsDefined(typeof(AutoIncrementAttribute), true));
            string sql = "UPDATE " + TableName + " SET " + string.Join(", ", set.Select(p => "[" + p.Name + "] = @" + p.Name))
                + " WHERE [" + key.Name + "] = @" + key.Name;
            return Execute(sql, entity);
        }
    }
}
