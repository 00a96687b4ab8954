/*
 * Reads all deployment history rows and rewrites the deployment date of one entry. It uses named
 * statements from Queries, formats values into them and runs them through BaseRepository's Query
 * helper.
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
    /// Provides access to Deployment History Table
    /// </summary>
    public class DeploymentHistoryRepository : BaseRepository
    {
        /// <summary>
        /// Gets all deployment history entries
        /// </summary>
        public IEnumerable<DeploymentHistory> GetAll()
        {
            return this.Query<DeploymentHistory>(Queries.ALL_DEPLOYMENT_HISTORY);
        }

        public void Update(DeploymentHistory deploymentHistory)
        {
            try
            {
                using (var dataAccessConnection = this.CreateConnection())
                {
                    dataAccessConnection.Open();

                    // The date is written with the invariant culture as a four-digit year, an
                    // abbreviated English month name and 24-hour time, so the text does not depend
                    // on the machine's culture. DeploymentID selects the row.
                    string sql = string.Format(
                        Queries.UPDATE_DEPLOYMENT_DATE_TO_UTC,
                        deploymentHistory.DeploymentDate.ToString("yyyy-MMM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
                        deploymentHistory.DeploymentID
                        );

                    // The update runs through Query and its returned rows are ignored.
                    this.Query<DeploymentHistory>(sql);

                }
            }
            catch (Exception ex)
            {
                // Any error is printed to the console and rethrown with its stack trace intact.
                Console.WriteLine(ex);
                throw;
            }
        }

    }
}
