/*
 * Reads a document's current DocumentTypes value and changes it only along the transitions that
 * ValidStatusChange allows, writing the new value into dbo.Documents.
 */
using System;
using System.Data.SqlClient;
using System.Linq;
using SqlServerDataAccess.Repository;

namespace DordaTix.Data_Model.Repository
{
    public class WikiDocumentTypeRepository : BaseRepository
    {
        public DocumentTypes GetDocumentStatus(Guid documentId)
        {
            string sql = String.Format(Queries.GET_DOCUMENT_STATUS, documentId.ToString());
            // Single throws InvalidOperationException when the status query returns no row or more
            // than one.
            return this.Query<DocumentTypes>(sql).Single();
        }

        public bool ChangeDocumentStatus(Guid documentId, DocumentTypes to)
        {
            try
            {
                using (var connection = this.CreateConnection())
                {
                    connection.Open();

                    var currentStatus = this.GetDocumentStatus(documentId);
                    // A disallowed change returns false before any update runs. An allowed one
                    // writes the enum's integer value into DocumentTypeId.
                    if (!ValidStatusChange(to, currentStatus)) { return false; }
                    var sql = String.Format("UPDATE dbo.Documents SET DocumentTypeId = " + (int)to + " WHERE ID = '{0}'", documentId.ToString());
                    using (var command = new SqlCommand(sql, connection))
                    {
                        command.ExecuteNonQuery();
                    }
                }

                return true;
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw ex;
            }
        }

        /// <summary>
        /// Allowed moves are to Deleted from any state, from Draft to Template or Published, and
        /// from Template or Published back to Draft. So Published to Template is refused, as are
        /// Draft to Draft and Deleted to Draft.
        /// </summary>
        private bool ValidStatusChange(DocumentTypes to, DocumentTypes from)
        {
            return
                (to == DocumentTypes.Deleted) ||
                (from == DocumentTypes.Draft && (to == DocumentTypes.Template || to == DocumentTypes.Published)) ||
                (to == DocumentTypes.Draft && (from == DocumentTypes.Template || from == DocumentTypes.Published));
        }
    }
}
