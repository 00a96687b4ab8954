using System;
using System.Linq;
using System.Collections.Generic;
using System.Data;
using System.ComponentModel.DataAnnotations;
using RalroRex.Keys;
using RalroRex;
using RalroRex.Data_Model.Schedule;

namespace Fenletia.Connections
{

    public class Connection : IDataTable
    {

        /// <summary>
        /// Holds the entries of DataBaseDirectory split on ';'. It stays null until
        /// DataBaseDirectory is set, so reading DataBaseDirectory or calling the directory helpers
        /// before then throws.
        /// </summary>
        private string[] _databasedirectory;

        /// <summary>GUID that represents the ID of the Connection in the Qbsettings.bsdb file.
        /// </summary>
		[Key]
        [Editable(false)]
        public Guid ID { get; set; }

        /// <summary> A name given to identify this database connection, corresponds to the <b>Name</b> field in Qbsettings.bsdb</summary>
		[MaxLength(80)]
        [MinLength(1)]
        public string Name { get; set; }

        /// <summary>The name of the server that Fenletia is on (Unused for UNC, FTP and local databases)
        /// </summary>
		[MaxLength(100)]
        [MinLength(0)]
        public string ServerName { get; set; }

        /// <summary>
        /// SQL Username/FTP Username/AAD Email Address
        /// </summary>
		[MaxLength(80)]
        [MinLength(0)]
        public string Username { get; set; }

        /// <summary>
        /// SQL Password/FTP Password
        /// </summary>
		[MaxLength(80)]
        [MinLength(0)]
        public string Password { get; set; }

        /// <summary>
        /// The Namespace that Fenletia is to retrieve Cam objects from
        /// </summary>
        [MaxLength(50)]
        public string CamNamespace { get; set; }

        /// <summary>
        /// The Environment that Fenletia is to retrieve Cam objects from
        /// </summary>
        [MaxLength(50)]
        [MinLength(0)]
        public string Environment { get; set; }

        /// <summary>
        /// Should FenleTia use compressed Cam Objects? (Unused in most cases, UseAllDSPs is used instead)
        /// </summary>
        public bool UseQDPackage { get; set; }

        /// <summary>
        /// Is the Username and Password encrypted and therefore needs decrypting?
        /// </summary>
        public bool Encrypted { get; set; }

        /// <summary>
        /// Are the username and passwords stored in Azure Secret Store?
        /// </summary>
        public bool UsingAzureKeyStore { get; set; }

        /// <summary>
        /// Where the Configuration Directory is stored. This holds all the important pieces of DSP Configuration.
        /// </summary>
        [MaxLength(250)]
        [MinLength(1)]
        public string ConfigurationDirectory { get; set; }

        /// <summary>
        /// Where the Communication Log Databases are stored. In this directory FenleTia uses the %yyyyMMdd%_*.bslog files
        /// </summary>
		[MaxLength(500)]
        [MinLength(1)]
        public string DataBaseDirectory {
            // Joins the entries back with ';'. For example, entries "C:\logs" and "\\srv\logs"
            // give "C:\logs;\\srv\logs".
            get { return string.Join(";",_databasedirectory); }
            // Setting null throws. An empty string gives one empty entry, not zero entries, so the
            // helpers below still test one path.
            set { _databasedirectory = value.Split(';'); }
        }

        /// <summary>
        /// A regular expression for what communications should be included
        /// Typical values would be .*UI_.*
        /// </summary>
		[MaxLength(250)]
        [MinLength(0)]
        public string FileFilteringExpression { get; set; }

        /// <summary>
        /// A free text box to describe the connection, e.g. what DSPs it puts in its communications.
        /// </summary>
		[MaxLength(500)]
        [MinLength(0)]
        public string Description { get; set; }

        /// <summary>
        /// Whether extra Variables and Systems that Fenletia knows nothing about should be included in the Hierarchies, Field Trace and other reports.
        /// </summary>
        public bool IncludeUserDefinedVariables { get; set; }

        /// <summary>
        /// Utility Field for when the database was created. Typically not used.
        /// </summary>
        [Editable(false)]
        public DateTime CreateDate { get; set; }

