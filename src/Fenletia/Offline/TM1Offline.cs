/*
 * Builds an offline documentation package for a model. TakeOffline requests a list of service
 * endpoints, writes their responses into one JavaScript data file and packs that file into a copy
 * of a template zip. It can then upload the zip to blob storage, and it records an OfflineHistory
 * row. Requests run concurrently through ProcessURLAsync, which appends each response under a
 * static async lock. Progress goes to an optional ProgressReport set through setProgressHub.
 */
using FileOperations;
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net.Http;
using System.Reflection;
using System.Security.Principal;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using RalroRex;
using RalroRex.Libraries;
using RalroRex.Notifications;
using RalroRex.Common;
using RalroRex.Common.Notifications;
using Microsoft.WindowsAzure.Storage;
using Microsoft.WindowsAzure.Storage.Blob;
using System.Xml.Serialization;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;
using System.Net;

namespace Fenletia.Offline
{
    /// <summary>
    /// Log record for one offline package, convertible to and from a DataTable row; TakeOffline
    /// fills part of it and passes it to InsertObject.
    /// </summary>
    public class OfflineHistory : IDataTable
    {
        [Key, Editable(false)]
        public Guid ID { get; set; }
        public Guid ConnectionID { get; set; }
        [MinLength(0), MaxLength(500)]
        public string ConnectionName { get; set; }
        public Guid ModelID { get; set; }
        [MinLength(0), MaxLength(500)]
        public string ModelName { get; set; }
        public string FilePath { get; set; }
        [MinLength(0), MaxLength(500)]
        public string LoggedUser { get; set; }
        [MinLength(0), MaxLength(500)]
        public string Profile { get; set; }
        public DateTime DownloadDate { get; set; }
        public bool FileExists { get; set; }

        public DataTable ToDataTable(bool IncludeData = true)
        {
            DataTable Offline = new DataTable();

            Offline.TableName = "OfflineHistory";

            DataColumn[] PK = new DataColumn[] { new DataColumn() };

            PK[0].DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            PK[0].ColumnName = "ID";
            Offline.Columns.Add(PK[0]);

            DataColumn Col2 = new DataColumn();
            Col2.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            Col2.ColumnName = "ConnectionID";
            Offline.Columns.Add(Col2);

            DataColumn Col3 = new DataColumn();
            // Length limits apply on assignment to the row: ConnectionName over 40, LoggedUser or
            // Profile over 250, and ModelName or FilePath over 500 characters throw.
            Col3.MaxLength = 40;
            Col3.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col3.ColumnName = "ConnectionName";
            Offline.Columns.Add(Col3);

            DataColumn Col4 = new DataColumn();
            Col4.DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            Col4.ColumnName = "ModelID";
            Offline.Columns.Add(Col4);

            DataColumn Col5 = new DataColumn();
            Col5.MaxLength = 500;
            Col5.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col5.ColumnName = "ModelName";
            Offline.Columns.Add(Col5);

            DataColumn Col6 = new DataColumn();
            Col6.MaxLength = 500;
            Col6.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col6.ColumnName = "FilePath";
            Offline.Columns.Add(Col6);

            DataColumn Col7 = new DataColumn();
            Col7.MaxLength = 250;
            Col7.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col7.ColumnName = "LoggedUser";
            Offline.Columns.Add(Col7);

            DataColumn Col8 = new DataColumn();
            Col8.MaxLength = 250;
            Col8.DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            Col8.ColumnName = "Profile";
            Offline.Columns.Add(Col8);

            DataColumn Col9 = new DataColumn();
            Col9.DataType = Nullable.GetUnderlyingType(typeof(DateTime)) ?? typeof(DateTime);
            Col9.ColumnName = "DownloadDate";
            Offline.Columns.Add(Col9);

            DataColumn Col10 = new DataColumn();
            Col10.DataType = Nullable.GetUnderlyingType(typeof(bool)) ?? typeof(bool);
            Col10.ColumnName = "FileExists";
            Offline.Columns.Add(Col10);

            Offline.PrimaryKey = PK;

            if (IncludeData)
            {
                DataRow NewRow = Offline.NewRow();

                if (ID == Guid.Empty) ID = Guid.NewGuid();

                NewRow["ID"] = ID;
                NewRow["ConnectionID"] = ConnectionID;
                NewRow["ConnectionName"] = ConnectionName;
                NewRow["ModelID"] = ModelID;
                NewRow["ModelName"] = ModelName;
                NewRow["FilePath"] = FilePath;
                NewRow["LoggedUser"] = LoggedUser;
                NewRow["Profile"] = Profile;
                // The row always gets the current UTC time; the DownloadDate property is not
                // written.
                NewRow["DownloadDate"] = DateTime.UtcNow;
                NewRow["FileExists"] = FileExists;


                Offline.Rows.Add(NewRow);
            }

            return Offline;
        }

