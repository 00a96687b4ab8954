/*
 * Runs updates and reads against stored connections through BaseRepository. Each update method
 * opens a connection from CreateConnection inside a using block, fills a template from Queries
 * with string.Format, and runs the text through Query<Connection>, discarding the result; the
 * connection is disposed when the block ends. Any exception is written to the console and then
 * rethrown with its original stack trace, so callers still see the failure. Text values go through
 * Replace to double single quotes before formatting, while IDs, dates and flags are formatted
 * directly. The read methods call Query without opening a connection first.
 */
using Fenletia.Connections;
using SqlServerDataAccess;
using SqlServerDataAccess.Repository;
using DordaTix.Data_Model.Repository;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using System.Data.SqlClient;
using SqlServerDataAccess.Extensions;

namespace DordaTix.Data_Model.Repository
{
    /// <summary>
    /// Provides access to all connection stuff
    /// </summary>
    public class ConnectionsRepository : BaseRepository
    {
        /// <summary>
        /// Runs the description migration update for the given connection.
        /// </summary>
        public void MigrateDescriptionsComplete(Guid ConnectionID)
        {
            try
            {
                using (var connection = this.CreateConnection())
                {
                    connection.Open();

                    // The ID fills the template's {0} slot in the Guid's default hyphenated
                    // 36-character form.
                    string sql = string.Format(Queries.UPDATE_MIGRATE_DESCRIPTIONS_FOR_CONNECTION, ConnectionID);

                    this.Query<Connection>(sql);

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }





        /// <summary>
        /// Gets all connections
        /// </summary>
        public IEnumerable<Connection> GetAll()
        {
            return this.Query<Connection>(Queries.ALL_CONNECTIONS);
        }

        /// <summary>
        /// Gets the total count of connections
        /// </summary>
        public int GetCount()
        {
            // First throws InvalidOperationException when the count query yields no rows; it does
            // not fall back to zero.
            return this.Query<int>(Queries.GET_CONNECTIONS_COUNT).First();
        }

        /// <summary>
        /// Updates the name of a connection
        /// </summary>
        public void UpdateName(Connection connection)
        {
            try
            {
                using (var dataAccessConnection = this.CreateConnection())
                {
                    dataAccessConnection.Open();

                    // Single quotes in the name are doubled, so Q1's plan becomes Q1''s plan in
                    // the SQL text. A null Name stays null through ?. and string.Format writes it
                    // as an empty slot.
                    string sql = string.Format(
                        Queries.UPDATE_CONNECTION_NAME,
                        connection.Name?.Replace("'", "''"),
                        connection.ID
                        );

                    this.Query<Connection>(sql);

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Updates the createDate of connections
        /// </summary>
        public void UpdateCreateDate(Connection connection)
        {
            try
            {
                using (var dataAccessConnection = this.CreateConnection())
                {
                    dataAccessConnection.Open();

                    // The date is formatted with the invariant culture, so the month is always a
                    // three-letter English abbreviation and the hour uses the 24-hour clock,
                    // whatever the thread's culture is.
                    string sql = string.Format(
                        Queries.UPDATE_CREATE_DATE_TO_UTC_FOR_CONNECTIONS,
                        connection.CreateDate.ToString("yyyy-MMM-dd HH:mm:ss", CultureInfo.InvariantCulture),
                        connection.ID
                        );

                    this.Query<Connection>(sql);

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Updates a connection's password
        /// </summary>
        public void UpdatePassword(Connection connection)
        {
            try
            {
                using (var dataAccessConnection = this.CreateConnection())
                {
                    dataAccessConnection.Open();

                    // Slots run password, UsingAzureKeyStore, Encrypted, ID; only the password has
                    // its quotes doubled, and a null password formats as an empty slot.
                    string sql = string.Format(
                        Queries.UPDATE_CONNECTION_PASSWORD,
                        connection.Password?.Replace("'", "''"),
                        connection.UsingAzureKeyStore,
                        connection.Encrypted,
                        connection.ID
                        );

                    this.Query<Connection>(sql);

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Updates the profile of a connection
        /// </summary>
        public void Move(Connection connection, string profile)
        {
            try
            {
                using (var dataAccessConnection = this.CreateConnection())
                {
                    dataAccessConnection.Open();

                    // The target profile name gets the same quote doubling as names, and a null
                    // profile formats as empty.
                    var sql = string.Format(Queries.MOVE_CONNECTION_TO_OTHER_PROFILE, profile?.Replace("'", "''"), connection.ID);

                    this.Query<Connection>(sql);

                }
            }
            catch (Exception ex)
            {
                Console.WriteLine(ex);
                throw;
            }
        }

        /// <summary>
        /// Remove the default flag (isDefault) from all connections.
        /// </summary>
        public void RemoveDefaultFlag()
        {
            try
            {
                using (var dataAccessConnection = this.CreateConnection())
                {
                    dataAccessConnection.Open();

                    // Even with no arguments, string.Format still parses the template, so doubled
                    // braces collapse to single ones and a lone brace throws FormatException.
                    var sql = string.Format(Queries.REMOVE_DEFAULT_FLAG);

                    this.Query<Connection>(sql);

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