        /// <summary>
        /// Whether to Sync the configuration with Fenletia Server or with FenleTia Cloud
        /// </summary>
        public bool SyncFenletiaFiles { get; set; }

        /// <summary>
        /// SQL, FTP or File Data Source (Local, UNC or Server Only)
        /// </summary>
        public int ConnectorType { get; set; }

        /// <summary>
        /// Windows Authentication or Username and Password (SQL Server Connections Only)
        /// </summary>
        public int AuthenticationType { get; set; }

        /// <summary>
        /// A link field between ltbl_Environments.ID in SQL, and a field that doesn't really mean anything now.
        /// </summary>
        public Guid EnvironmentID_FK { get; set; }

        /// <summary>
        /// Whether this connection has been migrated to support multi-language comments and descriptions
        /// </summary>
        public bool HasMigratedDescriptions{ get; set; }

        /// <summary>
        /// Whether to ignore SSL errors when syncing with QD Cloud
        /// </summary>
        public bool IgnoreSSLErrors { get; set; }

        /// <summary>
        /// A token for accessing QD Cloud API
        /// </summary>
        public string QDCloudToken { get; set; }

        /// <summary>
        /// Is this connection used by the applications by default?
        /// </summary>
        public bool DefaultConnection { get; set; }

        /// <summary>
        /// For SFTP - the host name
        /// </summary>
        /// <returns></returns>
        public string HostName()
        {
            // This returns the whole joined directory list as the host name, including any ';'
            // separators when several entries are set.
            return !string.IsNullOrWhiteSpace(DataBaseDirectory) ? DataBaseDirectory : string.Empty;

        }

        /// <summary>
        /// Converts a URI to a FTP path
        /// </summary>
        /// <returns></returns>
        public string FTPDataBaseDirectory()
        {
            return !string.IsNullOrWhiteSpace(DataBaseDirectory) ? new Uri(DataBaseDirectory).PathAndQuery.Replace("%20", " ") : string.Empty;
        }

        /// <summary>
        /// Converts a URI to a FTP path
        /// </summary>
        /// <returns></returns>
        public string FTPConfigurationDirectory()
        {
            // The same conversion as FTPDataBaseDirectory, applied to ConfigurationDirectory, with
            // the same absolute-URI requirement.
            return !string.IsNullOrWhiteSpace(ConfigurationDirectory) ? new Uri(ConfigurationDirectory).PathAndQuery.Replace("%20", " ") : string.Empty;
        }


        /// <summary>
        /// Used for product-specific connections
        /// </summary>
        [Editable(false)]
        public int ProductId { get; set; }

        /// <summary>
        /// Used for product-specific connections
        /// </summary>
        [Editable(false)]
        public IEnumerable<RalroRex.Keys.AuthorisationToken> AuthorisationTokens { get; set; }

        /// <summary>
        /// Used for product-specific connections - automatic log message uploads
        /// </summary>
        [Editable(false)]
        public Schedule Schedule { get; set; }

        /// <summary>
        /// Local Auto Upload
        /// </summary>
        public bool AutomateServerLogUpload { get; set; }

        /// <summary>
        /// Local Auto Upload
        /// </summary>
        public bool AutomateAuditLogUpload { get; set; }

        /// <summary>
        /// Used for product-specific connections - automatic deletion
        /// </summary>
        [Editable(false)]
        public Schedule DeletionSchedule { get; set; }

        /// <summary>
        /// Used for product-specific connections
        /// </summary>
        [Editable(false)]
        public Schedule LfsaSchedule { get; set; }

        /// <summary>
        /// Translated Directory for Log Upload.
        /// </summary>
        public string LogPath { get; set; }

        /// <summary>
        /// Message Log Delta Url
        /// </summary>
        [Editable(false)]
        public string MessageLogDeltaUrl { get; set; }

        /// <summary>
        /// Audit Log Delta Url
        /// </summary>
        [Editable(false)]
        public string AuditLogDeltaUrl { get; set; }

        /// <summary>
        /// Message Log Last Position
        /// </summary>
        [Editable(false)]
        public long MessageLogLastPosition { get; set; }

        /// <summary>
        /// Whether to include debug output for this connection.
        /// </summary>
        public bool Debug { get; set; }

