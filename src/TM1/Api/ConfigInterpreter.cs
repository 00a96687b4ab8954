/*
 * Reads the server's active configuration through a client query and copies chosen values into one
 * Configuration object under lowercase string keys, which is then added to the model. Nothing runs
 * unless the settings array holds the exact element "CFG". The Access, Administration, Modelling
 * and Performance groups are each copied only when the response holds them, but their nested
 * sub-objects are read without null checks. Any exception during the query or the copying is
 * logged and recorded on the model as a failure reason instead of reaching the caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Integration.Services.Api;
using Integration.Services.Api.FailureReasons;
using Integration.Services.Clients;
using Integration.Services.Clients.v1.Configuration;
using Fenletia.Connections;
using DordaTix.Interpreters.Api;
using RalroRex;
using RalroRex.Common;

namespace TM1.Api
{
    public class ConfigInterpreter : BaseInterpreter
    {
        private readonly Model _model;
        private readonly IQDLogger _logger;
        /// <summary>
        /// Feature flags for this run; Load tests it with an exact, case-sensitive element match
        /// for "CFG".
        /// </summary>
        private readonly string[] _settings;
        private readonly Connection _connection;

        /// <summary>
        /// The logger goes both to the base interpreter, together with the agent flag, and to this
        /// class's own field, so Load can log directly and also use the base failure-reporting
        /// helper.
        /// </summary>
        public ConfigInterpreter(Connection connection, Model model, IQDLogger logger, string[] settings, bool agent) : base(logger, agent)
        {
            _connection = connection;
            _model = model;
            _logger = logger;
            _settings = settings;
        }

        /// <summary>
        /// Builds a new client from the given credentials on each call and produces no return
        /// value; the only result is a Configuration added to the model, or a failure reason if
        /// anything throws.
        /// </summary>
        public void Load(AuthenticationDetails details)
        {
            try
            {
                // A settings array without "CFG" returns at once, with no query, no logging and no
                // model change; a null array would throw inside the try and be reported as a load
                // failure.
                if (!_settings.Contains("CFG"))
                    return;

                var client = new ServerClient(details);

                // A single query supplies every value below, so a connection or response error
                // here goes straight to the catch and leaves the model untouched.
                var responseSettings = new ActiveConfigurationQuery().Execute(client);

                // All keys are collected on this local object, and it reaches the model only after
                // every group is copied, so a throw partway through leaves no partial
                // configuration in the model.
                var config = new Configuration();
                
                _logger.Info("Loading Server Config");

                #region Server Settings
                
                config.SetData("servername", responseSettings.ServerName);
                
                if (responseSettings.Access != null)
                {
                    config.SetData("camportalvariablefile", responseSettings.Access.CAM.PortalVariableFile);
                    // URIs are flattened into one comma-separated string; for example, two URIs
                    // "a" and "b" are stored as "a, b".
                    config.SetData("servercamuri", string.Join(", ", responseSettings.Access.CAM.ServerURIs));
                    config.SetData("integratedsecuritymode", responseSettings.Access.Authentication.IntegratedSecurityMode.ToString());
                    config.SetData("clientmessageportnumber", responseSettings.Access.CAPI.ClientMessagePort);
                    config.SetData("usessl", responseSettings.Access.SSL.Enable);
                    config.SetData("clientcamuri", responseSettings.Access.CAM.ClientURI);
                    config.SetData("portnumber", responseSettings.Access.HTTP.Port);
                    config.SetData("clientpingcampassport", responseSettings.Access.CAM.ClientPingCAMPassport);
                    config.SetData("progressmessage", responseSettings.Access.CAPI.ProgressMessage);
                    config.SetData("idleconnectiontimeoutseconds", responseSettings.Access.Network.IdleConnectionTimeOut);
                    config.SetData("maximumloginattempts", responseSettings.Access.Authentication.MaximumLoginAttempts);
                    config.SetData("clientversionminimum", responseSettings.Access.CAPI.ClientVersionMinimum);
                    config.SetData("clientversionmaximum", responseSettings.Access.CAPI.ClientVersionMaximum);
                    config.SetData("receiveprogressresponsetimeoutsecs", responseSettings.Access.Network.ReceiveProgressResponseTimeout);
                    config.SetData("ldapport", responseSettings.Access.LDAP.Port);
                    config.SetData("ldaphost", responseSettings.Access.LDAP.Host);
                    config.SetData("ldapsearchbase", responseSettings.Access.LDAP.SearchBase);
                    config.SetData("ldapwellknownusername", responseSettings.Access.LDAP.WellKnownUserName);
                    config.SetData("ldapsearchfield", responseSettings.Access.LDAP.SearchField);
                    // Only a few string values, such as this one, replace null with an empty
                    // string; the rest are passed to SetData unchanged and may be null.
                    config.SetData("passwordsource", responseSettings.Access.LDAP.PasswordFile ?? "");
                    config.SetData("securitypackagename", responseSettings.Access.Authentication.SecurityPackageName);
                    
                    // These '#'-prefixed keys repeat the values of the matching unprefixed CAM
                    // keys above, so both forms hold the same data once loading ends.
                    config.SetData("#servercamuri", string.Join(", ", responseSettings.Access.CAM.ServerURIs));
                    config.SetData("#clientcamuri", responseSettings.Access.CAM.ClientURI);
                    config.SetData("#clientpingcampassport", responseSettings.Access.CAM.ClientPingCAMPassport);
                    config.SetData("#camportalvariablefile", responseSettings.Access.CAM.PortalVariableFile);
                    
                    config.SetData("ipaddress", responseSettings.Access.Network.IPAddress ?? "");
                    config.SetData("camsslcertificate", responseSettings.Access.CAM.SSLCertificate);
                    config.SetData("ipversion", responseSettings.Access.Network.IPVersion);
                    config.SetData("ldapuseserveraccount", responseSettings.Access.LDAP.UseServerAccount);
                    // Holds the same HTTP port value that "portnumber" already received.
                    config.SetData("httpportnumber", responseSettings.Access.HTTP.Port);
                    config.SetData("messagecompression", responseSettings.Access.CAPI.MessageCompression);
                    config.SetData("serviceprincipalname", responseSettings.Access.Authentication.ServicePrincipalName);
                    config.SetData("servercamuriretryattempts", responseSettings.Access.CAM.ServerCAMURIRetryAttempts);
                    
                    // The audit log size and interval are written only when both Access and
                    // Administration are present; with Access missing, these two keys are absent
                    // even though the other Administration keys below are still set.
                    if (responseSettings.Administration != null)
                    {
                        config.SetData("auditlogmaxfilesize", responseSettings.Administration.AuditLog.MaxFileSizeKilobytes);
                        config.SetData("auditlogupdateinterval", responseSettings.Administration.AuditLog.UpdateInterval);
                    }
                }
                
                if (responseSettings.Administration != null)
                {
                    config.SetData("language", responseSettings.Administration.Language ?? "");
                    config.SetData("databasedirectory", responseSettings.Administration.DataBaseDirectory);
                    config.SetData("loggingdirectory", responseSettings.Administration.DebugLog.LoggingDirectory);
                    config.SetData("adminhost", responseSettings.Administration.AdminHost);
                    config.SetData("auditlogon", responseSettings.Administration.AuditLog.Enable);
                    config.SetData("performancemonitoron", responseSettings.Administration.PerformanceMonitorOn);
                    config.SetData("passwordminimumlength", responseSettings.Administration.Clients.PasswordMinimumLength);
                    config.SetData("serverlogging", responseSettings.Administration.ServerLog.Enable);
                    config.SetData("clientpropertiessyncinterval", responseSettings.Administration.Clients.ClientPropertiesSyncInterval);
                    config.SetData("disablesandboxing", responseSettings.Administration.DisableSandboxing);
                    // A null chore list becomes an empty string; a list of "A" and "B" becomes "A,
                    // B".
                    config.SetData("startupchores", string.Join(", ", responseSettings.Administration.StartupChores ?? new List<string>()));
                }
                
                // Each remaining group is checked on its own, so a missing Modelling or
                // Performance section skips only its own keys.
                if (responseSettings.Modelling != null)
                {
                    config.SetData("allowseparatenandcrules", responseSettings.Modelling.Rules.AllowSeparateNandCRules);
                    config.SetData("persistentfeeders", responseSettings.Modelling.Startup.PersistentFeeders);
                    config.SetData("forcereevaluationoffeedersforfedcellsondatachange", responseSettings.Modelling.Rules.ForceReevaluationOfFeedersForFedCellsOnDataChange);
                    config.SetData("maximumcubeloadthreads", responseSettings.Modelling.Startup.MaximumCubeLoadThreads);
                }
                
                if (responseSettings.Performance != null)
                {
                    config.SetData("mtquseallthreads", responseSettings.Performance.MTQ.UseAllThreads);
                    config.SetData("mtqnumberofthreadstouse", responseSettings.Performance.MTQ.NumberOfThreadsToUse);
                    config.SetData("mtqsinglecellconsolidation", responseSettings.Performance.MTQ.SingleCellConsolidation);
                    config.SetData("mtqimmediatecheckforsplit", responseSettings.Performance.MTQ.ImmediateCheckForSplit);
                    config.SetData("mtqoperationsprogresscheckskiploopsize", responseSettings.Performance.MTQ.OperationsProgressCheckSkipLoopSize);

                    // The value comes from the MB-named property and is stored without any unit
                    // conversion.
                    config.SetData("maximumviewsize", responseSettings.Performance.Memory.MaximumViewSizeMB);

                    config.SetData("usestargateforrules", responseSettings.Performance.Stargate.UseStargateForRules);

                    config.SetData("viewconsolidationoptimization", responseSettings.Performance.ViewCalculation.ViewConsolidationOptimization);
                    config.SetData("viewconsolidationoptimizationmethod", responseSettings.Performance.ViewCalculation.ViewConsolidationOptimizationMethod);
                    config.SetData("jobqueuethreadpoolsize", responseSettings.Performance.JobQueuing.ThreadPoolSize);
           
                    config.SetData("lockpagesinmemory", responseSettings.Performance.Memory.LockPagesInMemory);
                }
                
                #endregion
                
                // The finished configuration reaches the model only at this point, after every
                // group has been copied.
                _model.AddObject(config, false);
                
                _logger.Info("Populated system configuration");
            }
            catch (Exception e)
            {
                // Logged at Info level with the full exception text; the exception is not
                // rethrown, so callers carry on after a failed load.
                _logger.Info("Failed to load server config " + e);
                
                // Records the failure on the model through the base interpreter's helper, so the
                // missing configuration shows up as a warning rather than an error.
                LogFailureReasonWarning(Failures.CannotLoadServerConfig, _model);
            }
        }
    }
}
