using System;
using System.Collections.Generic;
using System.Linq;
using RalroRex;
using System.IO;
using System.Threading.Tasks;
using Integration.Services.Api.FailureReasons;
using Integration.Services.Helpers;
using RalroRex.Libraries.Time;
using RalroRex.Common;
using RalroRex.Notifications;
using Integration.Services.Api;
using RalroRex.Extensions;
using Integration.Services.Clients;
using FileReader.TM1;
using FileReader;
using System.Diagnostics;
using Fenletia.Connections;
using FenleTia.TM1.Cache;
using NotificationType = RalroRex.Common.Notifications.NotificationType;

namespace TM1.Generation
{
    /// <summary>
    /// Generate Documentation from cloud configured managed and unmanaged connection
    /// </summary>
    public class GenerateDocumentationCloud : IGenerateDocumentation
    {
        /// <summary>
        /// Saves the content of a stream to a file
        /// </summary>
        /// <param name="fileFullPath">Full path of the file to create</param>
        /// <param name="stream">Stream to save</param>
        public void SaveStreamToFile(string fileFullPath, Stream stream)
        {
            //Saving Tm1 Filecopy to  documentation folder
            if (stream.Length == 0) return;

            // The cast limits the buffer size to int range; streams over 2 GB overflow it.
            using (FileStream fileStream = File.Create(fileFullPath, (int)stream.Length))
            {
                // Initialize the bytes array with the stream length and then fill it with data
                byte[] bytesInStream = new byte[stream.Length];
                // A single Read call may return fewer bytes than requested, so reading repeats
                // until the buffer is full or the stream ends.
                int totalRead = 0;
                while (totalRead < bytesInStream.Length)
                {
                    int read = stream.Read(bytesInStream, totalRead, bytesInStream.Length - totalRead);
                    if (read <= 0) break;
                    totalRead += read;
                }


                // Use write method to write to the file specified above
                fileStream.Write(bytesInStream, 0, bytesInStream.Length);

            }
        }

        /// <summary>
        /// Generate the Model
        /// </summary>
        /// <param name="db">Persist object </param>
        /// <param name="connection">Connection instance</param>
        /// <param name="package">compressed files as stream</param>
        /// <param name="progress">Progress indicator</param>
        /// <param name="logger">Logging</param>
        /// <param name="snapshotId">snapshot id</param>
        /// <param name="tempFolder">temp</param>

        /// <summary>
        /// Cloud documentation is always generated from a package.
        /// </summary>
        public Task<Model> GenerateDocumentation(IPersistance db, Connection connection, string tempFolder, IReportProgress progress, IQDLogger logger, Guid? snapshotId = null)
        {
            throw new NotSupportedException("Cloud documentation is generated from a package stream.");
        }