        public string ElasticIndexPrefix()
        {
            // The GUID without hyphens, which is 32 hex characters. For example,
            // "0f8fad5b-d9cb-469f-a165-70867728950e" gives "0f8fad5bd9cb469fa16570867728950e".
            return this.ID.ToString().Replace("-","");
        }

        /// <summary>
        /// Checks if the Communications path points to a Shared Location
        /// </summary>
        /// <returns>bool</returns>
        public bool IsUncPathDataBase()
        {
            // Returns true only if every entry is a share path. One local or FTP entry in the list
            // makes the whole directory count as not UNC.
            var directories = DataBaseDirectory.Split(new[] { ';' });

            foreach (var directory in directories)
            {
                if (!IsUnc(directory))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Checks if the Configuration path points to a shared Location
        /// </summary>
        /// <returns></returns>
        public bool IsUncPathDataBaseConfig()
        {
            return IsUnc(ConfigurationDirectory);
        }

        /// <summary>
        /// Decides UNC by the path root first, then by the drive type, so a drive letter mapped to
        /// a network share also counts as UNC. Any exception counts as not UNC.
        /// </summary>
        private static bool IsUnc(string path)
        {
            try
            {
                string pathRoot = System.IO.Path.GetPathRoot(path);
                // For a relative path the root is empty. DriveInfo below then throws, and the
                // catch returns false.
                if (pathRoot.StartsWith(@"\\"))
                    return true;

                // FTP and FTPS URLs are never treated as share paths, whatever their root looks
                // like.
                if (path.StartsWith("FTP://", StringComparison.InvariantCultureIgnoreCase)
                    || path.StartsWith("FTPS://", StringComparison.InvariantCultureIgnoreCase))
                    return false;

                // This queries the drive on the local machine, so the answer depends on the
                // machine where the code runs.
                var driveInfo = new System.IO.DriveInfo(pathRoot);
                if (driveInfo.DriveType == System.IO.DriveType.Network)
                    return true;

                return false;
            }
            catch (Exception)
            {
                return false;
            }
        }

        /// <summary>
        /// For working out the DataBase Type.
        /// </summary>
        public string[] FtpDirectories()
        {
            return _databasedirectory.Where(x => x.StartsWith("FTP://", StringComparison.InvariantCultureIgnoreCase) || x.StartsWith("FTPS://", StringComparison.InvariantCultureIgnoreCase)).ToArray();
        }

        public string[] UNCDirectories()
        {
            // Each entry goes through IsUnc, so a network drive also counts here.
            return _databasedirectory.Where(x => IsUnc(x)).ToArray();
        }

        public string[] LocalDirectories()
        {
            // Whatever is neither FTP, FTPS nor UNC is treated as local, including empty and
            // relative entries.
            return _databasedirectory.Where(x => !x.StartsWith("FTP://", StringComparison.InvariantCultureIgnoreCase) && !x.StartsWith("FTPS://", StringComparison.InvariantCultureIgnoreCase) && !IsUnc(x)).ToArray();
        }

        public ConnectionType GetConnectionType()
        {
            // The cast is unchecked, so an integer with no matching enum member passes through
            // unchanged.
            return (ConnectionType)ConnectorType;
        }

        /// <summary>
        /// for checking if the DB Directory is FTP or not
        /// </summary>
        /// <returns></returns>
        public bool IsFtp()
        {
            var directories = DataBaseDirectory.Split(new[] { ';' });

            foreach (var directory in directories)
            {
                // Every entry must be FTP. A list that mixes FTP with anything else returns false.
                if (!directory.StartsWith("FTP://", StringComparison.InvariantCultureIgnoreCase))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// for checking if the DB Directory is FTPS or not
        /// </summary>
        /// <returns></returns>
        public bool IsFtps()
        {
            var directories = DataBaseDirectory.Split(new[] { ';' });

            foreach (var directory in directories)
            {
                // Every entry must be FTPS. A list that mixes FTPS and FTP fails both this check
                // and IsFtp.
                if (!directory.StartsWith("FTPS://", StringComparison.InvariantCultureIgnoreCase))
                    return false;
            }

            return true;
        }


        /// <summary>
        /// Get the connection type
        /// </summary>
        /// <returns></returns>
        public string ConnectionType()
        {
            // The checks run in this order and each one requires all entries to match. Any mixed
            // list, such as FTP plus local, ends up as "LOCAL".
            if (IsFtp())
                return "FTP";
            if (IsFtps())
                return "FTPS";
            if (IsUncPathDataBase())
                return "UNC";

            return "LOCAL";
        }

        /// <summary>
        /// Returns the domain if the database uses windows authentication
        /// </summary>
        /// <returns></returns>
        public string Domain()
        {
            // Could be domain user
            string domain = string.Empty;

            // This changes the object: for "CORP\jdoe" it returns "CORP" and leaves Username as
            // "jdoe". A second call then returns "". A null Username throws here.
            if (Username.Contains(@"\"))
            {
                var parts = Username.Split(new[] { '\\' });
                if (parts.Count() > 1)
                {
                    // Only the first two segments are kept. For "a\b\c", the domain is "a" and
                    // Username becomes "b".
                    domain = Username.Split(new[] { '\\' })[0];
                    Username = Username.Split(new[] { '\\' })[1];
                }
            }
            return domain;
        }

        /// <summary>
        /// Builds the table schema for one connection. With IncludeData false, the table has the
        /// columns but no rows.
        /// </summary>
        public DataTable ToDataTable(bool IncludeData = true)
        {
            var dataTable = new DataTable();

            dataTable.TableName = "Connections";

            DataColumn primarykey01 = new DataColumn();
            primarykey01.DataType = typeof(System.Guid);
            primarykey01.ColumnName = "ID";
            dataTable.Columns.Add(primarykey01);

            DataColumn[] keys = new DataColumn[2];
            keys[0] = primarykey01;

            DataColumn column2 = new DataColumn();
            // DataColumn.MaxLength makes a longer string throw on assignment. These limits match
            // the MaxLength attributes on the properties.
            column2.MaxLength = 80;
            column2.DataType = System.Type.GetType("System.String");
            column2.ColumnName = "Name";
            dataTable.Columns.Add(column2);
            keys[0] = column2;

            DataColumn column3 = new DataColumn();
            column3.MaxLength = 100;
            column3.DataType = System.Type.GetType("System.String");
            column3.ColumnName = "ServerName";
            dataTable.Columns.Add(column3);

            DataColumn column4 = new DataColumn();
            column4.MaxLength = 80;
            column4.DataType = System.Type.GetType("System.String");
            column4.ColumnName = "Username";
            dataTable.Columns.Add(column4);

            DataColumn column5 = new DataColumn();
            column5.MaxLength = 80;
            column5.DataType = System.Type.GetType("System.String");
            column5.ColumnName = "Password";
            dataTable.Columns.Add(column5);

            DataColumn column6 = new DataColumn();
            column6.MaxLength = 50;
            column6.DataType = System.Type.GetType("System.String");
            column6.ColumnName = "Environment";
            dataTable.Columns.Add(column6);

            DataColumn column7 = new DataColumn();
            column7.DataType = System.Type.GetType("System.Boolean");
            column7.ColumnName = "UseQDPackage";
            dataTable.Columns.Add(column7);

            DataColumn column7a = new DataColumn();
            column7a.DataType = typeof(System.Boolean);
            column7a.ColumnName = "SyncFenletiaFiles";
            dataTable.Columns.Add(column7a);

            var column7b = new DataColumn();
            column7b.DataType = System.Type.GetType("System.Boolean");
            column7b.ColumnName = "Encrypted";
            dataTable.Columns.Add(column7b);

            var column7c = new DataColumn();
            column7c.DataType = System.Type.GetType("System.Boolean");
            column7c.ColumnName = "UsingAzureKeyStore";
            dataTable.Columns.Add(column7c);

            var column8 = new DataColumn();
            column8.MaxLength = 250;
            column8.DataType = System.Type.GetType("System.String");
            column8.ColumnName = "ConfigurationDirectory";
            dataTable.Columns.Add(column8);

            DataColumn column9 = new DataColumn();
            column9.MaxLength = 500;
            column9.DataType = System.Type.GetType("System.String");
            column9.ColumnName = "DataBaseDirectory";
            dataTable.Columns.Add(column9);

            DataColumn column10 = new DataColumn();
            column10.MaxLength = 250;
            column10.DataType = System.Type.GetType("System.String");
            column10.ColumnName = "FileFilteringExpression";
            dataTable.Columns.Add(column10);

            DataColumn column11 = new DataColumn();
            column11.MaxLength = 500;
            column11.DataType = System.Type.GetType("System.String");
            column11.ColumnName = "Description";
            dataTable.Columns.Add(column11);

            DataColumn column12 = new DataColumn();
            column12.MaxLength = 50;
            column12.DataType = System.Type.GetType("System.String");
            column12.ColumnName = "CamNamespace";
            dataTable.Columns.Add(column12);

            DataColumn column13 = new DataColumn();
            column13.DataType = System.Type.GetType("System.Boolean");
            column13.ColumnName = "IncludeUserDefinedVariables";
            dataTable.Columns.Add(column13);

            DataColumn column13a = new DataColumn();
            column13a.DataType = System.Type.GetType("System.DateTime");
            column13a.ColumnName = "CreateDate";
            dataTable.Columns.Add(column13a);

            DataColumn column14 = new DataColumn();
            column14.DataType = System.Type.GetType("System.Guid");
            column14.ColumnName = "EnvironmentID_FK";
            dataTable.Columns.Add(column14);

            DataColumn column15 = new DataColumn();
            column15.DataType = System.Type.GetType("System.Int32");
            column15.ColumnName = "ConnectorType";
            dataTable.Columns.Add(column15);

            DataColumn column16 = new DataColumn();
            column16.DataType = System.Type.GetType("System.Int32");
            column16.ColumnName = "AuthenticationType";
            dataTable.Columns.Add(column16);

            DataColumn column17 = new DataColumn();
            column17.DataType = System.Type.GetType("System.Boolean");
            column17.ColumnName = "HasMigratedDescriptions";
            dataTable.Columns.Add(column17);

            DataColumn column18 = new DataColumn();
            column18.DataType = System.Type.GetType("System.Boolean");
            column18.ColumnName = "IgnoreSSLErrors";
            dataTable.Columns.Add(column18);

            DataColumn column19 = new DataColumn();
            column19.DataType = System.Type.GetType("System.String");
            column19.ColumnName = "QDCloudToken";
            dataTable.Columns.Add(column19);

            DataColumn column20 = new DataColumn();
            column20.DataType = System.Type.GetType("System.Boolean");
            column20.ColumnName = "DefaultConnection";
            dataTable.Columns.Add(column20);

            DataColumn column21 = new DataColumn();
            column21.MaxLength = 255;
            column21.DataType = System.Type.GetType("System.String");
            column21.ColumnName = "LogPath";
            dataTable.Columns.Add(column21);

            DataColumn column22 = new DataColumn();
            column22.MaxLength = 255;
            column22.DataType = System.Type.GetType("System.String");
            column22.ColumnName = "MessageLogDeltaUrl";
            dataTable.Columns.Add(column22);

            DataColumn column23 = new DataColumn();
            column23.MaxLength = 255;
            column23.DataType = System.Type.GetType("System.String");
            column23.ColumnName = "AuditLogDeltaUrl";
            dataTable.Columns.Add(column23);

            DataColumn column24 = new DataColumn();
            column24.DataType = System.Type.GetType("System.Int64");
            column24.ColumnName = "MessageLogLastPosition";
            dataTable.Columns.Add(column24);

            DataColumn column27 = new DataColumn();
            column27.DataType = System.Type.GetType("System.Boolean");
            column27.ColumnName = "AutomateServerLogUpload";
            dataTable.Columns.Add(column27);

            var column28 = new DataColumn();
            column28.DataType = System.Type.GetType("System.Boolean");
            column28.ColumnName = "AutomateAuditLogUpload";
            dataTable.Columns.Add(column28);

            DataColumn column29 = new DataColumn();
            column29.DataType = System.Type.GetType("System.Boolean");
            column29.ColumnName = "Debug";
            dataTable.Columns.Add(column29);

            // The key columns are set only after all columns have been added to the table.
            dataTable.PrimaryKey = keys;

            if (IncludeData)
            {
                DataRow row1 = dataTable.NewRow();
                // An empty ID is replaced here, which also changes this object's ID.
                if (ID == Guid.Empty) ID = Guid.NewGuid();
                row1["ID"] = ID;
                row1["Name"] = Name;
                row1["ServerName"] = ServerName;
                row1["Username"] = Username;
                row1["Password"] = Password;
                row1["Environment"] = Environment;
                row1["UseQDPackage"] = UseQDPackage;
                row1["Encrypted"] = Encrypted;
                row1["UsingAzureKeyStore"] = UsingAzureKeyStore;
                row1["ConfigurationDirectory"] = ConfigurationDirectory;
                row1["DataBaseDirectory"] = DataBaseDirectory;
                row1["FileFilteringExpression"] = FileFilteringExpression;
                row1["Description"] = Description;
                row1["IncludeUserDefinedVariables"] = IncludeUserDefinedVariables;
                // The row gets the CreateDate property when it is set, and otherwise the current
                // UTC time.
                row1["CreateDate"] = CreateDate == default(DateTime) ? DateTime.UtcNow : CreateDate;
                row1["EnvironmentID_FK"] = EnvironmentID_FK;
                row1["ConnectorType"] = ConnectorType;
                row1["AuthenticationType"] = AuthenticationType;
                row1["SyncFenletiaFiles"] = SyncFenletiaFiles;
                row1["CamNamespace"] = CamNamespace;
                row1["HasMigratedDescriptions"] = HasMigratedDescriptions;
                row1["IgnoreSSLErrors"] = IgnoreSSLErrors;
                row1["QDCloudToken"] = QDCloudToken;
                row1["DefaultConnection"] = DefaultConnection;
                row1["LogPath"] = LogPath;
                row1["MessageLogDeltaUrl"] = MessageLogDeltaUrl;
                row1["AuditLogDeltaUrl"] = AuditLogDeltaUrl;
                row1["MessageLogLastPosition"] = MessageLogLastPosition;
                row1["AutomateServerLogUpload"] = AutomateServerLogUpload;
                row1["AutomateAuditLogUpload"] = AutomateAuditLogUpload;
                row1["Debug"] = Debug;
                dataTable.Rows.Add(row1);
            }

            return dataTable;
        }

        public object FromDataRow(DataRow row)
        {
            // ID, CreateDate and EnvironmentID_FK have no column check. A row without them, or
            // with values that cannot be parsed, throws.
            ID = Guid.Parse(row["ID"].ToString());
            Name = row.Table.Columns.Contains("Name") ? row["Name"].ToString() : string.Empty;
            ServerName = row.Table.Columns.Contains("ServerName") ? row["ServerName"].ToString() : string.Empty;
            Username = row.Table.Columns.Contains("Username") ? row["Username"].ToString() : string.Empty;
            Password = row.Table.Columns.Contains("Password") ? row["Password"].ToString() : string.Empty;
            // For the boolean columns, DBNull and a missing column both read as false.
            Encrypted = row.Table.Columns.Contains("Encrypted") ? row["Encrypted"] != DBNull.Value && Convert.ToBoolean(row["Encrypted"] ?? false) : false;
            UsingAzureKeyStore = row.Table.Columns.Contains("UsingAzureKeyStore") ? row["UsingAzureKeyStore"] != DBNull.Value && Convert.ToBoolean(row["UsingAzureKeyStore"] ?? false) : false;
            Environment = row.Table.Columns.Contains("Environment") ? row["Environment"].ToString() : string.Empty;
            UseQDPackage = row.Table.Columns.Contains("UseQDPackage") ? row["UseQDPackage"] != DBNull.Value && Convert.ToBoolean(row["UseQDPackage"] ?? false) : false;
            ConfigurationDirectory = row.Table.Columns.Contains("ConfigurationDirectory") ? row["ConfigurationDirectory"].ToString() : string.Empty;
            DataBaseDirectory = row.Table.Columns.Contains("DataBaseDirectory") ? row["DataBaseDirectory"].ToString() : string.Empty;
            // When the column is missing, this is the default filter. A column that is present but
            // empty gives an empty filter.
            FileFilteringExpression = row.Table.Columns.Contains("FileFilteringExpression") ? row["FileFilteringExpression"].ToString() : "CUB|DIM|PRO|CHO|RUX|VUE|XBV|SUB|CFG|QSON|STAT|HIE";
            Description = row.Table.Columns.Contains("Description") ? row["Description"].ToString() : string.Empty;
            IncludeUserDefinedVariables = row.Table.Columns.Contains("IncludeUserDefinedVariables") ? row["IncludeUserDefinedVariables"] != DBNull.Value && Convert.ToBoolean(row["IncludeUserDefinedVariables"] ?? false) : false;
            CreateDate = DateTime.Parse(row["CreateDate"].ToString());
            CamNamespace = row.Table.Columns.Contains("CamNamespace") && row["CamNamespace"] != null ? row["CamNamespace"].ToString() : string.Empty;
            EnvironmentID_FK = Guid.Parse(row["EnvironmentID_FK"].ToString());
            // The column is parsed with int.Parse, so a non-numeric or empty value throws.
            ConnectorType = row.Table.Columns.Contains("ConnectorType") ? int.Parse(row["ConnectorType"].ToString()) : 0;
            AuthenticationType = row.Table.Columns.Contains("AuthenticationType") ? int.Parse(row["AuthenticationType"].ToString()) : 0;
            SyncFenletiaFiles = row.Table.Columns.Contains("SyncFenletiaFiles") && row["SyncFenletiaFiles"] != DBNull.Value && Convert.ToBoolean(row["SyncFenletiaFiles"] ?? false);
            HasMigratedDescriptions = row.Table.Columns.Contains("HasMigratedDescriptions") ? row["HasMigratedDescriptions"] != DBNull.Value && Convert.ToBoolean(row["HasMigratedDescriptions"] ?? false) : false;
            IgnoreSSLErrors = row.Table.Columns.Contains("IgnoreSSLErrors") ? (row["IgnoreSSLErrors"] != DBNull.Value && Convert.ToBoolean(row["IgnoreSSLErrors"] ?? false)) : false;
            QDCloudToken = row.Table.Columns.Contains("QDCloudToken") ? row["QDCloudToken"].ToString() : string.Empty;
            DefaultConnection = row.Table.Columns.Contains("DefaultConnection") ? row["DefaultConnection"] != DBNull.Value && Convert.ToBoolean(row["DefaultConnection"] ?? false) : false;
            LogPath = row.Table.Columns.Contains("LogPath") ? row["LogPath"].ToString() : string.Empty;
            MessageLogDeltaUrl = row.Table.Columns.Contains("MessageLogDeltaUrl") ? row["MessageLogDeltaUrl"].ToString() : string.Empty;
            AuditLogDeltaUrl = row.Table.Columns.Contains("AuditLogDeltaUrl") ? row["AuditLogDeltaUrl"].ToString() : string.Empty;
            // An empty value reads as 0. Any other non-numeric value throws.
            MessageLogLastPosition = row.Table.Columns.Contains("MessageLogLastPosition") ? long.Parse(row["MessageLogLastPosition"].ToString() == null || row["MessageLogLastPosition"].ToString() == "" ? "0" : row["MessageLogLastPosition"].ToString()) : 0;
            AutomateServerLogUpload = row.Table.Columns.Contains("AutomateServerLogUpload") ? row["AutomateServerLogUpload"] != DBNull.Value && Convert.ToBoolean(row["AutomateServerLogUpload"] ?? false) : false;
            AutomateAuditLogUpload = row.Table.Columns.Contains("AutomateAuditLogUpload") ? row["AutomateAuditLogUpload"] != DBNull.Value && Convert.ToBoolean(row["AutomateAuditLogUpload"] ?? false) : false;
            Debug = row.Table.Columns.Contains("Debug") ? row["Debug"] != DBNull.Value && Convert.ToBoolean(row["Debug"] ?? false) : false;
            // Returns this same instance, filled in from the row, rather than a new object.
            return this;
        }

        public override string ToString()
        {
            return Name;
        }
    }
}
