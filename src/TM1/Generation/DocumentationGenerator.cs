/*
 * Generates a documentation model for a connection by classifying it as FTP, cloud, UNC or local.
 * It obtains the matching generator from GenerationFactory, runs it, and stamps a non-null result
 * with the connection ID and assembly version. FTP and FTPS connections are rejected with an
 * exception even when cloud is set. Cloud generation receives the package stream and snapshot ID,
 * while the other methods read from the connection. Whether generation succeeds or fails,
 * top-level .QSON files in the temp folder are deleted afterwards.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using RalroRex.Extensions;

using RalroRex;
using RalroRex.Common;
using Integration.Services.Api.FailureReasons;
using Integration.Services.Api;
using Integration.Services.Helpers;
using Fenletia.Connections;

using System.Diagnostics;
using RalroRex.Libraries.Time;
using RalroRex.Notifications;
using Integration.Services.Clients;


namespace TM1.Generation
{
    /// <summary>
    /// Generates models and parses associated files into documentation
    /// </summary>
    public class DocumentationGenerator
    {
        /// <summary>
        /// Progress sink handed to every generator call; SetProgressHub can replace it between
        /// calls.
        /// </summary>
        private IReportProgress _progress;
        /// <summary>
        /// Initializes a new instance of the <see cref="Generation.DocumentationGenerator" /> class
        /// </summary>
        /// <param name="progress">Instance of a progress bar</param>
        public DocumentationGenerator(IReportProgress progress)
        {
            _progress = progress;
        }

        /// <summary>
        /// Sets the progress hub 
        /// </summary>
        /// <param name="progressHub">A progress hub</param>
        /// <remarks>
        /// <para>Used only when initializing the class without parameters</para>
        /// </remarks>
        public void SetProgressHub(IReportProgress progressHub)
        {
            _progress = progressHub;
        }


        /// <summary>
        /// Generates a documentation model
        /// </summary>
        /// <returns><see cref="Model" /> object</returns>
        public async Task<Model> Generate(IPersistance db, Connection connection, string tempFolder, IQDLogger logger, bool cloud = false, Stream package = null, Guid? snapshotId = null)
        {
            //Measure generation time
            Stopwatch timer = new Stopwatch();
            timer.Start();

                string connectionMethod;

                // FTP/FTPS is checked before cloud, so an FTPS connection with cloud set still
                // classifies as FTP and ends in the exception below.
                if (connection.IsFtp() || connection.IsFtps())
                    connectionMethod = "FTP";
                else if (cloud)
                    connectionMethod = "CLOUD";
                else if (connection.IsUncPathDataBase())
                    connectionMethod = "UNC";
                else
                    connectionMethod = "LOCAL";

                // Only the FTP method receives the temp folder, as its temp output folder.
                string ftpTempFolder = connectionMethod == "FTP" ? tempFolder : string.Empty;
                IGenerateDocumentation generationMethod = GenerationFactory.GetGenerationMethod(connectionMethod, ftpTempFolder);


                Model currentModel;

                try
                {
                    // Only cloud, non-FTP runs use the package overload; UNC and local runs ignore
                    // package and snapshotId.
                    if (cloud && connectionMethod != "FTP")
                    {
                        currentModel = await generationMethod.GenerateDocumentation(db, connection, package, tempFolder, _progress, logger, snapshotId);
                    }
                    else
                    {
                        if (connectionMethod == "FTP")
                        {
                            throw new Exception("Documentation generation is not allowed for FTP connections.");
                        }
                        currentModel = await generationMethod.GenerateDocumentation(db, connection, tempFolder, _progress, logger);
                    }

                    // A null result is returned as is, without stamping.
                    if (currentModel != null)
                    {
                        currentModel.ConnectionID = connection.ID;
                        currentModel.QDVersion = VersionInfo.AssemblyVersion;
                    }
                }
                catch (Integration.Services.Api.FailureReasons.FailureException fe)
                {
                    if (logger != null)
                        logger.Warn($"Model generation has failed with failure reason: {fe}");
                    // Failure exceptions are logged with their reason and then rethrown to the
                    // caller.
                    throw fe;
                }
                catch (Exception ex)
                {
                    if (logger != null)
                        logger.Warn(ex, $"Model generation has failed");
                    throw;
                }
                finally
                {
                    // A missing temp folder yields no files, so cleanup cannot fail for that
                    // reason. Only files directly in the folder are checked, and subfolders are
                    // left alone.
                    string[] filePaths = Directory.Exists(tempFolder) ? Directory.GetFiles(tempFolder) : new string[0];

                    foreach (string filePath in filePaths)
                    {
                        if (filePath.EndsWith(".QSON", StringComparison.InvariantCultureIgnoreCase))
                            File.Delete(filePath);
                    }
                }

            timer.Stop();
            return currentModel;
        }
    }
}