        public async Task<Model> GenerateDocumentation(IPersistance db, Connection connection, Stream package, string tempFolder, IReportProgress progress, IQDLogger logger, Guid? snapshotId = null)
        {
            // Runs the whole blocking extraction and parse on a thread-pool task.
            Task<Model> generateTask = Task.Factory.StartNew(() =>
            {
                try
                {
                    // The timestamp suffix gives each run its own working folder under the temp
                    // folder.
                    var workingFolder = tempFolder + "\\" + connection.ID.ToString() + "_" + TimeFunctions.GetTimestamp(DateTime.Now);

                    using (Interpreter interpreter = new Interpreter(logger))
                    {
                        // Throws when the filtering expression is null; CFG in it turns on the
                        // separate configuration pass.
                        var configurationIndicator = connection.FileFilteringExpression.ToUpper().Contains("CFG");


                            interpreter.AddUserDefinedMappingRules(connection.GetUserDefinedVariablesByConnection(db));

                            string configurationFilter;
                            //Check Configuration
                            GenerationFactory.GetConfigurationFilterExpression(connection, out configurationFilter);

                            // Collects files from the main reader and, when enabled, the
                            // configuration reader.
                            List<IFileDetails> files = new List<IFileDetails>();

                            //Cloud data will be 7z. We need to uncompress it and then do the process as like local database generation.
                            TM1FileReader reader = new TM1FileReader
                            {
                                TempFolder = workingFolder,
                                FileFilteringExpression = @"\.(?:" + configurationFilter + ")$",
                                FileDataFilteringExpression = @"\.(?:PRO|CHO|RUX|XBV|VUE|SUB|QSON)$",
                                FolderFilteringExpression = @"\}(?:subs|vues)$"
                            };

                            progress.StatusUpdate("%", 0, NotificationType.info, "Reading Source Files from local folder...");

                            progress.StatusUpdate("%", 10, NotificationType.info, "Extracting Documentation");

                            Stopwatch timer = Stopwatch.StartNew();
                            Directory.CreateDirectory(workingFolder);
                            SaveStreamToFile(workingFolder + "\\QDPackage.7z", package);

                            //unzip might replace file, but it doesn't matter becuase it does it the same way;
                            FileExtensions.ExtractFile(workingFolder + "\\QDPackage.7z", workingFolder);

                            timer.Stop();
                            progress.Notify($"7z extraction completed in {timer.ElapsedMilliseconds / 1000} seconds for connection {connection.Name} and folder {workingFolder}");
                            progress.Notify("Finished extracting documentations...");

                            //Check to see if there is a QDFileList.txt Exists
                            if (File.Exists(workingFolder + "\\QDFilelist.txt"))
                            {
                                // The file list is mandatory; a package without it fails with
                                // FileListNotFound.
                                TM1FileReader.GenerateDummyFiles(workingFolder + "\\QDFilelist.txt", workingFolder);
                            }
                            else
                            {
                                progress.Notify("No QDFileList Provided...");
                                throw new FailureException(Failures.FileListNotFound);
                            }

                            reader.RootFolder = new[] { workingFolder };
                            progress.Notify("Generated dummy files...");

                            //Cloud should always have the files and folder that needed to be read
                            reader.ProcessDirectory();
                            files.AddRange(reader.FilesProcessed);

                            //Cloudonly - Configuration is processed by a different class
                            if (configurationIndicator)
                            {
                                progress.StatusUpdate("%", 15, NotificationType.info, "Processing Configuration");
                                TM1FileReader configReader = new TM1FileReader
                                {
                                    RootFolder = new[] { workingFolder },
                                    TempFolder = workingFolder,
                                    FileFilteringExpression = @"\.(?:CFG)$",
                                    FileDataFilteringExpression = @"\.(?:CFG)$",
                                    RecursiveFolders = false
                                };

                                // Configuration files are read only from the root folder, not
                                // subfolders.
                                if (configReader.Validate())
                                {
                                    configReader.ProcessDirectory();
                                    files.AddRange(configReader.FilesProcessed.ToList());
                                }
                            }

                            progress.Notify("Processed all directories...");

                            progress.StatusUpdate("%", 25, NotificationType.info, "Loading Files");

                            var groups = files.GroupBy(x => x.Extension);

                            // No matching file of any type fails the run with
                            // FilteredFileListNoFilesFound.
                            if (groups != null && groups.Any())
                            {
                                foreach (var group in groups)
                                {
                                    // Substring(1) drops the leading dot of the extension.
                                    progress.Notify(group.Count().ToString() + " " + group.Key.ToUpper().Substring(1) + " to process.");
                                }
                            }
                            else
                            {
                                throw new FailureException(Failures.FilteredFileListNoFilesFound);
                            }

                            //Distinct IS needed because this includes warnings for the ARC files
                            foreach (var warning in reader.Warnings.Distinct())
                            {
                                if (logger != null)
                                    logger.Warn(warning);
                            }

                            progress.StatusUpdate("%", 45, NotificationType.info, "Processing Model");
                            var currentModel = interpreter.Build(files, connection.IncludeUserDefinedVariables, snapshotId);

                            progress.StatusUpdate("%", 75, NotificationType.info, "Building Model");
                            progress.Notify("Finished building model...");

                            currentModel.Relationships.GroupBy(x => x.LogicalName).ForEach(x => logger?.Info($"Total number of {x.Key} is {x.Count()}"));
                            currentModel.Objects.GroupBy(x => x.LogicalName).ForEach(x => logger?.Info($"Total number of {x.Key} is {x.Count()}"));

                            //Model documentation folders are used by some TM1 components, like Workflow. By filling the folders, we make sure that
                            //the same report / documentation resources are available both in on-premises and cloud environmens
                            currentModel.DatabaseDirectory = workingFolder;
                            currentModel.ConfigurationDirectory = workingFolder;

                            // The working folder is deleted only on success; on failure it is left
                            // on disk, even though the model's directories point at it.
                            FileReader.Reader.DeleteDirectory(workingFolder, true);

                            return currentModel;
                        
                    }
                }
                catch (FailureException failureException)
                {
                    progress.Notify($"Cloud model generation has failed with failure reason: {failureException}", NotificationType.error);
                    // Failure exceptions propagate to the caller; any other exception is logged
                    // and the task returns null.
                    throw failureException;
                }
                catch(Exception ex)
                {
                    if(logger!= null)
                    logger.Info(ex, "Failed to generate documentation for model...");
                }
                return null;
            });
            return await generateTask;
        }
    }
}
