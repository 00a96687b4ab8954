/*
 * Reads all deployment packages and rewrites one package's create date, using the same
 * format-and-Query pattern as the other deployment repositories.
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
    /// Provides access to Deployment Package Table
    /// </summary>
    public class DeploymentPackageRepository : BaseRepository
    {
        /// <summary>
        /// Gets all packages
        /// </summary>
        public IEnumerable<DeploymentPackage> GetAll()
        {
            return this.Query<DeploymentPackage>(Queries.ALL_DEPLOYMENT_PACKAGES);
        }

        public void Update(DeploymentPackage deploymentPackage)
        {
            try
            {
                using (var dataAccessConnection = this.CreateConnection())
                {
                    dataAccessConnection.Open();

                    // The invariant culture keeps the formatted text identical everywhere:
                    // four-digit year, abbreviated English month, day and 24-hour clock time.
                    // PackageID is the second value placed into the statement.
                    string sql = string.Format(
                        Queries.UPDATE_CREATE_DATE_TO_UTC_FOR_DEPLOYMENT_PACKAGES,
                        deploymentPackage.CreateDate.ToString("yyyy-MMM-dd HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture),
                        deploymentPackage.PackageID
                        );

                    // Query executes the update, and the returned sequence is not used.
                    this.Query<DeploymentPackage>(sql);

                }
            }
            catch (Exception ex)
            {
                // The exception is written to the console before being passed on with throw.
                Console.WriteLine(ex);
                throw;
            }
        }

    }
}