        /// <summary>
        /// ID is parsed with no column check, so a missing or null ID throws. Each other absent
        /// column falls back to Guid.Empty, an empty string, default(DateTime) or false.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            this.ID = Guid.Parse(row["ID"].ToString());
            this.ConnectionID = row.Table.Columns.Contains("ConnectionID") ? Guid.Parse(row["ConnectionID"].ToString()) : Guid.Empty;
            this.ConnectionName = row.Table.Columns.Contains("ConnectionName") ? row["ConnectionName"].ToString() : string.Empty;
            this.ModelID = row.Table.Columns.Contains("ModelID") ? Guid.Parse(row["ModelID"].ToString()) : Guid.Empty;
            this.ModelName = row.Table.Columns.Contains("ModelName") ? row["ModelName"].ToString() : string.Empty;
            this.FilePath = row.Table.Columns.Contains("FilePath") ? row["FilePath"].ToString() : string.Empty;
            this.LoggedUser = row.Table.Columns.Contains("LoggedUser") ? row["LoggedUser"].ToString() : string.Empty;
            this.Profile = row.Table.Columns.Contains("Profile") ? row["Profile"].ToString() : string.Empty;
            this.DownloadDate = row.Table.Columns.Contains("DownloadDate") ? DateTime.Parse(row["DownloadDate"].ToString()) : default(DateTime);
            // A DBNull value short-circuits to false before Convert.ToBoolean runs.
            this.FileExists = row.Table.Columns.Contains("FileExists") ? ((row["FileExists"] != DBNull.Value) && Convert.ToBoolean(row["FileExists"] ?? false)) : false;

