// Stand-in for Dapper.Contrib (Dapper.Contrib.Extensions), which is not served here: Insert (the
// key filled back; an IEnumerable inserts each item), Update, Delete and GetAll over Dapper,
// with the [Table], [Key], [Write(false)] and [Computed] attributes. The SQL is SQLite's.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using System.Reflection;
using Dapper;

namespace Dapper.Contrib.Extensions
{
    [AttributeUsage(AttributeTargets.Class)]
    public class TableAttribute : Attribute
    {
        public TableAttribute(string tableName)
        {
            Name = tableName;
        }

        public string Name { get; set; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class KeyAttribute : Attribute
    {
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class WriteAttribute : Attribute
    {
        public WriteAttribute(bool write)
        {
            Write = write;
        }

        public bool Write { get; }
    }

    [AttributeUsage(AttributeTargets.Property)]
    public class ComputedAttribute : Attribute
    {
    }

    public static class SqlMapperExtensions
    {
        /// <summary>
        /// [Table] name, else the type name with an "s".
        /// </summary>
        private static string TableName(Type type)
        {
            var table = type.GetCustomAttribute<TableAttribute>(true);
            return table != null ? table.Name : type.Name + "s";
        }

        /// <summary>
        /// The [Key] property, else a property named Id.
        /// </summary>
        private static PropertyInfo KeyProperty(Type type)
        {
            var properties = type.GetProperties();
            var key = properties.FirstOrDefault(p => p.IsDefined(typeof(KeyAttribute), true))
                      ?? properties.FirstOrDefault(p => string.Equals(p.Name, "id", StringComparison.OrdinalIgnoreCase));
            if (key == null) throw new DataException(type.Name + " has no [Key] property");
            return key;
        }

        /// <summary>
        /// The columns written by Insert and Update: not the key, not [Computed], not [Write(false)].
        /// </summary>
        private static List<PropertyInfo> WrittenProperties(Type type, PropertyInfo key)
        {
            return type.GetProperties()
                .Where(p => p != key
                            && !p.IsDefined(typeof(ComputedAttribute), true)
                            && (p.GetCustomAttribute<WriteAttribute>(true)?.Write ?? true))
                .ToList();
        }

        private static Type ElementType(Type type)
        {
            if (type.IsArray) return type.GetElementType();
            if (type.IsGenericType && (type.GetGenericTypeDefinition() == typeof(IEnumerable<>)
                                       || type.GetInterfaces().Any(i => i.IsGenericType && i.GetGenericTypeDefinition() == typeof(IEnumerable<>))))
                return type.GetGenericArguments()[0];
            return null;
        }

        /// <summary>
        /// Inserts the entity and sets its key to the new row id, which is returned. An IEnumerable
        /// inserts each item and returns how many were inserted.
        /// </summary>
        public static long Insert<T>(this IDbConnection connection, T entityToInsert) where T : class
        {
            var elementType = ElementType(typeof(T));
            if (elementType != null)
            {
                var count = 0;
                foreach (var item in (IEnumerable)entityToInsert)
                {
                    InsertOne(connection, elementType, item);
                    count++;
                }
                return count;
            }
            return InsertOne(connection, typeof(T), entityToInsert);
        }

        private static long InsertOne(IDbConnection connection, Type type, object entity)
        {
            var key = KeyProperty(type);
            var columns = WrittenProperties(type, key);
            var sql = $"insert into {TableName(type)} ({string.Join(", ", columns.Select(p => p.Name))}) values ({string.Join(", ", columns.Select(p => "@" + p.Name))}); select last_insert_rowid()";
            var id = connection.ExecuteScalar<long>(sql, entity);
            key.SetValue(entity, Convert.ChangeType(id, Nullable.GetUnderlyingType(key.PropertyType) ?? key.PropertyType));
            return id;
        }

        /// <summary>
        /// Updates the row with the entity's key; true when a row was changed.
        /// </summary>
        public static bool Update<T>(this IDbConnection connection, T entityToUpdate) where T : class
        {
            var type = typeof(T);
            var key = KeyProperty(type);
            var columns = WrittenProperties(type, key);
            var sql = $"update {TableName(type)} set {string.Join(", ", columns.Select(p => p.Name + " = @" + p.Name))} where {key.Name} = @{key.Name}";
            return connection.Execute(sql, entityToUpdate) > 0;
        }

        /// <summary>
        /// Deletes the row with the entity's key; true when a row was deleted.
        /// </summary>
        public static bool Delete<T>(this IDbConnection connection, T entityToDelete) where T : class
        {
            var type = typeof(T);
            var key = KeyProperty(type);
            var sql = $"delete from {TableName(type)} where {key.Name} = @{key.Name}";
            return connection.Execute(sql, entityToDelete) > 0;
        }

        public static IEnumerable<T> GetAll<T>(this IDbConnection connection) where T : class
        {
            return connection.Query<T>($"select * from {TableName(typeof(T))}");
        }
    }
}
