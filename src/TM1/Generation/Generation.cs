/*
 * Builds a documentation Model for a TM1 connection. It reads the connection's source files from
 * FTP, a local folder or a UNC share, hands them to an Interpreter, and reports progress as it
 * goes. GenerationFactory picks the reader class from a connection method string. It also detects
 * a CFG entry in the connection's file filter, which makes the folder-based paths read
 * configuration files with a separate non-recursive reader; those files go first in the list. Each
 * reader class runs its work on a task from Task.Factory.StartNew and, on failure, posts an error
 * status at 100% and rethrows. CalculateModelHashValues applies data fixes to older models,
 * recomputes hashes, stamps the version and saves selected entities when a fix changed something.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using System.Web;
using FileReader;
using DordaTix.Generation;
using Fenletia.Connections;
using FenleTia.TM1.Cache;
using RalroRex;
using RalroRex.Common;
using RalroRex.Common.Notifications;
using RalroRex.Notifications;

namespace TM1.Generation
{
    /// <summary>
    /// Reads TM1 files through an FTP reader into a per-run subfolder of the folder given at
    /// construction. When the connection uses a QD package, it downloads the first package found
    /// instead of walking the server folders.
    /// </summary>
    public class GenerateDocumentationFtp : IGenerateDocumentation
    {
        /// <summary>
        /// Base local folder for FTP runs. Each run appends the connection ID and a timestamp, so
        /// different connections and runs get separate subfolders.
        /// </summary>
        private readonly string _temporaryOutputFolder;

        /// <param name="tempOutputFolder">The local directory where to keep the files from the TM1 server.</param>
        public GenerateDocumentationFtp(string tempOutputFolder)
        {
            _temporaryOutputFolder = tempOutputFolder;
        }

        /// <summary>
        /// Package streams are read only by the cloud method; this one reads its folders.
        /// </summary>
        public Task<Model> GenerateDocumentation(IPersistance db, Connection connection, System.IO.Stream package, string tempFolder,
            IReportProgress progress, IQDLogger logger, Guid? snapshotId = null)
        {
            // The stream is ignored. The FTP body also builds its working folder from
            // _temporaryOutputFolder rather than from tempFolder.
            return GenerateDocumentation(db, connection, tempFolder, progress, logger, snapshotId);
        }

        public async Task<Model> GenerateDocumentation(IPersistance db, Connection connection, String tempFolder,
            IReportProgress progress, IQDLogger logger, Guid? snapshotId = null)
        {

            // The whole read-and-interpret job runs on a new task so the caller can await it.
            // Exceptions rethrown inside surface when the task is awaited.
            var generateTask = Task.Factory.StartNew(() =>
            {
                try
                {
                    var timestamp = RalroRex.Libraries.Time.TimeFunctions.GetTimestamp(DateTime.Now);
                    // Example: base C:\Temp, connection ID 12 and timestamp T give C:\Temp\12_T.
                    // The separator is a hard-coded backslash.
                    var temporaryOutputFolder = _temporaryOutputFolder + "\\" + connection.ID + "_" + timestamp;
                    Reader.CreateDirectory(temporaryOutputFolder);

                    using (var interpreter = new Interpreter(logger))
                    {
                        // User-defined variables for this connection are loaded from db before any
                        // files are read, so the mapping rules are in place when Build runs.
                        interpreter.AddUserDefinedMappingRules(connection.GetUserDefinedVariablesByConnection(db));

                        var filteringExpression = connection.FileFilteringExpression;
                        // hasCfg is true when the connection filter mentions CFG, and it decides
                        // whether the separate configuration reader runs below.
                        var hasCfg = GenerationFactory.GetConfigurationFilterExpression(connection, out filteringExpression);

                        var files = new List<IFileDetails>();
                        // DataBaseDirectory may hold several folders separated by semicolons;
                        // "A;B" gives two root folders.
                        var directories = connection.DataBaseDirectory.Split(';');

                        var rdr =
                            new FileReader.TM1.FTP.TM1FtpFileReader(connection.HostName(), connection.Username,
                                connection.Password, HttpUtility.UrlDecode(connection.FTPDataBaseDirectory()))
                            {
                                TemporaryOutputFolder = temporaryOutputFolder,
                                TempFolder = temporaryOutputFolder,
                                CreateDummyFilesExtensions = "CUB"
                            };

                        if (logger != null) logger.Info("Reading Source Files from FTP Server " + connection.HostName());
                        if (progress != null)
                            progress.StatusUpdate("%", 0, NotificationType.Success,
                                "Reading Source Files from FTP Server " + connection.HostName());

                        rdr.RootFolder = directories;
                        // Example: a connection filter of PRO|CHO gives \.(?:PRO|CHO)$, which
                        // matches names ending in .PRO or .CHO.
                        rdr.FileFilteringExpression = @"\.(?:" + connection.FileFilteringExpression + ")$";
                        rdr.FileDataFilteringExpression = @"\.(?:PRO|CHO|RUX|VUE|SUB|CFG|QSON)$";
                        // Matches folder names ending in }subs or }vues, so those subfolders are
                        // included in the walk.
                        rdr.FolderFilteringExpression = @"\}(?:subs|vues)$";

                        // Without a QD package, the server folders are walked directly. With one,
                        // the try block further down looks for a package archive instead.
                        if (!connection.UseQDPackage)
                        {
                            if (hasCfg)
                            {
                                // The configuration reader connects using the URL-decoded
                                // FTPConfigurationDirectory, but its root folder comes from the
                                // URL-decoded ConfigurationDirectory. It is non-recursive and
                                // keeps only .CFG files.
                                var rdrconf =
                                    new FileReader.TM1.FTP.TM1FtpFileReader(connection.HostName(), connection.Username,
                                        connection.Password, HttpUtility.UrlDecode(connection.FTPConfigurationDirectory()))
                                    {TemporaryOutputFolder = temporaryOutputFolder, TempFolder = temporaryOutputFolder};

                                if (logger != null)
                                    logger.Info("Reading configuration file from FTP Server " + connection.HostName());
                                if (progress != null)
                                    progress.StatusUpdate("%", 15, NotificationType.Success,
                                        "Reading configuration file from FTP Server " + connection.HostName());

                                rdrconf.RootFolder = new[] {HttpUtility.UrlDecode(connection.ConfigurationDirectory)};
                                rdrconf.FileFilteringExpression = @"\.(?:CFG)$";
                                rdrconf.FileDataFilteringExpression = @"\.(?:CFG)$";
                                rdrconf.RecursiveFolders = false;

                                if (rdrconf.Validate())
                                {
                                    rdrconf.ProcessDirectory();
                                    // Config files replace the empty list, so they come before the
                                    // database files appended later.
                                    files = rdrconf.FilesProcessed.ToList();
                                }
                                else
                                {
                                    // A configuration reader that fails validation is only
                                    // reported as an issue; generation continues with the database
                                    // files.
                                    if (progress != null)
                                        progress.StatusUpdate("%", 20, NotificationType.Issue,
                                            "Could not connect to FTP Server configuration directory.");
                                }
                            }

                            // If the main reader fails validation, the method posts an error
                            // status and returns null instead of throwing, so callers must handle
                            // a null Model.
                            if (rdr.Validate())
                            {
                                rdr.ProcessDirectory();
                                files.AddRange(rdr.FilesProcessed);

                                // Example: three .PRO files log "3 PRO to process."; Substring(1)
                                // drops the leading dot. A null or empty extension would throw
                                // here.
                                var groupedFiles = files.GroupBy(x => x.Extension);
                                foreach (var fd in groupedFiles)
                                {
                                    if (logger != null)
                                        logger.Info(fd.Count() + " " + fd.Key.ToUpper().Substring(1) + " to process.");
                                }

                                // Distinct drops repeated warning texts, so each one is logged
                                // once.
                                foreach (var warning in rdr.Warnings.Distinct())
                                {
                                    if (logger != null) logger.Warn(warning);
                                }

                                if (progress != null)
                                    progress.StatusUpdate("%", 22, NotificationType.Success,
                                        "Reading Source Finished... - {0} mins.");
                                if (progress != null)
                                    progress.StatusUpdate("%", 40, NotificationType.Success,
                                        "Interpreting Source Files...");
                                // Config files and data files reach Build together as one list.
                                var model = interpreter.Build(files, false);
                                if (progress != null)
                                    progress.StatusUpdate("%", 60, NotificationType.Success,
                                        "Interpretation finished... - {0} mins.");

                                rdr.deleteTempDirectory();
                                // The model records the local per-run folder, not the FTP path, as
                                // its database directory.
                                model.DatabaseDirectory = temporaryOutputFolder;

                                return model;
                            }
                            if (progress != null)
                                progress.StatusUpdate("%", 100, NotificationType.Error,
                                    "Could not connect to FTP Server.");
                            return null;
                        }

                        try
                        {
                            // Looks for QDPackage.zip or QDPackage.7z and downloads the first
                            // match. If none is found, First throws, and the catch below reports
                            // the failure and rethrows.
                            var packageFiles = rdr.FoundPackages(new List<string> {"QDPackage.zip", "QDPackage.7z"});

                            rdr.DownloadFile(packageFiles.First());

                            if (progress != null)
                                progress.StatusUpdate("%", 40, NotificationType.Success,
                                    "Interpreting Source Files...");
                            // Build reads whatever rdr.FilesProcessed holds after the download,
                            // and uses its default for the second argument.
                            var model = interpreter.Build(rdr.FilesProcessed);
                            if (progress != null)
                                progress.StatusUpdate("%", 60, NotificationType.Success,
                                    "Interpretation finished... - {0} mins.");

                            rdr.deleteTempDirectory();
                            // This code is reached only when UseQDPackage is set, so the condition
                            // always holds here.
                            if (connection.UseQDPackage)
                                model.DatabaseDirectory = temporaryOutputFolder;


                            return model;
                        }
                        catch (Exception e)
                        {
                            if (progress != null)
                                progress.StatusUpdate("%", 100, NotificationType.Error, "FTP Generation has failed.");
                            throw;
                        }
                    }
                }
                catch (Exception e)
                {
                    // Catches failures from folder setup and reading, plus rethrows from the
                    // package branch, and posts an error status before rethrowing.
                    if (progress != null)
                        progress.StatusUpdate("%", 100, NotificationType.Error, "FTP Generation has failed.");
                    throw;
                }
            });
            return await generateTask;
        }
    }

    /// <summary>
    /// Reads TM1 files from local folders, or from a QD package archive found in one of them. Its
    /// working folder is a per-run subfolder of the tempFolder argument. Progress is called with no
    /// null checks, so it must not be null.
    /// </summary>
    public class GenerateDocumentationLocal : IGenerateDocumentation
    {
        /// <summary>
        /// Package streams are read only by the cloud method; this one reads its folders.
        /// </summary>
        public Task<Model> GenerateDocumentation(IPersistance db, Connection connection, System.IO.Stream package, string tempFolder,
            IReportProgress progress, IQDLogger logger, Guid? snapshotId = null)
        {
            return GenerateDocumentation(db, connection, tempFolder, progress, logger, snapshotId);
        }

        public async Task<Model> GenerateDocumentation(IPersistance db, Connection connection, String tempFolder,
            IReportProgress progress, IQDLogger logger, Guid? snapshotId = null)
        {
            var generateTask = Task.Factory.StartNew(() =>
            {
                try
                {
                    // Example: tempFolder C:\Temp, connection ID 12 and timestamp T give
                    // C:\Temp\12_T. Only the package branch unpacks into it.
                    var temporaryOutputFolder = tempFolder + "\\" + connection.ID + "_" +
                                                                       RalroRex.Libraries.Time.TimeFunctions.GetTimestamp(DateTime.Now);

                    using (var interpreter = new Interpreter(logger))
                    {
                        interpreter.AddUserDefinedMappingRules(connection.GetUserDefinedVariablesByConnection(db));

                        var directories = connection.DataBaseDirectory.Split(';');

                        var filteringExpression = connection.FileFilteringExpression;
                        // The out value is the filter with CFG removed, so the main reader below
                        // never picks up CFG files itself. Example: PRO|CFG|CHO becomes PRO||CHO
                        // and then PRO|CHO.
                        var hasCfg = GenerationFactory.GetConfigurationFilterExpression(connection, out filteringExpression);

                        var files = new List<IFileDetails>();


                        // Unlike the FTP and UNC readers, this reader's data filter includes XBV
                        // but not CFG.
                        var rdr = new FileReader.TM1.TM1FileReader
                            {
                                TempFolder = temporaryOutputFolder,
                                FileFilteringExpression = @"\.(?:" + filteringExpression + ")$",
                                FileDataFilteringExpression = @"\.(?:PRO|CHO|RUX|XBV|VUE|SUB|QSON)$",
                                FolderFilteringExpression = @"\}(?:subs|vues)$"
                            };


                        progress.StatusUpdate("%", 0, NotificationType.Success,
                            "Reading Source Files from local folder...");

                        // With a package, directories are tried in order, and each is checked for
                        // QDPackage.zip and then QDPackage.7z. The first match is unpacked into
                        // the working folder, dummy files are generated from its QDFilelist.txt,
                        // and the reader walks that folder. Later directories are not checked.
                        if (connection.UseQDPackage)
                        {
                            var packageFound = false;
                            try
                            {
                                foreach (var directory in directories)
                                {
                                    var package = directory + "\\QDPackage.zip";
                                    var decompress = Reader.FileExists(package);

                                    if (!decompress)
                                    {
                                        package = directory + "\\QDPackage.7z";
                                        decompress = Reader.FileExists(package);
                                    }

                                    if (decompress)
                                    {
                                        Reader.UnzipPackage(temporaryOutputFolder, package);

                                        FileReader.TM1.TM1FileReader.GenerateDummyFiles(temporaryOutputFolder + "\\QDFilelist.txt", temporaryOutputFolder);

                                        rdr.RootFolder = new[] {temporaryOutputFolder};
                                        rdr.ProcessDirectory();

                                        packageFound = true;
                                        break;
                                    }
                                }

                                // Throwing here sends the no-package case through the same error
                                // status and rethrow used for unzip or read failures.
                                if (packageFound == false)
                                    throw new Exception("The file QDPackage.zip was not found");
                            }
                            catch (Exception)
                            {
                                progress.StatusUpdate("%", 100, NotificationType.Error,
                                    "Generation from QDPackage has failed.");
                                throw;
                            }
                        }
                        else
                        {
                            // Folder mode walks the connection's own directories. No Validate call
                            // is made on the main reader in either branch.
                            rdr.RootFolder = directories;

                            if (hasCfg)
                            {
                                var rdrConfig = new FileReader.TM1.TM1FileReader
                                    {
                                        RootFolder = new[] {connection.ConfigurationDirectory},
                                        TempFolder = tempFolder,
                                        FileFilteringExpression = @"\.(?:CFG)$",
                                        FileDataFilteringExpression = @"\.(?:CFG)$",
                                        RecursiveFolders = false
                                    };

                                progress.StatusUpdate("%", 15, NotificationType.Success,
                                    "Reading configuration file from local folder...");

                                if (rdrConfig.Validate())
                                {
                                    rdrConfig.ProcessDirectory();
                                    files = rdrConfig.FilesProcessed.ToList();
                                }
                            }
                            rdr.ProcessDirectory();
                        }

                        // In both branches, data files are appended after any config files.
                        files.AddRange(rdr.FilesProcessed);

                        var groupedFiles = files.GroupBy(x => x.Extension);
                        foreach (var fd in groupedFiles)
                        {
                            // Example: three .PRO files notify "3 PRO to process." through
                            // progress rather than the logger. An empty or null extension would
                            // throw on Substring(1).
                            progress.Notify(fd.Count() + " " + fd.Key.ToUpper().Substring(1) + " to process.",
                                NotificationType.Information);
                        }

                        foreach (var warning in rdr.Warnings.Distinct())
                        {
                            if (logger != null) logger.Warn(warning);
                        }

                        // The elapsed minutes are always formatted as 0.
                        progress.StatusUpdate("%", 20, NotificationType.Success,
                            string.Format("Reading Source Finished... - {0} mins.", 0));
                        progress.StatusUpdate("%", 22, NotificationType.Success, "Interpreting Source Files...");
                        // The connection's IncludeUserDefinedVariables flag is passed as Build's
                        // second argument.
                        var model = interpreter.Build(files, connection.IncludeUserDefinedVariables);
                        progress.StatusUpdate("%", 60, NotificationType.Success,
                            string.Format("Interpretation finished... - {0} mins.", 0));

                        // A package run records the unpacked folder as DatabaseDirectory and then
                        // deletes that folder recursively. A folder run records the connection's
                        // original directory string, semicolons included.
                        if (connection.UseQDPackage)
                        {
                            model.DatabaseDirectory = temporaryOutputFolder;
                            Reader.DeleteDirectory(temporaryOutputFolder, true);
                        }
                        else
                        {
                            model.DatabaseDirectory = connection.DataBaseDirectory;
                        }

                        return model;
                    }
                }
                catch (Exception)
                {
                    progress.StatusUpdate("%", 100, NotificationType.Error, "Local Generation has failed.");
                    throw;
                }
            });
            return await generateTask;
        }
    }

    /// <summary>
    /// Reads TM1 files from a UNC share using the connection's username, domain and password. There
    /// is no package branch, and the model is built straight from the share's folders.
    /// </summary>
    public class GenerateDocumentationUNC : IGenerateDocumentation
    {
        /// <summary>
        /// Package streams are read only by the cloud method; this one reads its folders.
        /// </summary>
        public Task<Model> GenerateDocumentation(IPersistance db, Connection connection, System.IO.Stream package, string tempFolder,
            IReportProgress progress, IQDLogger logger, Guid? snapshotId = null)
        {
            return GenerateDocumentation(db, connection, tempFolder, progress, logger, snapshotId);
        }

        public async Task<Model> GenerateDocumentation(IPersistance db, Connection connection, String tempFolder,
            IReportProgress Progress, IQDLogger logger, Guid? snapshotId = null)
        {

            var GenerateTask = Task.Factory.StartNew(() =>
            {
                try
                {
                    using (var interpreter = new Interpreter(logger))
                    {
                        interpreter.AddUserDefinedMappingRules(connection.GetUserDefinedVariablesByConnection(db));

                        var filteringExpression = connection.FileFilteringExpression;
                        var hasCfg = GenerationFactory.GetConfigurationFilterExpression(connection, out filteringExpression);

                        var files = new List<IFileDetails>();
                        var directories = connection.DataBaseDirectory.Split(';');
                        var domainName = connection.Domain();
                        // Both readers get the full DataBaseDirectory string and the credentials
                        // in their constructors; each has its own RootFolder set afterwards.
                        var rdr = new FileReader.TM1.UNC.TM1UncFileReader(connection.DataBaseDirectory, connection.Username,
                            domainName, connection.Password);

                        Progress.StatusUpdate("%", 0, NotificationType.Success,
                            "Reading Source Files from UNC shared resource...");

                        rdr.RootFolder = directories;
                        // TempFolder is the caller's tempFolder itself, with no per-run subfolder.
                        rdr.TempFolder = tempFolder;
                        rdr.FileFilteringExpression = @"\.(?:" + connection.FileFilteringExpression + ")$";
                        rdr.FileDataFilteringExpression = @"\.(?:PRO|CHO|RUX|VUE|XBV|SUB|CFG|QSON)$";
                        rdr.FolderFilteringExpression = @"\}(?:subs|vues)$";

                        if (hasCfg)
                        {
                            var rdrconf = new FileReader.TM1.UNC.TM1UncFileReader(connection.DataBaseDirectory,
                                connection.Username,
                                domainName, connection.Password);

                            // Progress is null-checked only here; every other status call assumes
                            // it is set.
                            if(Progress != null)
                                Progress.StatusUpdate("%", 15, NotificationType.Success,
                                    "Reading configuration file from UNC shared resource...");

                            rdrconf.RootFolder = new[] {connection.ConfigurationDirectory};
                            rdrconf.TempFolder = tempFolder;
                            rdrconf.FileFilteringExpression = @"\.(?:CFG)$";
                            rdrconf.FileDataFilteringExpression = @"\.(?:CFG)$";
                            rdrconf.RecursiveFolders = false;

                            if (rdrconf.Validate())
                            {
                                rdrconf.ProcessDirectory();
                                files = rdrconf.FilesProcessed.ToList();
                            }
                        }

                        // No Validate call is made on the main reader, so connection problems
                        // surface only as exceptions from ProcessDirectory.
                        rdr.ProcessDirectory();
                        files.AddRange(rdr.FilesProcessed);

                        var groupedFiles = files.GroupBy(x => x.Extension);
                        foreach (var fd in groupedFiles)
                        {
                            // Groups whose extension is null or empty are skipped, so Substring(1)
                            // never runs on a missing key; a bare "." gives an empty label.
                            if(!fd.Key.IsNullOrEmpty())
                                Progress.Notify(fd.Count() + " " + fd.Key.ToUpper().Substring(1) + " to process.",
                                    NotificationType.Information);
                        }

                        foreach (var warning in rdr.Warnings.Distinct())
                        {
                            if (logger != null) logger.Warn(warning);
                        }
                        Progress.StatusUpdate("%", 20, NotificationType.Success, "Interpreting Source Files...");
                        // Build is called with only the file list, and no DatabaseDirectory is set
                        // on the UNC model.
                        var model = interpreter.Build(files);
                        Progress.StatusUpdate("%", 60, NotificationType.Success,
                            "Interpretation finished... - {0} mins.");

                        return model;
                    }
                }
                catch (Exception e)
                {
                    // The exception is logged as fatal before the error status is posted, which
                    // requires logger to be non-null.
                    logger.Fatal(e, $"Failed to generate UNC connection");
                    Progress.StatusUpdate("%", 100, NotificationType.Error, "UNC Generation has failed.");
                    throw;
                }
            });
            return await GenerateTask;
        }
    }

    /// <summary>
    /// Chooses a generation class by connection method, splits CFG out of file filters, and brings
    /// stored models up to the current hash version.
    /// </summary>
    public class GenerationFactory
    {
        /// <summary>
        /// Stamped onto models after hashing. ApplyDataFixes compares against the literal 7, so
        /// changing this field alone does not change which models get fixed.
        /// </summary>
        public static int HashCodeVersion = 7;

        /// <summary>
        /// Matching is case-insensitive through ToUpper, so "ftp" selects FTP, and a null method
        /// throws. FTP gets a reader only when a TempDirectory other than the default is given;
        /// otherwise, as with an unknown method, null is returned.
        /// </summary>
        public static IGenerateDocumentation GetGenerationMethod(string ConnectionMethod, string TempDirectory = "")
        {
            switch (ConnectionMethod.ToUpper())
            {
                case "LOCAL":
                    return new GenerateDocumentationLocal();
                case "UNC":
                    return new GenerateDocumentationUNC();
                case "CLOUD":
                    return new GenerateDocumentationCloud();
                case "FTP":
                    if (TempDirectory != string.Empty)
                        return new GenerateDocumentationFtp(TempDirectory);
                    break;
            }

            return null;
        }

        /// <summary>
        /// Example: PRO|CFG|CHO gives PRO|CHO and true, and CFG|PRO gives |PRO, trimmed to PRO.
        /// Only the first CFG is removed, and a filter without CFG is returned unchanged with
        /// false. A null FileFilteringExpression throws.
        /// </summary>
        public static bool GetConfigurationFilterExpression(Connection connection, out string UpdatedFileFilterExpression)
        {
            var hasCfg = connection.FileFilteringExpression.ToUpper().Contains("CFG");

            UpdatedFileFilterExpression = connection.FileFilteringExpression;

            if (hasCfg)
            {
                var pos = connection.FileFilteringExpression.IndexOf("CFG");
                string removedCfg = pos < 0
                    ? connection.FileFilteringExpression
                    : connection.FileFilteringExpression.Remove(pos, "CFG".Length);
                UpdatedFileFilterExpression = removedCfg.Replace("||", "|").Trim('|');
            }

            return hasCfg;
        }

        /// <summary>
        /// Fixes run only for models whose stored hash version is below 7. The non-short-circuit |
        /// runs both fixes even when the first reports a change, and the result is true if either
        /// one changed the model.
        /// </summary>
        private static bool ApplyDataFixes(Model model, IPersistance db)
        {
            if (model.HashCodeVersion < 7)
                return DuplicateRulesDatafix.Apply(model, db) | InvalidUniqueNameDataFix.Apply(model, db);
            return false;
        }

        /// <summary>
        /// Fixes run first on the caller's thread, then hashes are recomputed on a separate task,
        /// and only then is the version stamped. A failure while hashing propagates through the
        /// await and leaves HashCodeVersion unchanged.
        /// </summary>
        public static async Task CalculateModelHashValues(Model currentmodel, IPersistance db, IQDLogger logger)
        {
            var requiresUpdate = GenerationFactory.ApplyDataFixes(currentmodel, db);

            var CalculateHashValuesTask = Task.Factory.StartNew(() =>
            {
                try
                {
                    currentmodel.UpdateHashValues();
                }
                catch (Exception e)
                {
                    throw;
                }
            });
            await CalculateHashValuesTask;

            currentmodel.HashCodeVersion = GenerationFactory.HashCodeVersion;

            // A snapshot is saved only when a data fix changed something, and only for the listed
            // rule and cube-relation entities; a hash-only update is not saved here.
            if(requiresUpdate)
                db.SaveSnapshot(currentmodel, logger, "", true, new[]
                {
                    "TM1.Rule",
                    "TM1.TM1Region",
                    "TM1.QDRule",
                    "TM1.TM1Rule",
                    "TM1.TM1RuleFeeder",
                    "TM1.CubeSourceCube",
                    "TM1.CubeTargetCube",
                    "TM1.CubeTargetFeederCube",
                    "TM1.CubeTM1Feeder",
                    "TM1.CubeTM1Rule",
                    "TM1.CubeQDRule",
                    "TM1.RuleTM1Region",
                    "TM1.RuleLookup",
                    "TM1.CubeRule"
                });
        }
    }
}
