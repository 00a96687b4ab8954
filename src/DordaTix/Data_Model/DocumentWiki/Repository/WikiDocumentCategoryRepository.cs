/*
 * Reads and writes document categories in the DocumentCategories table through the connection and
 * Query helpers inherited from BaseRepository. Reads run named statements from Queries with values
 * formatted into the SQL text. Creates, updates and deletes each build one batched statement with
 * index-suffixed parameters (@ID0, @Name0, @ID1 and so on) and run it on a single opened
 * connection. Deletion never removes rows: it clears Active, and only for categories whose
 * wiki-page check returns zero. Write methods print any exception to the console and rethrow it,
 * and they return early without running a statement when there is nothing to write.
 */
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Linq;

using FileReader;
using TM1;

using DordaTix.Data_Model.Repository;

using NorraNix.Helpers.DataAccess;

using SqlServerDataAccess;
using SqlServerDataAccess.Exceptions;
using SqlServerDataAccess.Extensions;
using SqlServerDataAccess.Repository;



namespace DordaTix.Data_Model.DocumentWiki.Repository
{
    public class WikiDocumentCategoryRepository : BaseRepository
    {
        /// <summary>
        /// Returns one string per row of the allowed-icons query, passing no parameters.
        /// </summary>
        public IEnumerable<string> GetAllowedDocumentIcons()
        {
            IEnumerable<string> result;
            result = Query<string>(Queries.ALL_ALLOWED_DOCUMENT_CATEGORY_ICONS, null);

            return result;
        }

        public IEnumerable<DordaTix.Data_Model.Documents.DocumentCategory> GetDocumentCategoriesByProfile(string profile)
        {
            IEnumerable<DordaTix.Data_Model.Documents.DocumentCategory> result;
            // Apostrophes in the profile are doubled before it is formatted into the query text,
            // so a profile a'b is written as a''b. A null profile stays null, and string.Format
            // inserts it as empty text.
            result = Query<DordaTix.Data_Model.Documents.DocumentCategory>(string.Format(Queries.DOCUMENT_CATEGORIES_BY_PROFILE, profile?.Replace("'", "''")), null);

            return result;
        }

        private static readonly NorraNix.Helpers.DataAccess.ConfigRepository _configRepository = new ConfigRepository();

        public List<DordaTix.Data_Model.Documents.DocumentCategory> CreateNewDocumentCategories(
            List<DordaTix.Data_Model.Documents.DocumentCategory> categories, string profile)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();

                    var sqlParameters = new List<SqlParameter>();

                    var sql = string.Empty;
                    var sqlUnionInsert = " UNION SELECT {0}, {1}, {2}, {3}, 1, {4}";

                    for (var i = 0; i < categories.Count(); i++)
                    {
                        if (sql.IsNullOrEmpty())
                        {
                            var sqlInsert =
                                "INSERT INTO DocumentCategories (ID, Name, Description, Icon, Active, Profile) SELECT {0}, {1}, {2}, {3}, 1, {4}";
                            sql = string.Format(sqlInsert, "@ID" + i, "@Name" + i, "@Description" + i, "@Icon" + i, "@Profile" + i);
                        }
                        else
                        {
                            sql += string.Format(sqlUnionInsert, "@ID" + i, "@Name" + i, "@Description" + i, "@Icon" + i, "@Profile" + i);
                        }

                        sqlParameters.Add(new SqlParameter("@ID" + i, categories.ElementAt(i).ID));
                        sqlParameters.Add(new SqlParameter("@Name" + i, categories.ElementAt(i).Name));
                        // A SqlParameter whose value is null is not sent as SQL NULL, so a missing
                        // Description is passed as DBNull.Value instead.
                        sqlParameters.Add(new SqlParameter("@Description" + i, (object)categories.ElementAt(i).Description ?? DBNull.Value));
                        sqlParameters.Add(new SqlParameter("@Icon" + i, categories.ElementAt(i).Icon));
                        // An empty or null profile is stored as NULL rather than as an empty
                        // string.
                        if (profile.IsNullOrEmpty())
                        {
                            sqlParameters.Add(new SqlParameter("@Profile" + i, DBNull.Value));
                        }
                        else
                        {
                            sqlParameters.Add(new SqlParameter("@Profile" + i, profile));
                        }
                    }

                    // An empty list leaves sql empty, so nothing is executed and the list is
                    // returned as it came in.
                    if (sql.IsNullOrEmpty())
                    {
                        return categories;
                    }

