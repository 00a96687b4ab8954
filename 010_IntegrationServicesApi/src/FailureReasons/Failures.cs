namespace Integration.Services.Api.FailureReasons
{
    /// <summary>
    /// Unknown is 0, so an unset failure reason reads as Unknown rather than a real cause.
    /// </summary>
    public enum Failures
    {
        /// <summary>
        /// Values are explicit and not grouped by kind; a new reason should take 34, not fill a
        /// gap.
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
        /// <summary>
        /// QDServiceError and QDUpdateProcessError at 33 are separate reasons despite the shared
        /// prefix.
        /// </summary>
        QDServiceError = 24,
        PAChoreStatisticsError = 25,
        PACubeStatisticsError = 26,
        PADimensionStatisticsError = 27,
        PAProcessStatisticsError = 28,
        PAServerStatisticsError = 29,
        /// <summary>
        /// HttpProtocolError and ProxyError cover transport failures, separate from the PA-prefixed
        /// reasons.
        /// </summary>
        HttpProtocolError = 30,
        ProxyError = 31,
        ExpiredFileAPIToken = 32,
        QDUpdateProcessError = 33
    }
}
