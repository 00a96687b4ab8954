/*
 * Holds one connection's settings as stored in the local database, and turns them into a one-row
 * DataTable named "Connections" and back again. DataBaseDirectory is kept as an array split on
 * ';', so each entry can be classed on its own. FTP and FTPS entries are recognised by their
 * scheme prefix, UNC entries by a \\ root or a network drive, and local entries are whatever
 * remains. ConnectionType combines these checks over the whole list. Domain splits a domain off
 * Username and rewrites that property. FtpDirectories, UNCDirectories and LocalDirectories read
 * the array directly, so DataBaseDirectory must be set before they are called.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;
using System.IO;
using System.Linq;
using RalroRex;

namespace Fenletia.Connections
{
    public class Connection : IDataTable
    {
        /// <summary>
        /// ID of the Connection in the Local Database (This has no bearing on Connection itself)
        /// </summary>
        [Editable(false), Key]
        public Guid ID { get; set; }
        /// <summary>
        /// Friendly Name of the Connection (will also appear in all objects referencing this Connection)
        /// </summary>
        [Editable(false), MaxLength(80), MinLength(1)]
        public string Name { get; set; }
        /// <summary>
        /// Server Name where connection should connect
        /// </summary>
        [MaxLength(100), MinLength(0)]
        public string ServerName { get; set; }
        /// <summary>
        /// Username to connect to Server
        /// </summary>
        [MaxLength(80), MinLength(0)]
        public string Username { get; set; }
        /// <summary>
        /// Password to connect to Server
        /// </summary>
        [MaxLength(80), MinLength(0)]
        public string Password { get; set; }
        /// <summary>
        /// If using 11.2.0, Namespace is included
        /// </summary>
        [MaxLength(50)]
        public string CamNamespace { get; set; }
        /// <summary>
        /// Environment Selected for Connection
        /// </summary>
        [MaxLength(50), MinLength(0)]
        public string Environment { get; set; }
        /// <summary>
        /// UseQDPackage that should communicate with Connection
        /// </summary>       
        public bool UseQDPackage { get; set; }
        /// <summary>
        /// Encrypted - Used for older versions of DordaTix
        /// </summary>        
        public bool Encrypted { get; set; }
        /// <summary>
        /// Path to Configuration Directory 
        /// </summary>
        [MaxLength(250), MinLength(1)]
        public string ConfigurationDirectory { get; set; }
        /// <summary>
        /// Path to QD DataBase
        /// </summary>
        [MaxLength(500), MinLength(1)]
        public string DataBaseDirectory
        {
            // Reading joins the stored entries with ';', and writing splits on ';'. Setting
            // "C:\Q;\\srv\Q" stores two entries and reads back unchanged, and empty entries such
            // as one from a trailing ';' also survive the round trip. The setter calls Split on
            // the value, so the value must not be null.
            get { return string.Join(";", _databasedirectory); }
            set { _databasedirectory = value.Split(';'); }
        }
        /// <summary>
        /// Backing array for DataBaseDirectory. It stays null until the property is assigned, and
        /// the three directory-list methods below filter it directly.
        /// </summary>
        private string[] _databasedirectory;
        /// <summary>
        /// File Filtering Expression
        /// </summary>
        [MaxLength(250), MinLength(0)]
        public string FileFilteringExpression { get; set; }
        /// <summary>
        /// Description of connection
        /// </summary>
        [MaxLength(500), MinLength(0)]
        public string Description { get; set; }
        /// <summary>
        /// Include User Defined Variables with this connection
        /// </summary>
        public bool IncludeUserDefinedVariables { get; set; }
        /// <summary>
        /// Create Date for Connection
        /// </summary>
        [Editable(false)]
        public DateTime CreateDate { get; set; }
        /// <summary>
        /// Flag that indicates if the Connection is supposed to be synchronized
        /// </summary>       
        public bool SyncFenletiaFiles { get; set; }
        /// <summary>
        /// Connection Type (File, Ftp, Planning Analytics, etc)
        /// </summary>
        public int ConnectorType { get; set; }
        /// <summary>
        /// Authentication Type of connection (Native, Managed, etc)
        /// </summary>
        public int AuthenticationType { get; set; }
        /// <summary>
        /// ID for Environment
        /// </summary>
        public Guid EnvironmentID_FK { get; set; }
        /// <summary>
        /// Returns the DataBase Directory
        /// </summary>
        /// <returns></returns>
        public string HostName()
        {
            // Returns the full ';'-joined directory list, or an empty string when the list is
            // blank.
            return !string.IsNullOrWhiteSpace(DataBaseDirectory) ? DataBaseDirectory : string.Empty;
        }
        /// <summary>
        /// Path of the DataBase Directory (without host)
        /// </summary>
        /// <returns></returns>
        public string FTPDataBaseDirectory()
        {
            return !string.IsNullOrWhiteSpace(DataBaseDirectory) ? new Uri(DataBaseDirectory).PathAndQuery.Replace("%20", " ") : string.Empty;
        }
        /// <summary>
        ///  Path of the Configuration Directory (without host)
        /// </summary>
        /// <returns></returns>
        public string FTPConfigurationDirectory()
        {
            // Same conversion as FTPDataBaseDirectory, applied to the single configuration path.
            return !string.IsNullOrWhiteSpace(ConfigurationDirectory) ? new Uri(ConfigurationDirectory).PathAndQuery.Replace("%20", " ") : string.Empty;
        }
        /// <summary>
        /// Product ID
        /// </summary>
        public int ProductId { get; set; }
        /// <summary>
        /// If DataBase Directory is an UNC
        /// </summary>
        /// <returns></returns>
        public bool IsUncPathDataBase()
        {
            // Returns true only when every entry is UNC. A blank property still splits into one
            // empty entry, and IsUnc reports that entry as false.
            var values = DataBaseDirectory.Split(';');
            foreach (var value in values)
                if (!IsUnc(value))
                    return false;
            return true;
        }
        public bool IsUncPathDataBaseConfig()
        {
            // Checks only the single ConfigurationDirectory value; it is not split on ';'.
            return IsUnc(ConfigurationDirectory);
        }

        /// <summary>
        /// A root starting with \\, as in \\server\share, counts as UNC at once. FTP and FTPS URLs
        /// are rejected before the drive lookup. Anything else counts as UNC only when its root is
        /// a drive the OS reports as Network, such as a letter mapped to a share.
        /// </summary>
        private static bool IsUnc(string path)
        {
            try
            {
                var rootPath = Path.GetPathRoot(path);
                if (rootPath != null && rootPath.StartsWith("\\\\"))
                    return true;
                if (path.StartsWith("FTP://", StringComparison.InvariantCultureIgnoreCase) || path.StartsWith("FTPS://", StringComparison.InvariantCultureIgnoreCase)) return false;
                var info = new DriveInfo(rootPath);
                return info.DriveType == DriveType.Network;
            }
            catch (Exception)
            {
                // Any failure while resolving the root, for example with a relative or empty path,
                // is treated as not UNC.
                return false;
            }
        }
        public string[] FtpDirectories()
        {
            return _databasedirectory.Where(x => x.StartsWith("FTP://", StringComparison.InvariantCultureIgnoreCase) || x.StartsWith("FTPS://", StringComparison.InvariantCultureIgnoreCase)).ToArray();
        }
        public string[] UNCDirectories()
        {
            return _databasedirectory.Where(IsUnc).ToArray();
        }
        public string[] LocalDirectories()
        {
            // The remainder after the FTP/FTPS and UNC filters. IsUnc runs again for each entry
            // here, so a drive lookup happens on every call.
            return _databasedirectory.Where(x => !x.StartsWith("FTP://", StringComparison.InvariantCultureIgnoreCase) && !x.StartsWith("FTPS://", StringComparison.InvariantCultureIgnoreCase) && !IsUnc(x)).ToArray();
        }
        public bool IsFtp()
        {
            var values = DataBaseDirectory.Split(';');
            foreach (var value in values)
                if (!value.StartsWith("FTP://", StringComparison.InvariantCultureIgnoreCase))
                    return false;
            return true;
        }

        public bool IsFtps()
        {
            var values = DataBaseDirectory.Split(';');
            foreach (var value in values)
                if (!value.StartsWith("FTPS://", StringComparison.InvariantCultureIgnoreCase))
                    return false;
            return true;
        }

        /// <summary>
        /// returns the connection type of Connection
        /// </summary>
        /// <returns></returns>
        public string ConnectionType()
        {
            if (IsFtp())
                return "FTP";
            if (IsFtps())
                return "FTPS";
            return IsUncPathDataBase() ? "UNC" : "LOCAL";
        }
        /// <summary>
        /// Handles domain splitting <para/>
        /// test\administrator => test # administrator
        /// </summary>
        /// <returns></returns>
        public string Domain()
        {

            // Side effect: for "test\administrator" this returns "test" and sets Username to
            // "administrator". A second call then finds no backslash and returns an empty string.
            // For "a\b\c" it returns "a", Username becomes "b", and "c" is dropped.
            var domain = string.Empty;
            if (!Username.Contains("\\")) return domain;
            var values = Username.Split('\\');
            if (values.Count() <= 1) return domain;
            domain = Username.Split('\\')[0];
            Username = Username.Split('\\')[1];
            return domain;
        }

        /// <summary>
        /// Object converted to Datatable
        /// </summary>
        /// <param name="IncludeData"></param>
        /// <returns></returns>
        public DataTable ToDataTable(bool IncludeData = true)
        {
            // Builds the column schema and then, when IncludeData is true, adds one row holding
            // this object's values.
            var table = new DataTable { TableName = "Connections" };
            var columns = new DataColumn[2];


            var dtcID = new DataColumn
            {
                DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid),
                ColumnName = "ID"
            };

            table.Columns.Add(dtcID);
            columns[0] = dtcID;

            var dtcName = new DataColumn()
            {
                MaxLength = 80,
                DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string),
                ColumnName = "Name"
            };

            table.Columns.Add(dtcName);
            columns[0] = dtcName;

            var dtcServerName = new DataColumn()
            {
                MaxLength = 100,
                DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string),
                ColumnName = "ServerName"
            };

            table.Columns.Add(dtcServerName);

            var dtcUsername = new DataColumn()
            {
                MaxLength = 80,
                DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string),
                ColumnName = "Username"
            };
            table.Columns.Add(dtcUsername);

            var dtcPassword = new DataColumn()
            {
                MaxLength = 80,
                DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string),
                ColumnName = "Password"
            };
            table.Columns.Add(dtcPassword);

            var dtcEnvironment = new DataColumn()
            {
                MaxLength = 50,
                DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string),
                ColumnName = "Environment"
            };
            table.Columns.Add(dtcEnvironment);

            var dtcUseQDPackage = new DataColumn()
            {
                DataType = Nullable.GetUnderlyingType(typeof(bool)) ?? typeof(bool),
                ColumnName = "UseQDPackage"
            };
            table.Columns.Add(dtcUseQDPackage);

            var dtcSync = new DataColumn()
            {
                DataType = typeof(bool),
                ColumnName = "SyncFenletiaFiles"
            };
            table.Columns.Add(dtcSync);

            var dtcEncrypted = new DataColumn()
            {
                DataType = Nullable.GetUnderlyingType(typeof(bool)) ?? typeof(bool),
                ColumnName = "Encrypted"
            };
            table.Columns.Add(dtcEncrypted);

            var dtcConfigurationDirectory = new DataColumn()
            {
                MaxLength = 250,
                DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string),
                ColumnName = "ConfigurationDirectory"
            };
            table.Columns.Add(dtcConfigurationDirectory);


            var dtcDatabaseDirectory = new DataColumn()
            {
                MaxLength = 500,
                DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string),
                ColumnName = "DataBaseDirectory"
            };
            table.Columns.Add(dtcDatabaseDirectory);


            var dtcFileFilter = new DataColumn()
            {
                MaxLength = 250,
                DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string),
                ColumnName = "FileFilteringExpression"
            };
            table.Columns.Add(dtcFileFilter);

            var dtcDescription = new DataColumn()
            {
                MaxLength = 500,
                DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string),
                ColumnName = "Description"
            };
            table.Columns.Add(dtcDescription);

            var dtcCamNamespace = new DataColumn()
            {
                MaxLength = 50,
                DataType = Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string),
                ColumnName = "CamNamespace"
            };
            table.Columns.Add(dtcCamNamespace);


            var dtcIncludeUserDefinedVariables = new DataColumn()
            {
                DataType = Nullable.GetUnderlyingType(typeof(bool)) ?? typeof(bool),
                ColumnName = "IncludeUserDefinedVariables"
            };
            table.Columns.Add(dtcIncludeUserDefinedVariables);

            var dtcCreateDate = new DataColumn()
            {
                DataType = Nullable.GetUnderlyingType(typeof(DateTime)) ?? typeof(DateTime),
                ColumnName = "CreateDate"
            };
            table.Columns.Add(dtcCreateDate);

            var dtcEnvironmentID = new DataColumn()
            {
                DataType = Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid),
                ColumnName = "EnvironmentID_FK"
            };
            table.Columns.Add(dtcEnvironmentID);

            var dtcConntype = new DataColumn()
            {
                DataType = Nullable.GetUnderlyingType(typeof(int)) ?? typeof(int),
                ColumnName = "ConnectorType"
            };
            table.Columns.Add(dtcConntype);

            var dtcAuthType = new DataColumn()
            {
                DataType = Nullable.GetUnderlyingType(typeof(int)) ?? typeof(int),
                ColumnName = "AuthenticationType"
            };
            table.Columns.Add(dtcAuthType);

            var dtcProdId = new DataColumn()
            {
                DataType = Nullable.GetUnderlyingType(typeof(int)) ?? typeof(int),
                ColumnName = "ProductId"
            };
            table.Columns.Add(dtcProdId);

            table.PrimaryKey = columns;

            // With IncludeData set to false, only the empty schema is returned.
            if (!IncludeData) return table;
            var dr = table.NewRow();

            // A new Guid is written back to the object itself, so after the call the object and
            // its row share the same ID.
            if (ID == Guid.Empty)
                ID = Guid.NewGuid();
            dr["ID"] = ID;
            dr["Name"] = Name;
            dr["ServerName"] = ServerName;
            dr["Username"] = Username;
            dr["Password"] = Password;
            dr["Environment"] = Environment;
            dr["UseQDPackage"] = UseQDPackage;
            dr["Encrypted"] = Encrypted;
            dr["ConfigurationDirectory"] = ConfigurationDirectory;
            // Writes the ';'-joined form of the stored directory array.
            dr["DataBaseDirectory"] = DataBaseDirectory;
            dr["FileFilteringExpression"] = FileFilteringExpression;
            dr["Description"] = Description;
            dr["IncludeUserDefinedVariables"] = IncludeUserDefinedVariables;
            // The row is stamped with the current local time; the CreateDate property is neither
            // read nor changed here.
            dr["CreateDate"] = DateTime.Now;
            dr["EnvironmentID_FK"] = EnvironmentID_FK;
            dr["ConnectorType"] = ConnectorType;
            dr["AuthenticationType"] = AuthenticationType;
            dr["SyncFenletiaFiles"] = SyncFenletiaFiles;
            dr["CamNamespace"] = CamNamespace;
            dr["ProductId"] = ProductId;
            table.Rows.Add(dr);

            return table;
        }
        /// <summary>
        /// Converts a Datarow TO This Object
        /// </summary>
        /// <param name="row"></param>
        /// <returns></returns>
        public object FromDataRow(DataRow row)
        {
            // ID, CreateDate and EnvironmentID_FK are read unconditionally, so a row without these
            // columns throws. Every other field falls back to a default when its column is
            // missing. The method returns this object once it is filled.
            ID = Guid.Parse(row["ID"].ToString());
            // A DBNull value's ToString gives an empty string, so a null text column reads as "".
            Name = row.Table.Columns.Contains("Name") ? row["Name"].ToString() : string.Empty;
            ServerName = row.Table.Columns.Contains("ServerName") ? row["ServerName"].ToString() : string.Empty;
            Username = row.Table.Columns.Contains("Username") ? row["Username"].ToString() : string.Empty;
            Password = row.Table.Columns.Contains("Password") ? row["Password"].ToString() : string.Empty;
            // The DBNull test comes before Convert.ToBoolean, which throws on DBNull. A missing
            // column or a DBNull value both read as false.
            Encrypted = row.Table.Columns.Contains("Encrypted") && row["Encrypted"] != DBNull.Value && Convert.ToBoolean(row["Encrypted"] ?? false);
            Environment = row.Table.Columns.Contains("Environment") ? row["Environment"].ToString() : string.Empty;
            UseQDPackage = row.Table.Columns.Contains("UseQDPackage") && row["UseQDPackage"] != DBNull.Value && Convert.ToBoolean(row["UseQDPackage"] ?? false);
            ConfigurationDirectory = row.Table.Columns.Contains("ConfigurationDirectory") ? row["ConfigurationDirectory"].ToString() : string.Empty;
            // Goes through the property setter, which rebuilds the directory array from the
            // ';'-separated text.
            DataBaseDirectory = row.Table.Columns.Contains("DataBaseDirectory") ? row["DataBaseDirectory"].ToString() : string.Empty;
            // The default filter applies only when the column is absent. A present but DBNull
            // column gives an empty string instead.
            FileFilteringExpression = row.Table.Columns.Contains("FileFilteringExpression") ? row["FileFilteringExpression"].ToString() : "CUB|DIM|PRO|CHO|RUX|VUE|SUB|CFG|QSON|ELE";
            Description = row.Table.Columns.Contains("Description") ? row["Description"].ToString() : string.Empty;
            IncludeUserDefinedVariables = row.Table.Columns.Contains("IncludeUserDefinedVariables") && row["IncludeUserDefinedVariables"] != DBNull.Value && Convert.ToBoolean(row["IncludeUserDefinedVariables"] ?? false);
            // Parses with the current culture, which matches the text that DateTime.ToString
            // produced on the same machine.
            CreateDate = DateTime.Parse(row["CreateDate"].ToString());
            // DBNull is not null, so a DBNull value passes this test and reads as an empty string.
            CamNamespace = row.Table.Columns.Contains("CamNamespace") && row["CamNamespace"] != null ? row["CamNamespace"].ToString() : string.Empty;
            EnvironmentID_FK = Guid.Parse(row["EnvironmentID_FK"].ToString());
            // The enum is qualified with its namespace because this class's own ConnectionType
            // method hides the bare name. A present column holding DBNull gives "", and int.Parse
            // throws FormatException on it.
            ConnectorType = row.Table.Columns.Contains("ConnectorType") ? int.Parse(row["ConnectorType"].ToString()) : (int)Connections.ConnectionType.File;
            AuthenticationType = row.Table.Columns.Contains("AuthenticationType") ? int.Parse(row["AuthenticationType"].ToString()) : 0;
            // A DBNull value reads as false.
            SyncFenletiaFiles = row.Table.Columns.Contains("SyncFenletiaFiles") && row["SyncFenletiaFiles"] != DBNull.Value && Convert.ToBoolean(row["SyncFenletiaFiles"] ?? false);
            // ProductId falls back to 0 when the column is absent.
            ProductId = row.Table.Columns.Contains("ProductId") ? int.Parse(row["ProductId"].ToString()) : 0;
            return this;
        }

        public override string ToString()
        {
            // A Connection displays as its friendly Name wherever ToString is used.
            return Name;
        }
    }
}