            return this;
        }

    }


    public class OfflineGenerator
    {
        /// <summary>
        /// Static, so every OfflineGenerator instance shares this one lock; it keeps writes from
        /// concurrent ProcessURLAsync calls into the data file apart.
        /// </summary>
        private static readonly AsyncLock m_lock = new AsyncLock();
        private ProgressReport _progress;

        public OfflineGenerator() 
        { 
            this.IgnoreSSlCertErrors = false;
        }

        /// <summary>
        /// When true, TakeOffline adds a process-wide ServicePointManager callback. The callback
        /// accepts a certificate with no policy errors, or any certificate on a loopback request,
        /// and nothing here removes it.
        /// </summary>
        public bool IgnoreSSlCertErrors { get; set; }

        public void setProgressHub(ProgressReport progressHub)
        {
            this._progress = progressHub;
        }

        /// <summary>
        /// Calls each entry of ApiCallList and writes the responses to OfflineVersionDataFile, then
        /// packs that file into the zip. A failing single call is logged and skipped. A failure
        /// while writing the data file or the zip is logged and rethrown. If the history insert
        /// fails, the method returns Result false.
        /// </summary>
        public async Task<OfflineStatus> TakeOffline(TM1.Model modelToTakeOffline, IList<ApiCallContent> ApiCallList, string ConnectionName, Guid ContextID, string OfflineVersionsPath, string OfflineVersionDataFile, string CurrentProfile, IQDLogger logger, IPersistance db, CancellationToken ct, bool upload, string connectionString, string container, bool cloudMode)
        {
            // Outside cloud mode the caller's profile becomes Default, which then appears in the
            // file name, the request header and the history record.
            if (!cloudMode) {
                CurrentProfile = "Default";
            }

            // Shape is \QDOffline_<ConnectionName>_<profile>_<local GenerateDate as
            // yyyy-MM-dd-HHmmss>.zip. The leading backslash joins it to OfflineVersionsPath, and
            // Substring(1) strips it later for the blob name.
            string OfflineVersionFileName = "\\QDOffline_" + ConnectionName + "_" + CurrentProfile + "_" + modelToTakeOffline.GenerateDate.ToLocalTime().ToString("yyyy-MM-dd-HHmmss") + ".zip";
            string OfflineVersionFilePath = OfflineVersionsPath + OfflineVersionFileName;

            if (this._progress != null)
                this._progress.StatusUpdate("%", 0, NotificationType.Info, "Export started ...");

            logger.Info("Offline generation started for " + ConnectionName);
            string TemplatePath = string.Format(@"{0}", Path.GetDirectoryName(new Uri(Assembly.GetExecutingAssembly().CodeBase).LocalPath));
            StreamWriter file = null;
            HttpClient client = null;
            List<Task> ApiCalls = new List<Task>();
            int i = 1;

            string ApiPath = "http://localhost/QDService/api/v1/";
            // Cuts after the last slash and appends one, so a base already ending in '/' such as
            // '.../api/v1/' stays unchanged; each ApiCall path resolves against it.
            ApiPath = ApiPath.Substring(0, ApiPath.LastIndexOf('/')) + "/";
            Stopwatch Timer1 = new Stopwatch();
            Timer1.Start();

            using (SemaphoreSlim _semaphore = new SemaphoreSlim(1))
            {
                int taskProgressValue = 0;
                WindowsImpersonationContext ctx = null;

                try
                {
                    file = new StreamWriter(OfflineVersionDataFile, false);

                    using (var Writer = file)
                    {
                        // The data file becomes a script declaring QDOfflineMode and the object
                        // literal QDOfflineData. Each call adds a "key":body entry, and the brace
                        // is closed after all calls finish.
                        file.WriteLine("var QDOfflineMode = true;");
                        file.Write("var QDOfflineData={");

                        HttpClientHandler handler = new HttpClientHandler();
                        handler.UseDefaultCredentials = true;

                        if (IgnoreSSlCertErrors)
                        {
                            ServicePointManager.ServerCertificateValidationCallback += (sender, cert, chain, sslPolicyErrors) =>
                            {
                                var request = sender as HttpWebRequest;
                                return sslPolicyErrors == SslPolicyErrors.None || (request != null && request.RequestUri.IsLoopback);
                            };
                        }

                        // client sends the caller's profile plus the ConnectionAccess and
                        // BusinessPartner headers. adminClient below always sends the Default
                        // profile. Both use the current Windows credentials and a 1500-second
                        // timeout.
                        using (client = new HttpClient(new HttpClientHandler { UseDefaultCredentials = true }) { Timeout = TimeSpan.FromSeconds(1500) })
                        {
                            client.BaseAddress = new Uri(ApiPath);
                            client.DefaultRequestHeaders.Add("FenleTia", string.Format("CurrentProfile={0}", CurrentProfile));
                            client.DefaultRequestHeaders.Add("ConnectionAccess", modelToTakeOffline.ConnectionID.ToString() + "=3");
                            client.DefaultRequestHeaders.Add("BusinessPartner", "Value=true");

                            using (var adminClient = new HttpClient(handler) { Timeout = TimeSpan.FromSeconds(1500) })
                            {
                                adminClient.BaseAddress = new Uri(ApiPath);
                                adminClient.DefaultRequestHeaders.Add("FenleTia", string.Format("CurrentProfile={0}", "Default"));

                                // The extra 3 keeps the loop's percentages well below 100: with 7
                                // calls ApiCount is 10, so progress goes 10, 20 ... 70 before the
                                // 99 and 100 updates.
                                var ApiCount = ApiCallList.Count() + 3;

                                foreach (ApiCallContent ApiCall in ApiCallList)
                                {
                                    taskProgressValue = (i * 100 / ApiCount);

                                    if (this._progress != null)
                                        this._progress.StatusUpdate("%", taskProgressValue, NotificationType.Info, "Preparing documentation...");

                                    // The one-slot semaphore only serialises starting each
                                    // request; the returned task is not awaited here, so requests
                                    // run concurrently.
                                    await _semaphore.WaitAsync();

                                    try
                                    {
                                        // client is used only when the entry sets
                                        // DisableAdminProfile and cloudMode is on; every other
                                        // call goes through adminClient.
                                        ApiCalls.Add(ProcessURLAsync(ApiCall.Key, ApiCall.ApiCall, ((ApiCall.DisableAdminProfile && cloudMode) ? client : adminClient), ct, file, logger));

                                        System.Diagnostics.Debug.WriteLine("Api Call : " + i.ToString() + " " + ApiPath + ApiCall.ApiCall);
                                        i++;
                                    }
                                    catch (Exception e)
                                    {
                                        logger.Warn(e, string.Format("Offline generation failed on api call number {0} endpoint {1}", i.ToString(), ApiCall.Key));
                                    }
                                    finally
                                    {
                                        _semaphore.Release();
                                    }

                                    // i is one more than the number of calls started, so after 79,
                                    // 159 and so on, the loop waits for all tasks started so far
                                    // before starting more.
                                    if (i % 80 == 0)
                                    {
                                        await Task.WhenAll(ApiCalls);

                                        foreach (Task task in ApiCalls)
                                            task.Dispose();
                                    }
                                }

                                // The closing brace must follow every entry, so all tasks are
                                // awaited first; ProcessURLAsync catches its own exceptions, so
                                // this wait does not fail on a single call.
                                await Task.WhenAll(ApiCalls);

                                foreach (Task task in ApiCalls)
                                    task.Dispose();

                                file.Write(@"}");
                            }
                        }
                    }
                }
                catch (Exception e)
                {
                    // A failure while building the data file reports an error at the last progress
                    // value, is logged as fatal and is rethrown, so no zip is built.
                    if (this._progress != null)
                        this._progress.StatusUpdate("%", taskProgressValue, NotificationType.Error, "Offline generation failed.");

                    logger.Fatal(e, "Offline generation failed.");
                    throw;
                }
                finally
                {
                    if (ctx != null)
                        ctx.Undo();
                    if (client != null)
                        client.Dispose();
                    if (file != null)
                        file.Dispose();                    
                }

            }

            if (this._progress != null)
                this._progress.StatusUpdate("%", 99, NotificationType.Info, "Saving documentation ...");

            try
            {
                // Copies template.zip from the assembly folder into the output folder under the
                // new name, then stores the data file inside it as
                // documentation/build/offlineData.js.
                FileHandler.CreateDirectory(OfflineVersionsPath);
                FileHandler.CopyFile(TemplatePath + "\\template.zip", OfflineVersionFilePath);
                FileHandler.AddFileToZip(OfflineVersionDataFile, "documentation/build", OfflineVersionFilePath, "documentation/build/offlineData.js");
            }
            catch (IOException e)
            {
                if (this._progress != null)
                    this._progress.StatusUpdate("%", 99, NotificationType.Error, "Offline generation failed. IOException.");

                logger.Warn(e, "Offline generation for " + ConnectionName + " failed. IOException.");
                throw;
            }
            finally
            {
                // The temporary data file is deleted whether packing succeeded or threw.
                File.Delete(OfflineVersionDataFile);
            }

            if (this._progress != null)
                this._progress.StatusUpdate("%", 100, NotificationType.Info, "Export documentation has completed successfully");

            OfflineHistory offlineHistory;

            // Upload mode stores the zip as a block blob named without the leading backslash and
            // deletes the local copy; the blob name then becomes FilePath, otherwise the full
            // local path does.
            if (upload)
            {
                CloudStorageAccount storageAccount = CloudStorageAccount.Parse(connectionString);
                CloudBlobClient blobClient = storageAccount.CreateCloudBlobClient();
                CloudBlobContainer containerClient = blobClient.GetContainerReference(container);

                CloudBlockBlob blockBlob = containerClient.GetBlockBlobReference(OfflineVersionFileName.Substring(1));

                using (var fileStream = File.OpenRead(OfflineVersionFilePath))
                {
                    blockBlob.UploadFromStream(fileStream);
                }

                File.Delete(OfflineVersionFilePath);

                // ModelID takes ContextID, not an ID from the model; ID stays empty here, and
                // ToDataTable assigns one when it builds a row.
                offlineHistory = new OfflineHistory
                {
                    FilePath = OfflineVersionFileName.Substring(1),
                    ModelID = ContextID,
                    Profile = CurrentProfile,
                    FileExists = true
                };
            }
            else
            {
                offlineHistory = new OfflineHistory
                {
                    FilePath = OfflineVersionFilePath,
                    ModelID = ContextID,
                    Profile = CurrentProfile,
                    FileExists = true
                };
            }

            Timer1.Stop();
            Debug.WriteLine(String.Format("Downloading offline contents to {1} in: {0:0.##} mins", Timer1.Elapsed.TotalMinutes, OfflineVersionFileName));

            // InsertObject runs on a pool thread so the synchronous database call does not block;
            // a returned string that is not null or whitespace counts as an error.
            var SQLError = await Task.Factory.StartNew(() => db.InsertObject(offlineHistory, logger, "dbo"));

            if (!String.IsNullOrWhiteSpace(SQLError))
            {
                if (this._progress != null)
                    this._progress.StatusUpdate("%", 99, NotificationType.Error, "Offline generation failed. SqlException.");

                logger.Fatal("Offline generation for " + ConnectionName + " failed. SqlException.");
                // The zip already exists or has been uploaded at this point; only the history
                // record is missing.
                return new OfflineStatus { HistoryID = offlineHistory.ID, Message = "Could not insert history record. Please try Again", Result = false, TimeElapsed = Timer1.Elapsed.TotalMinutes };
            }

            if (this._progress != null)
            {
                _progress.StatusUpdate("%", 100, NotificationType.Info, "Export documentation has completed successfully");
                _progress.TaskName = "Exporting Documentation for " + ConnectionName + " has finished succesfully and is and ready for download";
                _progress.StatusUpdate("s", Timer1.Elapsed.TotalSeconds, NotificationType.Success);
            }

            logger.Info("Offline generation for " + ConnectionName + " complete.");
            return new OfflineStatus { HistoryID = offlineHistory.ID, Message = "Download finished successfully", Result = true, TimeElapsed = Timer1.Elapsed.TotalMinutes };
        }

        /// <summary>
        /// Fetches one URL relative to the client's BaseAddress and appends "key":body plus a comma
        /// to the shared file. Every exception is caught and logged, so a failed call only leaves
        /// its key out.
        /// </summary>
        async Task ProcessURLAsync(string key, string url, HttpClient client, CancellationToken ct, StreamWriter file, IQDLogger logger)
        {
            try
            {
                // ResponseHeadersRead returns once headers arrive, so the body is streamed; a
                // non-success status throws and is logged below.
                HttpResponseMessage response = await client.GetAsync(url, HttpCompletionOption.ResponseHeadersRead, ct);
                response.EnsureSuccessStatusCode();
                System.IO.Stream html = await response.Content.ReadAsStreamAsync();

                var readhtml = new StreamReader(html);
                // An empty body is replaced by two quote characters, so the entry becomes "key":""
                // and the object literal stays valid.
                readhtml = readhtml.Peek() > -1
                    ? readhtml
                    : new StreamReader(new MemoryStream(Encoding.UTF8.GetBytes(@"""""")));

                // The body is read inside the lock so each key and body reach the file together,
                // not interleaved with other calls.
                using (await m_lock.LockAsync())
                {
                    file.Write("\"" + key + "\":");
                    file.Write(readhtml.ReadToEnd());
                    file.Write(",");
                    file.Flush();
                }

                readhtml.Dispose();
            }
            catch (TaskCanceledException e)
            {
                // A token equal to ct means the caller cancelled; any other TaskCanceledException,
                // such as the HttpClient timeout, is logged as an unprocessed URL.
                if (e.CancellationToken == ct)
                {
                    string errormsg = string.Format(@"Url {0} processing was cancelled.", url);
                    logger.Warn(e, errormsg);
                }
                else
                {
                    string errormsg = string.Format(@"Url could not be processed: {0}", url);
                    logger.Warn(e, errormsg);
                }
            }
            catch (Exception e)
            {
                string errormsg = string.Format(@"Url {0} processing was cancelled.", url);
                logger.Warn(e, errormsg);
            }
        }

    }

    /// <summary>
    /// One endpoint to fetch: ApiCall is the relative path, Key names its entry in QDOfflineData,
    /// and DisableAdminProfile picks the profile-carrying client in cloud mode.
    /// </summary>
    public class ApiCallContent
    {
        public string ApiCall { get; set; }
        public string Key { get; set; }
        public bool DisableAdminProfile { get; set; }
    }

    public class OfflineStatus
    {
        public Guid HistoryID { get; set; }
        public string Message { get; set; }
        public bool Result { get; set; }
        public double TimeElapsed { get; set; }
    }
}
