/*
 * Reads all deployment items and rewrites the create date of a single item. It formats values into
 * statements from Queries and runs them through the inherited Query helper.
 */
using Dapper;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using SqlServerDataAccess;
using SqlServerDataAccess.Repository;
using FenleTia.Deployment.TM1;
using DordaTix.Data_Model.Repository;
using SqlServerDataAccess.Extensions;
using SqlServerDataAccess.Exceptions;

namespace DordaTix.Data_Model.Repository
{
    /// <summary>
    /// Provides access to Deplyoment Item Table
    /// </summary>
    public class DeploymentItemRepository : BaseRepository
    {
        /// <summary>
        /// Gets all deployment items
        /// </summary>
        public IEnumerable<DeploymentItem> GetAll()
        {
            return this.Query<DeploymentItem>(Queries.ALL_DEPLOYMENT_ITEMS);
        }

        public void Update(DeploymentItem deploymentItem)
        {
            try
            {
                using (var dataAccessConnection = this.CreateConnection())
                {
                    dataAccessConnection.Open();

                    // CreateDate is rendered as year, three-letter English month, day and 24-hour
                    // time under the invariant culture, so the month name is the same on every
                    // machine. ItemID picks the row to change.
                    string sql = string.Format(
                        Queries.UPDATE_CREATE_DATE_TO_UTC_FOR_DEPLOYMENT_ITEMS,
                        deploymentItem.CreateDate.ToString("yyyy-MMM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
                        deploymentItem.ItemID
                        );

                    // The statement is sent through Query, and whatever it returns is dropped.
                    this.Query<DeploymentItem>(sql);

                }
            }
            catch (Exception ex)
            {
                // Failures are printed and then rethrown unchanged to the caller.
                Console.WriteLine(ex);
                throw;
            }
        }

    }
}
