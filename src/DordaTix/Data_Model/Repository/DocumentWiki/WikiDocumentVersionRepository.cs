/*
 * Creates, lists and updates document versions, marking the newest version of a document as
 * current. CreateDocumentVersion checks the document's status and then, in one transaction, calls
 * InsertDocumentVersion, which retires the current version, inserts the new row and hands its
 * contents to the contents repository. The document repository then records the version's
 * connections, and Commit runs only after all of these succeed. The helper repositories are static
 * and shared by every instance of this class. Read methods format the document ID into stored
 * query templates, and Update rewrites a version's stored dates from the values on the object.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Data.SqlClient;
using System.Linq;
using System.Text.RegularExpressions;
using FileReader;
using DordaTix.Data_Model.Documents;
using SqlServerDataAccess.Repository;

namespace DordaTix.Data_Model.Repository.DocumentWiki
{
    public class WikiDocumentVersionRepository : BaseRepository
    {
        private static readonly WikiDocumentTypeRepository _documentTypeRepository = new WikiDocumentTypeRepository();
        private static readonly WikiDocumentRepository _documentRepository = new WikiDocumentRepository();
        private static readonly WikiDocumentContentsRepository _contentsRepository = new WikiDocumentContentsRepository();

        public  DocumentVersion CreateDocumentVersion(DocumentVersion version, string profile)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();
                    using (var transaction = connection.BeginTransaction())
                    {
                        // Check document status to know what to allow in terms of CRUD
                        var docStatus = _documentTypeRepository.GetDocumentStatus(version.DocumentID);
                        // Only Draft, ExternalReference and Published documents take new versions;
                        // for any other status the version is returned untouched, and the
                        // transaction is disposed without a commit, which rolls it back with
                        // nothing written.
                        if (!(docStatus == DocumentTypes.Draft || docStatus == DocumentTypes.ExternalReference || docStatus == DocumentTypes.Published))
                            return version;

                        // The ID is generated before the insert because the version row, its
                        // contents and its connections all reference it.
                        version.VersionID = Guid.NewGuid();
                        version = InsertDocumentVersion(version.DocumentID, version, (SqlConnection)connection, (SqlTransaction)transaction, docStatus);
                        _documentRepository.InsertDocumentConnections(version, (SqlConnection)connection, (SqlTransaction)transaction, profile);
                        // If any step above throws, Commit is skipped and disposing the
                        // transaction rolls back every write made in it.
                        transaction.Commit();
                    }
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
            return version;
        }

        /// <summary>
        /// Expects an open connection with an active transaction on it; the caller owns both and
        /// decides whether to commit.
        /// </summary>
        internal DocumentVersion InsertDocumentVersion(Guid documentId,
            DocumentVersion version,
            SqlConnection connection,
            SqlTransaction transaction, 
            DocumentTypes docStatus)
        {
            // A version with no name, or an external reference with no web address in its
            // contents, is returned as given with no rows written.
            if (version.Name.IsNullOrEmpty())
                return version;

            if (docStatus == DocumentTypes.ExternalReference && !ValidUrl(version))
                    return version;

            var createdDate = DateTime.UtcNow;

            // DocumentContent references invalidated.
            var values = new List<SqlParameter>();
            
            // The timestamp is formatted with the invariant culture to milliseconds so the text
            // literal reads the same on any machine; the same createdDate becomes the old
            // version's UpdatedDate and the new version's CreatedDate.
            var oldVersions = string.Format("UPDATE dbo.DocumentVersions SET IsCurrent = 0, UpdatedDate ='{0}' WHERE DocumentID = '{1}' AND IsCurrent = 1 ", createdDate.ToString("yyyy-MM-dd HH:mm:ss.fff", System.Globalization.CultureInfo.InvariantCulture), documentId.ToString());
            var newVersions = string.Format("INSERT INTO dbo.DocumentVersions(ID, DocumentID, IsCurrent, CreatedDate,  Name, Description, CategoryId) SELECT {0},{1},{2},{3},{4},{5},{6} ", "@ID", "@DocumentID", "@IsCurrent", "@CreatedDate", "@Name", "@Description", "@CategoryId");

            values.Add(new SqlParameter("@ID", version.VersionID.ToString()));
            values.Add(new SqlParameter("@DocumentID", documentId.ToString()));
            values.Add(new SqlParameter("@IsCurrent", true));
            values.Add(new SqlParameter("@CreatedDate", createdDate));
            values.Add(new SqlParameter("@Name", version.Name));
            values.Add(new SqlParameter("@CategoryId", version.CategoryId));
            values.Add(new SqlParameter("@Description", (object)version.Description ?? DBNull.Value));

            // Retiring the old current version must run before the insert; in the reverse order
            // this UPDATE would also clear IsCurrent on the new row.
            using (var command = new SqlCommand(oldVersions, connection))
            {
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }
            
            using (var command = new SqlCommand(newVersions, connection))
            {
                command.Parameters.AddRange(values.ToArray());
                command.Transaction = transaction;
                command.ExecuteNonQuery();
            }

            // Only the values of the contents are passed on and the int keys are dropped; the
            // dictionary returned by the contents repository replaces the one on the version.
            var docContents = version.DocumentContents.Select(x => x.Value).ToList();
            version.DocumentContents = _contentsRepository.InsertDocumentContents(version.VersionID, docContents, connection, transaction);
            version.DocumentID = documentId;
            version.IsCurrent = true;
            version.CreatedDate = createdDate;
            return version;
        }

        /// <summary>
        /// Checks whether any content of the version holds a web address
        /// </summary>
        /// <param name="version"></param>
        /// <returns></returns>
        private bool ValidUrl(DocumentVersion version)
        {
            Boolean hasUrl = false;
            Regex urlRegex = new Regex(@"(https|http) ?:\/\/(www\.)?[-a-zA-Z0-9@:%._\+~#=]{2,256}\.[a-z]{2,6}\b([-a-zA-Z0-9@:%_\+.~#?&//=]*)");
            foreach (KeyValuePair<int, DocumentContent> item in version.DocumentContents)
            {
                // Once a match is found, the || short-circuits and later contents are not tested;
                // with no contents the result stays false.
                hasUrl = hasUrl || urlRegex.IsMatch(item.Value.Value);
            }

            return hasUrl;
        }

        /// <summary>
        /// Gets all versions for a Document
        /// </summary>
        /// <param name="documentId"></param>
        /// <returns></returns>
        internal Dictionary<Guid, DocumentVersion> GetDocumentVersions(Guid documentId)
        {
            var sql = string.Format(Queries.GET_DOCUMENT_VERSIONS, documentId.ToString());
            // ToDictionary throws ArgumentException if the query returns two rows with the same
            // VersionID.
            return Query<DocumentVersion>(sql, null).ToDictionary(x => x.VersionID);
        }

        /// <summary>
        /// Gets all the versions in the database
        /// </summary>
        /// <returns></returns>
        public IEnumerable<DocumentVersion> GetAll()
        {
            return Query<DocumentVersion>(Queries.ALL_DOCUMENT_VERSIONS, null);
        }


        public void Update(DocumentVersion documentVersion)
        {
            try
            {
                using (var connection = CreateConnection())
                {
                    connection.Open();
                    string query; 
                    // With an UpdatedDate both dates are rewritten, otherwise only CreatedDate;
                    // CreatedDate.Value throws InvalidOperationException if it is null.
                    if (documentVersion.UpdatedDate.HasValue)
                    {
                        // Dates use a three-letter English month name from the invariant culture
                        // rather than a month number.
                        query = string.Format(Queries.UPDATE_ALL_DOCUMENT_VERSION_DATES_TO_UTC, 
                                            documentVersion.CreatedDate.Value.ToString("yyyy-MMM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), 
                                            documentVersion.UpdatedDate.Value.ToString("yyyy-MMM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), 
                                            documentVersion.VersionID);
                    }
                    else
                    {
                        query = string.Format(Queries.UPDATE_DOCUMENT_VERSION_CREATE_DATES_TO_UTC, 
                                            documentVersion.CreatedDate.Value.ToString("yyyy-MMM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture), 
                                            documentVersion.VersionID);
                    }
                    
                    // The statement runs through Query and its result is discarded.
                    Query<DocumentVersion>(query, null);
                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }
    }
}
