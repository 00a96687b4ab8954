/*
 * Enumerates failure reasons with explicit values from 0 to 64 and no gaps. The first block holds
 * general and server-side reasons, a second block from 34 holds client reasons, and a third block
 * from 39 holds documentation-model reasons. Four of the documentation-model reasons point to a
 * client reason through a Description attribute.
 */
using System.ComponentModel;

namespace Integration.Services.Api.FailureReasons
{
    public enum Failures
    {
        /// <summary>
        /// Unknown is 0, so a Failures field that was never assigned reads as Unknown.
        /// </summary>
        Unknown = 0,
        ExpiredPlan = 1,
        EmptyPackage = 2,
        MissingQDFileList = 3,
        DefinitionsQSONStructuralError = 4,
        DefinitionsQSONParseError = 5,
        IncorrectURLForPA = 6,
        InvalidCertificateForPA = 7,
        PAUnauthorized = 8,
        PACubePropertiesError = 9,
        PACubeSecurityError = 10,
        PADimensionSecurityError = 11,
        PAChoreSecurityError = 12,
        PAProcessSecurityError = 13,
        PAServerConfigError = 14,
        PADefinitionsError = 15,
        PAGlossaryError = 16,
        PAStatisticsError = 17,
        PASecurityError = 18,
        PAApplicationsError = 19,
        PAModelError = 20,
        OtherExceptionCaught = 21,
        ExceededPlanLimit = 22,
        LocalConnectionMissing = 23,
        QDServiceError = 24,
        PAChoreStatisticsError = 25,
        PACubeStatisticsError = 26,
        PADimensionStatisticsError = 27,
        PAProcessStatisticsError = 28,
        PAServerStatisticsError = 29,
        HttpProtocolError = 30,
        ProxyError = 31,
        ExpiredFileAPIToken = 32,
        QDUpdateProcessError = 33,
        /// <summary>
        /// Reasons the clients give for an unsuccessful response; the DordaTix interpreters recognise
        /// them by the descriptions of the members further down.
        /// </summary>
        Other_Failures = 34,
        Credential_Failures = 35,
        Certificate_Failures = 36,
        Network_Failures = 37,
        Connection_Timeout = 38,
        /// <summary>
        /// Reasons of the documentation model; a description names the client reason it stands
        /// for.
        /// </summary>
        [Description("Certificate_Failures")]
        INVALIDCERT = 39,
        [Description("Credential_Failures")]
        UNAUTHORISED_OR_ACCESSDENIED = 40,
        [Description("Network_Failures")]
        PROTCOLVIOLATION = 41,
        /// <summary>
        /// The pairing does not follow similar names: a proxy server error maps to
        /// Connection_Timeout, and a protocol violation maps to Network_Failures.
        /// </summary>
        [Description("Connection_Timeout")]
        PROXYSERVERERROR = 42,
        /// <summary>
        /// From here on no member has a Description, so none of them names a client reason. No
        /// member names Other_Failures either.
        /// </summary>
        UNEXPECTED = 43,
        BADREQUEST = 44,
        DOCUMENTATIONFAILED = 45,
        TM1_PROCESS_REFRESH_FAILED = 46,
        TM1_PROCESS_SECURITY_LOAD_FAILED = 47,
        TM1_USERGROUP_REFRESH_FAILED = 48,
        CannotLoadServerConfig = 49,
        ApplicationsFailure = 50,
        ChoreSecurityFailure = 51,
        CubePropertyError = 52,
        CubeSecurityError = 53,
        FailedToLoadDimensionSecurity = 54,
        FailedToConnectDefinitions = 55,
        FAILED_TO_LOAD_CHORE_STATISTICS = 56,
        FAILED_TO_LOAD_CUBE_STATISTICS = 57,
        FAILED_TO_LOAD_DIMENSION_STATISTICS = 58,
        FAILED_TO_LOAD_PROCESS_STATISTICS = 59,
        FAILED_TO_LOAD_SERVER_STATISTICS = 60,
        FileListNotFound = 61,
        FilteredFileListNoFilesFound = 62,
        JSON_STRUCTURAL_ERRORS = 63,
        JSON_OUT_OF_MEMORY = 64
    }
}
