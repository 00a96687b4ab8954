/*
 * Reads and writes attribute rows through the base repository's connection factory. Lookups build
 * SQL text from query templates and map rows with Dapper. Create, update and delete send
 * parameterized commands on an SqlConnection cast from CreateConnection. GetAttributes folds a
 * joined result set into one object per attribute, each holding its list of related object
 * attributes. Each method opens its own connection per call and keeps no state between calls, and
 * any exception is written to the console and rethrown with its original stack trace.
 */
using System;
using System.Collections.Generic;
using Dapper;
using SqlServerDataAccess.Repository; 
using RalroRex.Data_Model.Attributes;
using System.Data.SqlClient;
using System.Linq;

namespace DordaTix.Data_Model.Repository.Attributes
{
    public class AttributesRepository : BaseRepository
    {
        /// <summary>
        /// Get One Attribute
        /// </summary>
        /// <param name="Name">Name value of the attribute</param>
        /// <returns></returns>
        public RalroRex.Data_Model.Attributes.FenletiaAttribute GetAttributeByName(string Name)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();

                    // The name is placed straight into the query text, so each single quote is
                    // doubled to keep it a literal inside an SQL string; for example it's becomes
                    // it''s.
                    var sqlQuery = string.Format(Queries.GET_ATTRIBUTE_BY_NAME, Name?.Replace("'", "''"));
                    using (var conn = CreateConnection()) // new connection
                    {
                        conn.Open();
                        // FirstOrDefault yields null when no row has this name, and the first
                        // mapped row when several do.
                        return Query<RalroRex.Data_Model.Attributes.FenletiaAttribute>(sqlQuery, null).FirstOrDefault();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Gets the list of FenletiaAttribute objects with their related ObjectAttrinbute objects for a qDirectory profile.
        /// </summary>
        /// <param name="ConnectionID">ConnectionID of the selected Profile</param>
        /// <returns></returns>
        public IEnumerable<FenletiaAttribute> GetAttributes(Guid ConnectionID)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();

                    var attributeDictionary = new Dictionary<Guid, FenletiaAttribute>();

                    // The Guid is formatted into the template in its default hyphenated form.
                    string sqlQuery = string.Format(Queries.GET_ATTRIBUTES_FOR_PROFILE, ConnectionID);
                    using (var conn2 = CreateConnection()) // new connection
                    {
                        conn2.Open();
                        // Dapper splits each joined row into an attribute and an object attribute
                        // and calls the lambda once per row, and the dictionary makes rows that
                        // share an attribute ID fill one shared instance. Example: rows (A,x),
                        // (A,y) and (B,no match) give A with [x, y] and B with an empty list.
                        var multiMapResult = conn2                                              
                                               .Query<FenletiaAttribute, ObjectAttribute, FenletiaAttribute>
                                                       (sqlQuery,
                                                        (fenletiaAttribute, objectAttribute) =>
                                                         {
                                                             FenletiaAttribute attributeEntry;

                                                             if (!attributeDictionary.TryGetValue(fenletiaAttribute.ID, out attributeEntry))
                                                             {
                                                                 attributeEntry = fenletiaAttribute;
                                                                 // The list is created on the first sight of an ID so
                                                                 // that it holds only the object attributes gathered
                                                                 // from this result set.
                                                                 attributeEntry.ObjectAttributes = new List<ObjectAttribute>();
                                                                 attributeDictionary.Add(attributeEntry.ID, attributeEntry);
                                                             }

                                                             // A row with no related object attribute maps it to
                                                             // null; skipping it keeps the attribute in the
                                                             // result with an empty list.
                                                             if (objectAttribute != null)
                                                                 attributeEntry.ObjectAttributes.Add(objectAttribute);

                                                             return attributeEntry;
                                                         })
                                               .Distinct()
                                               .ToList();

                        // The lambda returns the shared instance for every row of an attribute, so
                        // Distinct is what cuts the list to one entry per attribute; the three
                        // rows for A and B above become two entries.
                        return multiMapResult;
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Inserts a new Attribute
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        public RalroRex.Data_Model.Attributes.FenletiaAttribute CreateNewAttribute(RalroRex.Data_Model.Attributes.FenletiaAttribute attribute)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();

                    var values = new List<SqlParameter>();
                    string queryFormat = "INSERT INTO attribute.Attributes (ID, ConnectionID, Name, Description) VALUES ({0}, {1}, {2}, {3})";
                    // The format only places parameter names into the statement, and all four
                    // values travel as SqlParameters.
                    var newItemQuery = string.Format(queryFormat, "@ID", "@ConnectionID", "@Name", "@Description");

                    values.Add(new SqlParameter("@ID",  attribute.ID));
                    values.Add(new SqlParameter("@ConnectionID", attribute.ConnectionID));
                    values.Add(new SqlParameter("@Name", attribute.Name));
                    // A null Description is swapped for DBNull.Value, because ADO.NET treats a
                    // parameter whose value is null as not supplied rather than as SQL NULL.
                    values.Add(new SqlParameter("@Description", (object)attribute.Description ?? DBNull.Value));

                    // The cast requires CreateConnection to return an SqlConnection; any other
                    // connection type fails here with InvalidCastException.
                    using (var command = new SqlCommand(newItemQuery, (SqlConnection)connection))
                    {
                        command.Parameters.AddRange(values.ToArray());
                        command.ExecuteNonQuery();
                    }

                    // The same object is handed back unchanged, and nothing is read back from the
                    // database.
                    return attribute;
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Updates an Attribute
        /// </summary>
        /// <param name="attribute"></param>
        /// <returns></returns>
        public bool UpdateAttribute(RalroRex.Data_Model.Attributes.FenletiaAttribute attribute)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();

                    var values = new List<SqlParameter>();
                    // Only Description is written; ID is used solely to find the row.
                    string queryFormat = "UPDATE attribute.Attributes SET Description = {0} WHERE ID = {1}";
                    var newItemQuery = string.Format(queryFormat, "@Description", "@ID");
                    values.Add(new SqlParameter("@ID", attribute.ID));
                    values.Add(new SqlParameter("@Description", (object)attribute.Description ?? DBNull.Value));

                    using (var command = new SqlCommand(newItemQuery, (SqlConnection)connection))
                    {
                        command.Parameters.AddRange(values.ToArray());
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }

            // True is returned whenever no exception occurred, since the affected-row count from
            // ExecuteNonQuery is not checked; an unknown ID also yields true.
            return true;
        }

        /// <summary>
        /// Deletes an attribute
        /// </summary>
        /// <param name="attributeID"></param>
        /// <returns></returns>
        public bool DeleteAttribute(Guid attributeID)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();

                    var values = new List<SqlParameter>();
                    string queryFormat = "DELETE FROM attribute.Attributes WHERE ID = {0}";
                    var newItemQuery = string.Format(queryFormat, "@ID");

                    values.Add(new SqlParameter("@ID", attributeID));


                    using (var command = new SqlCommand(newItemQuery, (SqlConnection)connection))
                    {
                        command.Parameters.AddRange(values.ToArray());
                        command.ExecuteNonQuery();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }

            // As with UpdateAttribute, true means only that the command ran without error, whether
            // or not a row with this ID existed.
            return true;
        }
    }
}