                    using (var command = new SqlCommand(sql, connection))
                    {
                        command.Parameters.AddRange(sqlParameters.ToArray());
                        command.ExecuteNonQuery();
                    }
                }



                return categories;
            }
            catch (Exception ex)
            {
                // The exception is printed and then rethrown with its original stack trace, so
                // callers still see the failure.
                Console.WriteLine(ex);
                throw;
            }
        }


        /// <summary>
        /// Update the document categories.
        /// </summary>
        public bool UpdateDocumentCategories(List<DordaTix.Data_Model.Documents.DocumentCategory> categories)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();

                    var sqlParameters = new List<SqlParameter>();

                    var sql = String.Empty;
                    // Each category adds one UPDATE line keyed by its ID, so two categories give
                    // two statements sent together in one batch. Only Name, Description and Icon
                    // change. An ID that matches no row updates nothing and raises no error.
                    for (var i = 0; i < categories.Count(); i++)
                    {
                        sql += String.Format("UPDATE DocumentCategories SET Name = {0}, Description = {1}, Icon = {2} WHERE ID = {3} \r\n", "@Name" + i, "@Description" + i, "@Icon" + i, "@ID" + i);
                        sqlParameters.Add(new SqlParameter("@ID" + i, categories.ElementAt(i).ID));
                        sqlParameters.Add(new SqlParameter("@Name" + i, categories.ElementAt(i).Name));
                        sqlParameters.Add(new SqlParameter("@Description" + i, (object)categories.ElementAt(i).Description ?? DBNull.Value));
                        sqlParameters.Add(new SqlParameter("@Icon" + i, categories.ElementAt(i).Icon));
                    }

                    // No categories means no statements, and that is reported as success.
                    if (sql.IsNullOrEmpty())
                    {
                        return (true);
                    }

                    using (var command = new SqlCommand(sql, connection))
                    {
                        command.Parameters.AddRange(sqlParameters.ToArray());
                        command.ExecuteNonQuery();
                    }
                }



            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }


            // True is returned whenever no exception occurred. It does not report how many rows
            // changed.
            return (true);
        }


        /// <summary>
        /// Delete the document categories.
        /// </summary>
        public bool DeleteDocumentCategories(List<DordaTix.Data_Model.Documents.DocumentCategory> categories)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();

                    var sqlParameters = new List<SqlParameter>();

                    var sql = String.Empty;

                    // Each category is checked with its own query before it joins the batch.
                    // Single throws unless the check returns exactly one row.
                    for (var i = 0; i < categories.Count(); i++)
                    {
                        //check if any wiki pages are assigned to this category
                        int wikiPagesAttached = Query<int>(string.Format(Queries.CHECK_CATEGORY_EMPTY, categories.ElementAt(i).ID), null).Single();
                        // Categories that still have wiki pages are skipped silently and their
                        // index is left out of the parameters. The batch may therefore use @ID0
                        // and @ID2 but not @ID1.
                        if (wikiPagesAttached == 0) //continue if count == 0
                        {
                            sql += String.Format("UPDATE dbo.DocumentCategories SET Active = 0 WHERE ID = {0} \r\n", "@ID" + i);
                            sqlParameters.Add(new SqlParameter("@ID" + i, categories.ElementAt(i).ID));
                        }

                    }

                    // When every category was skipped or the list was empty, nothing runs and the
                    // result is still true. The return value therefore does not tell skipped
                    // categories apart from deactivated ones.
                    if (sql.IsNullOrEmpty())
                    {
                        return (true);
                    }

                    using (var command = new SqlCommand(sql, connection))
                    {
                        command.Parameters.AddRange(sqlParameters.ToArray());
                        command.ExecuteNonQuery();
                    }
                }

            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }


            return (true);
        }


        /// <summary>
        /// Returns true when the category lookup for the given id finds any document categories.
        /// </summary>
        public bool IsDocumentCategoryAttachedToSingleProfile(Guid id)
        {
            // The Guid is written into the query in its default hyphenated form. A null result
            // from Query is treated the same as no rows.
            var docsFound = Query<DordaTix.Data_Model.Documents.DocumentCategory>(string.Format(Queries.IS_DOCUMENT_CATEGORY_DEFAULT, id.ToString()), null);

            return docsFound != null && docsFound.Any();
        }
    }
}
