/*
 * Reads a key=value text file and keeps each setting as a string in xObject's key store, under the
 * setting name lower-cased. ProcessFile fills the store, and every setting property then reads or
 * writes one fixed key through ValueString and SetData. A property shows a parsed value only when
 * its lower-cased key matches a file key exactly, so ProcessFile must run before the properties
 * return file data. After parsing, the owning context is renamed from the ServerName setting.
 * SourceFile, FileSize and LastUpdateFile keep their keys in original case and are left out of
 * comparison.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Web;
using FileReader;
using RalroRex;


namespace TM1
{
    /// <summary>
    /// Holds the settings read from the server's configuration file, one entry per setting. The
    /// lower-cased setting name from the file is the key, so the file can add keys that no property
    /// here exposes.
    /// </summary>
    [Serializable]
    [CoreClassObject(PersistObject = true, IsComparable = true, IsSearchable = true)]
    public class Configuration : xObject, IFileParsing
    {
        private const string DATA_DIR = "DATABASEDIRECTORY";
        private const string SERVER_NAME = "SERVERNAME";
        private const string ADMIN_HOST = "ADMINHOST";
        private const string LOGGING_DIR = "LOGGINGDIRECTORY";

        /// <summary>
        /// Each property below stores under its own name lower-cased, such as "databasedirectory"
        /// here. ProcessFile lower-cases each file key, so a line "DataBaseDirectory=D:\Data" is
        /// what this property returns. Renaming a property changes its key and detaches it from the
        /// parsed value.
        /// </summary>
        public string DataBaseDirectory
        {
            // The key is rebuilt on every get and set, always as "databasedirectory". A setter
            // call after parsing writes to the same key that ProcessFile filled from the file.
            get { return this.ValueString(nameof(DataBaseDirectory).ToLower()); }
            set { this.SetData(nameof(DataBaseDirectory).ToLower(), value); }
        }
        /// <summary>
        /// Returns the trimmed text after the first "=" with its quotes kept. ServerName="Planning"
        /// gives the ten characters "Planning" including both quotes. Only Context.Name gets the
        /// quotes removed.
        /// </summary>
        public string ServerName
        {
            get { return this.ValueString(nameof(ServerName).ToLower()); }
            set { this.SetData(nameof(ServerName).ToLower(), value); }
        }
        public string AdminHost
        {
            get { return this.ValueString(nameof(AdminHost).ToLower()); }
            set { this.SetData(nameof(AdminHost).ToLower(), value); }
        }
        public string LoggingDirectory
        {
            get { return this.ValueString(nameof(LoggingDirectory).ToLower()); }
            set { this.SetData(nameof(LoggingDirectory).ToLower(), value); }
        }
        /// <summary>
        /// Reads "camportalvariablefile". HashCamPortalVariableFile uses "#camportalvariablefile",
        /// a separate key, so a value set on one is never returned by the other.
        /// </summary>
        public string CamPortalVariableFile
        {
            get { return this.ValueString(nameof(CamPortalVariableFile).ToLower()); }
            set { this.SetData(nameof(CamPortalVariableFile).ToLower(), value); }
        }
        /// <summary>
        /// The key "servercamuri" has no "#", so a file line such as "ServerCAMURI=x" fills it.
        /// HashServerCamUri reads a different key.
        /// </summary>
        public string ServerCamUri
        {
            get { return this.ValueString(nameof(ServerCamUri).ToLower()); }
            set { this.SetData(nameof(ServerCamUri).ToLower(), value); }
        }
        public string Language
        {
            get { return this.ValueString(nameof(Language).ToLower()); }
            set { this.SetData(nameof(Language).ToLower(), value); }
        }
        public string IntegratedSecurityMode
        {
            get { return this.ValueString(nameof(IntegratedSecurityMode).ToLower()); }
            set { this.SetData(nameof(IntegratedSecurityMode).ToLower(), value); }
        }
        /// <summary>
        /// Port values stay text, such as "5001". No parsing or range check happens here, so a
        /// caller that needs a number must convert it and handle text that is not a number.
        /// </summary>
        public string ClientMessagePortNumber
        {
            get { return this.ValueString(nameof(ClientMessagePortNumber).ToLower()); }
            set { this.SetData(nameof(ClientMessagePortNumber).ToLower(), value); }
        }
        /// <summary>
        /// UseSsl is a string rather than a bool. A caller sees the flag as the file wrote it and
        /// must interpret it.
        /// </summary>
        public string UseSsl
        {
            get { return this.ValueString(nameof(UseSsl).ToLower()); }
            set { this.SetData(nameof(UseSsl).ToLower(), value); }
        }
        public string ClientCamUri
        {
            get { return this.ValueString(nameof(ClientCamUri).ToLower()); }
            set { this.SetData(nameof(ClientCamUri).ToLower(), value); }
        }
        /// <summary>
        /// PortNumber, ClientMessagePortNumber and HttpPortNumber are three separate keys. Each
        /// file line fills only the one whose name it matches.
        /// </summary>
        public string PortNumber
        {
            get { return this.ValueString(nameof(PortNumber).ToLower()); }
            set { this.SetData(nameof(PortNumber).ToLower(), value); }
        }
        /// <summary>
        /// Reads "clientpingcampassport". HashClientPingCampassPort keeps its own key with a
        /// leading "#", which ProcessFile never fills.
        /// </summary>
        public string ClientPingCampassPort
        {
            get { return this.ValueString(nameof(ClientPingCampassPort).ToLower()); }
            set { this.SetData(nameof(ClientPingCampassPort).ToLower(), value); }
        }
        public string AllowSeparateNAndCRules
        {
            get { return this.ValueString(nameof(AllowSeparateNAndCRules).ToLower()); }
            set { this.SetData(nameof(AllowSeparateNAndCRules).ToLower(), value); }
        }
        public string PersistentFeeders
        {
            get { return this.ValueString(nameof(PersistentFeeders).ToLower()); }
            set { this.SetData(nameof(PersistentFeeders).ToLower(), value); }
        }
        /// <summary>
        /// The file line must spell out the whole name, in any case, to match the key
        /// "forcereevaluationoffeedersforfedcellsondatachange". Any abbreviation is stored under a
        /// key no property reads.
        /// </summary>
        public string ForceReevaluationOfFeedersForFedCellsOnDataChange
        {
            get { return this.ValueString(nameof(ForceReevaluationOfFeedersForFedCellsOnDataChange).ToLower()); }
            set { this.SetData(nameof(ForceReevaluationOfFeedersForFedCellsOnDataChange).ToLower(), value); }
        }
        public string DistributedPlanningOutputDir
        {
            get { return this.ValueString(nameof(DistributedPlanningOutputDir).ToLower()); }
            set { this.SetData(nameof(DistributedPlanningOutputDir).ToLower(), value); }
        }
        public string AuditLogOn
        {
            get { return this.ValueString(nameof(AuditLogOn).ToLower()); }
            set { this.SetData(nameof(AuditLogOn).ToLower(), value); }
        }
        public string AuditLogUpdateInterval
        {
            get { return this.ValueString(nameof(AuditLogUpdateInterval).ToLower()); }
            set { this.SetData(nameof(AuditLogUpdateInterval).ToLower(), value); }
        }
        public string PerformanceMonitorOn
        {
            get { return this.ValueString(nameof(PerformanceMonitorOn).ToLower()); }
            set { this.SetData(nameof(PerformanceMonitorOn).ToLower(), value); }
        }
        /// <summary>
        /// Numeric limits such as this one come back as the raw string. A missing line yields
        /// whatever ValueString returns for an absent key.
        /// </summary>
        public string MaximumLoginAttempts
        {
            get { return this.ValueString(nameof(MaximumLoginAttempts).ToLower()); }
            set { this.SetData(nameof(MaximumLoginAttempts).ToLower(), value); }
        }
        public string ServerLogging
        {
            get { return this.ValueString(nameof(ServerLogging).ToLower()); }
            set { this.SetData(nameof(ServerLogging).ToLower(), value); }
        }
        public string RawStoreDirectory
        {
            get { return this.ValueString(nameof(RawStoreDirectory).ToLower()); }
            set { this.SetData(nameof(RawStoreDirectory).ToLower(), value); }
        }
        public string ServicePrincipalName
        {
            get { return this.ValueString(nameof(ServicePrincipalName).ToLower()); }
            set { this.SetData(nameof(ServicePrincipalName).ToLower(), value); }
        }
        public string SecurityPackageName
        {
            get { return this.ValueString(nameof(SecurityPackageName).ToLower()); }
            set { this.SetData(nameof(SecurityPackageName).ToLower(), value); }
        }
        public string AuditLogMaxFileSize
        {
            get { return this.ValueString(nameof(AuditLogMaxFileSize).ToLower()); }
            set { this.SetData(nameof(AuditLogMaxFileSize).ToLower(), value); }
        }
        public string CertificateVersion
        {
            get { return this.ValueString(nameof(CertificateVersion).ToLower()); }
            set { this.SetData(nameof(CertificateVersion).ToLower(), value); }
        }
        public string ClientPropertiesSyncInterval
        {
            get { return this.ValueString(nameof(ClientPropertiesSyncInterval).ToLower()); }
            set { this.SetData(nameof(ClientPropertiesSyncInterval).ToLower(), value); }
        }
        public string ClientVersionMinimum
        {
            get { return this.ValueString(nameof(ClientVersionMinimum).ToLower()); }
            set { this.SetData(nameof(ClientVersionMinimum).ToLower(), value); }
        }
        public string DisablesAndBoxing
        {
            get { return this.ValueString(nameof(DisablesAndBoxing).ToLower()); }
            set { this.SetData(nameof(DisablesAndBoxing).ToLower(), value); }
        }
        public string DisableWorksheetView
        {
            get { return this.ValueString(nameof(DisableWorksheetView).ToLower()); }
            set { this.SetData(nameof(DisableWorksheetView).ToLower(), value); }
        }
        public string GroupsCreationLimit
        {
            get { return this.ValueString(nameof(GroupsCreationLimit).ToLower()); }
            set { this.SetData(nameof(GroupsCreationLimit).ToLower(), value); }
        }
        public string HttpPortNumber
        {
            get { return this.ValueString(nameof(HttpPortNumber).ToLower()); }
            set { this.SetData(nameof(HttpPortNumber).ToLower(), value); }
        }
        /// <summary>
        /// The unit appears only in the name. The stored text is returned without conversion to a
        /// number or a TimeSpan.
        /// </summary>
        public string IdleConnectionTimeoutSeconds
        {
            get { return this.ValueString(nameof(IdleConnectionTimeoutSeconds).ToLower()); }
            set { this.SetData(nameof(IdleConnectionTimeoutSeconds).ToLower(), value); }
        }
        public string IpVersion
        {
            get { return this.ValueString(nameof(IpVersion).ToLower()); }
            set { this.SetData(nameof(IpVersion).ToLower(), value); }
        }
        public string LockPagesInMemory
        {
            get { return this.ValueString(nameof(LockPagesInMemory).ToLower()); }
            set { this.SetData(nameof(LockPagesInMemory).ToLower(), value); }
        }
        public string MaskUsernameInServerTools
        {
            get { return this.ValueString(nameof(MaskUsernameInServerTools).ToLower()); }
            set { this.SetData(nameof(MaskUsernameInServerTools).ToLower(), value); }
        }
        public string MaximumViewSize
        {
            get { return this.ValueString(nameof(MaximumViewSize).ToLower()); }
            set { this.SetData(nameof(MaximumViewSize).ToLower(), value); }
        }
        /// <summary>
        /// Reads "parallelinteraction". ParallelInteracction further down reads
        /// "parallelinteracction", and a file line fills only the key it matches after
        /// lower-casing.
        /// </summary>
        public string ParallelInteraction
        {
            get { return this.ValueString(nameof(ParallelInteraction).ToLower()); }
            set { this.SetData(nameof(ParallelInteraction).ToLower(), value); }
        }
        public string ProgressMessage
        {
            get { return this.ValueString(nameof(ProgressMessage).ToLower()); }
            set { this.SetData(nameof(ProgressMessage).ToLower(), value); }
        }
        public string ServerCamIpVersion
        {
            get { return this.ValueString(nameof(ServerCamIpVersion).ToLower()); }
            set { this.SetData(nameof(ServerCamIpVersion).ToLower(), value); }
        }
        public string StartUpChores
        {
            get { return this.ValueString(nameof(StartUpChores).ToLower()); }
            set { this.SetData(nameof(StartUpChores).ToLower(), value); }
        }
        public string SubsetElementBreatherCount
        {
            get { return this.ValueString(nameof(SubsetElementBreatherCount).ToLower()); }
            set { this.SetData(nameof(SubsetElementBreatherCount).ToLower(), value); }
        }
        public string UserDefinedCalculations
        {
            get { return this.ValueString(nameof(UserDefinedCalculations).ToLower()); }
            set { this.SetData(nameof(UserDefinedCalculations).ToLower(), value); }
        }
        public string UseSqlExtendedFetch
        {
            get { return this.ValueString(nameof(UseSqlExtendedFetch).ToLower()); }
            set { this.SetData(nameof(UseSqlExtendedFetch).ToLower(), value); }
        }
        public string ViewConsolidationOptimizationMethod
        {
            get { return this.ValueString(nameof(ViewConsolidationOptimizationMethod).ToLower()); }
            set { this.SetData(nameof(ViewConsolidationOptimizationMethod).ToLower(), value); }
        }
        public string JobQueueThreadPoolSize
        {
            get { return this.ValueString(nameof(JobQueueThreadPoolSize).ToLower()); }
            set { this.SetData(nameof(JobQueueThreadPoolSize).ToLower(), value); }
        }
        public string Mtq
        {
            get { return this.ValueString(nameof(Mtq).ToLower()); }
            set { this.SetData(nameof(Mtq).ToLower(), value); }
        }
        public string ServerCamUriRetryAttempts
        {
            get { return this.ValueString(nameof(ServerCamUriRetryAttempts).ToLower()); }
            set { this.SetData(nameof(ServerCamUriRetryAttempts).ToLower(), value); }
        }
        public string SkipSslCamHostCheck
        {
            get { return this.ValueString(nameof(SkipSslCamHostCheck).ToLower()); }
            set { this.SetData(nameof(SkipSslCamHostCheck).ToLower(), value); }
        }
        /// <summary>
        /// Savetime and Downtime hold the file's text and go through ValueString. LastUpdateFile,
        /// by contrast, is read as a date through ValueDate.
        /// </summary>
        public string Savetime
        {
            get { return this.ValueString(nameof(Savetime).ToLower()); }
            set { this.SetData(nameof(Savetime).ToLower(), value); }
        }
        public string Downtime
        {
            get { return this.ValueString(nameof(Downtime).ToLower()); }
            set { this.SetData(nameof(Downtime).ToLower(), value); }
        }
        public string LicenseMetricTime
        {
            get { return this.ValueString(nameof(LicenseMetricTime).ToLower()); }
            set { this.SetData(nameof(LicenseMetricTime).ToLower(), value); }
        }
        /// <summary>
        /// IpAddress, IpAddressv4 and IpAdressv4 are three distinct keys: "ipaddress",
        /// "ipaddressv4" and "ipadressv4". A value set through one is not visible through the
        /// others.
        /// </summary>
        public string IpAddress
        {
            get { return this.ValueString(nameof(IpAddress).ToLower()); }
            set { this.SetData(nameof(IpAddress).ToLower(), value); }
        }
        public string RunningInBackground
        {
            get { return this.ValueString(nameof(RunningInBackground).ToLower()); }
            set { this.SetData(nameof(RunningInBackground).ToLower(), value); }
        }
        public string SapLoggingEnabled
        {
            get { return this.ValueString(nameof(SapLoggingEnabled).ToLower()); }
            set { this.SetData(nameof(SapLoggingEnabled).ToLower(), value); }
        }
        /// <summary>
        /// ProcessFile trims the value, so leading and trailing spaces in a path are lost. Spaces
        /// inside the path are kept.
        /// </summary>
        public string SapLogFilePath
        {
            get { return this.ValueString(nameof(SapLogFilePath).ToLower()); }
            set { this.SetData(nameof(SapLogFilePath).ToLower(), value); }
        }
        public string Tm1ConnectorForSap
        {
            get { return this.ValueString(nameof(Tm1ConnectorForSap).ToLower()); }
            set { this.SetData(nameof(Tm1ConnectorForSap).ToLower(), value); }
        }
        /// <summary>
        /// This property name and its stored key differ, so the key is written out in full rather
        /// than taken from nameof. Renaming the property leaves the key unchanged.
        /// </summary>
        public string UseStargateForFules
        {
            get { return this.ValueString("usestargateforrules"); }
            set { this.SetData("usestargateforrules", value); }
        }
        public string AllRuleCalcStargateOptimization
        {
            get { return this.ValueString(nameof(AllRuleCalcStargateOptimization).ToLower()); }
            set { this.SetData(nameof(AllRuleCalcStargateOptimization).ToLower(), value); }
        }
        /// <summary>
        /// Reads "maximumcubeloadthreads". MaximimCubeLoadThreads reads "maximimcubeloadthreads", a
        /// separate key.
        /// </summary>
        public string MaximumCubeLoadThreads
        {
            get { return this.ValueString(nameof(MaximumCubeLoadThreads).ToLower()); }
            set { this.SetData(nameof(MaximumCubeLoadThreads).ToLower(), value); }
        }
        public string JavaJvmPath
        {
            get { return this.ValueString(nameof(JavaJvmPath).ToLower()); }
            set { this.SetData(nameof(JavaJvmPath).ToLower(), value); }
        }
        /// <summary>
        /// The value may hold further "=" characters, because ProcessFile splits only at the first
        /// one. "JavaJvmArgs=-Dx=1" stores "-Dx=1" whole.
        /// </summary>
        public string JavaJvmArgs
        {
            get { return this.ValueString(nameof(JavaJvmArgs).ToLower()); }
            set { this.SetData(nameof(JavaJvmArgs).ToLower(), value); }
        }
        public string JavaClassPath
        {
            get { return this.ValueString(nameof(JavaClassPath).ToLower()); }
            set { this.SetData(nameof(JavaClassPath).ToLower(), value); }
        }
        public string ReadersBypassWriters
        {
            get { return this.ValueString(nameof(ReadersBypassWriters).ToLower()); }
            set { this.SetData(nameof(ReadersBypassWriters).ToLower(), value); }
        }
        public string ReceiveProgressResponseTimeoutSecs
        {
            get { return this.ValueString(nameof(ReceiveProgressResponseTimeoutSecs).ToLower()); }
            set { this.SetData(nameof(ReceiveProgressResponseTimeoutSecs).ToLower(), value); }
        }
        public string AllowDynamicSlice
        {
            get { return this.ValueString(nameof(AllowDynamicSlice).ToLower()); }
            set { this.SetData(nameof(AllowDynamicSlice).ToLower(), value); }
        }
        /// <summary>
        /// Protocol reads "protocol" and Protokoll reads "protokoll". Each is filled only by a file
        /// key that lower-cases to that exact spelling.
        /// </summary>
        public string Protocol
        {
            get { return this.ValueString(nameof(Protocol).ToLower()); }
            set { this.SetData(nameof(Protocol).ToLower(), value); }
        }
        public string NetworkFrame
        {
            get { return this.ValueString(nameof(NetworkFrame).ToLower()); }
            set { this.SetData(nameof(NetworkFrame).ToLower(), value); }
        }
        public string RuleTraceOn
        {
            get { return this.ValueString(nameof(RuleTraceOn).ToLower()); }
            set { this.SetData(nameof(RuleTraceOn).ToLower(), value); }
        }
        public string OdbcCatalogName
        {
            get { return this.ValueString(nameof(OdbcCatalogName).ToLower()); }
            set { this.SetData(nameof(OdbcCatalogName).ToLower(), value); }
        }
        /// <summary>
        /// Reads "odbcdatesource". OdbcDataSource reads "odbcdatasource", so the two properties
        /// never share a value.
        /// </summary>
        public string OdbcDateSource
        {
            get { return this.ValueString(nameof(OdbcDateSource).ToLower()); }
            set { this.SetData(nameof(OdbcDateSource).ToLower(), value); }
        }
        public string OdbcUsername
        {
            get { return this.ValueString(nameof(OdbcUsername).ToLower()); }
            set { this.SetData(nameof(OdbcUsername).ToLower(), value); }
        }
        /// <summary>
        /// Stored and returned as the plain text taken from the file, in the same key store as
        /// every other setting.
        /// </summary>
        public string OdbcPassword
        {
            get { return this.ValueString(nameof(OdbcPassword).ToLower()); }
            set { this.SetData(nameof(OdbcPassword).ToLower(), value); }
        }
        public string ReadTm1WriteOdbc
        {
            get { return this.ValueString(nameof(ReadTm1WriteOdbc).ToLower()); }
            set { this.SetData(nameof(ReadTm1WriteOdbc).ToLower(), value); }
        }
        public string AdvancedRulesEditor
        {
            get { return this.ValueString(nameof(AdvancedRulesEditor).ToLower()); }
            set { this.SetData(nameof(AdvancedRulesEditor).ToLower(), value); }
        }
        public string SupportPreTlsV12Clients
        {
            get { return this.ValueString(nameof(SupportPreTlsV12Clients).ToLower()); }
            set { this.SetData(nameof(SupportPreTlsV12Clients).ToLower(), value); }
        }
        public string UseNewConnectorForSap
        {
            get { return this.ValueString(nameof(UseNewConnectorForSap).ToLower()); }
            set { this.SetData(nameof(UseNewConnectorForSap).ToLower(), value); }
        }
        public string OdbcDataSource
        {
            get { return this.ValueString(nameof(OdbcDataSource).ToLower()); }
            set { this.SetData(nameof(OdbcDataSource).ToLower(), value); }
        }
        public string ReevaluateConditionalFeeders
        {
            get { return this.ValueString(nameof(ReevaluateConditionalFeeders).ToLower()); }
            set { this.SetData(nameof(ReevaluateConditionalFeeders).ToLower(), value); }
        }
        public string ViewConsolidationOptimization
        {
            get { return this.ValueString(nameof(ViewConsolidationOptimization).ToLower()); }
            set { this.SetData(nameof(ViewConsolidationOptimization).ToLower(), value); }
        }
        public string PasswordMinimumLength
        {
            get { return this.ValueString(nameof(PasswordMinimumLength).ToLower()); }
            set { this.SetData(nameof(PasswordMinimumLength).ToLower(), value); }
        }
        /// <summary>
        /// The key is written out with a leading "#" because a property name cannot contain one.
        /// ProcessFile skips every line whose first character is "#".
        /// </summary>
        public string HashServerCamUri
        {
            // Writing through this setter does not change ServerCamUri, whose key "servercamuri"
            // has no "#". The two properties hold independent values.
            get { return this.ValueString("#servercamuri"); }
            set { this.SetData("#servercamuri", value); }
        }
        public string HashClientPingCampassPort
        {
            get { return this.ValueString("#clientpingcampassport"); }
            set { this.SetData("#clientpingcampassport", value); }
        }
        public string ClientVersionMaximum
        {
            get { return this.ValueString(nameof(ClientVersionMaximum).ToLower()); }
            set { this.SetData(nameof(ClientVersionMaximum).ToLower(), value); }
        }
        public string LdapPort
        {
            get { return this.ValueString(nameof(LdapPort).ToLower()); }
            set { this.SetData(nameof(LdapPort).ToLower(), value); }
        }
        public string LdapSearchField
        {
            get { return this.ValueString(nameof(LdapSearchField).ToLower()); }
            set { this.SetData(nameof(LdapSearchField).ToLower(), value); }
        }
        public string MessageCompression
        {
            get { return this.ValueString(nameof(MessageCompression).ToLower()); }
            set { this.SetData(nameof(MessageCompression).ToLower(), value); }
        }
        public string LdapUseServerAccount
        {
            get { return this.ValueString(nameof(LdapUseServerAccount).ToLower()); }
            set { this.SetData(nameof(LdapUseServerAccount).ToLower(), value); }
        }
        /// <summary>
        /// Like the other Hash properties, this key can only be filled through the setter or by
        /// code outside ProcessFile.
        /// </summary>
        public string HashClientCamUri
        {
            get { return this.ValueString("#clientcamuri"); }
            set { this.SetData("#clientcamuri", value); }
        }
        public string HashCamPortalVariableFile
        {
            get { return this.ValueString("#camportalvariablefile"); }
            set { this.SetData("#camportalvariablefile", value); }
        }
        public string IpAddressv4
        {
            get { return this.ValueString(nameof(IpAddressv4).ToLower()); }
            set { this.SetData(nameof(IpAddressv4).ToLower(), value); }
        }
        public string ParallelInteracction
        {
            get { return this.ValueString(nameof(ParallelInteracction).ToLower()); }
            set { this.SetData(nameof(ParallelInteracction).ToLower(), value); }
        }
        /// <summary>
        /// Reads "protokoll", which is separate from Protocol's "protocol" key.
        /// </summary>
        public string Protokoll
        {
            get { return this.ValueString(nameof(Protokoll).ToLower()); }
            set { this.SetData(nameof(Protokoll).ToLower(), value); }
        }
        public string EnableTiDebugging
        {
            get { return this.ValueString(nameof(EnableTiDebugging).ToLower()); }
            set { this.SetData(nameof(EnableTiDebugging).ToLower(), value); }
        }
        /// <summary>
        /// Reads "ipadressv4", spelled as the property name lower-cased, and separate from
        /// IpAddressv4.
        /// </summary>
        public string IpAdressv4
        {
            get { return this.ValueString(nameof(IpAdressv4).ToLower()); }
            set { this.SetData(nameof(IpAdressv4).ToLower(), value); }
        }
        public string EnableNewHierarchyCreation
        {
            get { return this.ValueString(nameof(EnableNewHierarchyCreation).ToLower()); }
            set { this.SetData(nameof(EnableNewHierarchyCreation).ToLower(), value); }
        }
        public string InTiToDirectory
        {
            get { return this.ValueString(nameof(InTiToDirectory).ToLower()); }
            set { this.SetData(nameof(InTiToDirectory).ToLower(), value); }
        }
        /// <summary>
        /// Reads "maximimcubeloadthreads". A file line "MaximumCubeLoadThreads=4" fills
        /// MaximumCubeLoadThreads instead.
        /// </summary>
        public string MaximimCubeLoadThreads
        {
            get { return this.ValueString(nameof(MaximimCubeLoadThreads).ToLower()); }
            set { this.SetData(nameof(MaximimCubeLoadThreads).ToLower(), value); }
        }
        public string CamSslCertificate
        {
            get { return this.ValueString(nameof(CamSslCertificate).ToLower()); }
            set { this.SetData(nameof(CamSslCertificate).ToLower(), value); }
        }
        public string CamSslCertRevList
        {
            get { return this.ValueString(nameof(CamSslCertRevList).ToLower()); }
            set { this.SetData(nameof(CamSslCertRevList).ToLower(), value); }
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }

        /// <summary>
        /// Unlike the setting properties, the file metadata keys keep their original case, such as
        /// "SourceFile". They cannot share a key with a lower-cased setting name unless the two
        /// match exactly.
        /// </summary>
        [NonSearchable("")]
        [CoreDefault(IsComparable=false)]
        public string SourceFile 
        {
            // nameof(this.SourceFile) gives "SourceFile", because the this. qualifier does not
            // change the nameof result. ProcessFile does not write this property, since its
            // parameter of the same name hides it there.
            get { return this.ValueString(nameof(this.SourceFile)); }
            set { this.SetData(nameof(this.SourceFile), value); }
        }

        /// <summary>
        /// Excluded from comparison, so two configurations that differ only in file size or
        /// timestamp still compare as equal.
        /// </summary>
        [NonSearchable("")]
        [CoreDefault(Order=30, IsComparable = false, IsSearchable=false)]
        public string FileSize 
        {
            // The size is kept as a string, so any arithmetic on it needs a conversion by the
            // caller.
            get { return this.ValueString(nameof(this.FileSize)); }
            set { this.SetData(nameof(this.FileSize), value);} 
        }

        [CoreDefault(IsComparable = false)]
        public Nullable<DateTime> LastUpdateFile 
        {
            // The getter returns Nullable<DateTime>, so callers must handle a null result as well
            // as a date.
            get { return this.ValueDate(nameof(this.LastUpdateFile)); }
            set { this.SetData(nameof(this.LastUpdateFile), value);} 
        }

        /// <summary>
        /// Parses only a file named TM1S.CFG, matched without regard to case. Any other file leaves
        /// this object unchanged, including Context.Name.
        /// </summary>
        void IFileParsing.ProcessFile(IFileDetails SourceFile)
        {
            // Inside this method, SourceFile is the IFileDetails parameter, not the SourceFile
            // property. The test compares only its Name after upper-casing, so "tm1s.cfg" and
            // "Tm1s.Cfg" match while "TM1S.CFG.bak" does not.
            if (SourceFile.Name.ToUpper() == "TM1S.CFG")
            {
                // Reads every line in order. Lines without "=" are ignored, such as blank lines
                // and section headers.
                foreach (IFileLine FileLine in SourceFile.Lines)
                {
                    // A line counts as a comment only when "#" is its very first character. A line
                    // such as " #x=1", with leading whitespace, is parsed as a setting.
                    if(FileLine.Data.Contains("=")
                        && !FileLine.Data.StartsWith("#"))
                    {
                        // The limit of 2 splits at the first "=" only, so Lines always has two
                        // entries once Contains("=") has passed. "a=b=c" gives key "a" and value
                        // "b=c". "Key=" gives an empty value, and "=5" gives an empty key.
                        string[] Lines = FileLine.Data.Split(new char[] { '=' }, 2);
                        // The key is lower-cased and trimmed so it matches the property keys
                        // regardless of case or spacing. The value is trimmed but keeps its case
                        // and any quotes.
                        base.SetData(Lines[0].ToLower().Trim(), Lines[1].Trim());
                    }
                }
                // Names the context after the ServerName setting with every double quote removed.
                // For example, ServerName="Planning" becomes Planning. This runs after the whole
                // file has been read, so the ServerName line may appear anywhere in the file.
                this.Context.Name = this.ServerName.Replace("\"", string.Empty);
            }
		}
    }
}
