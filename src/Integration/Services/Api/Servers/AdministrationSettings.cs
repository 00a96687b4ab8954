/*
 * Plain settings holder for the administration part of ServerSettings: server host, directory and
 * language, a few switches, start-up chores as a list of strings, and nested client and log
 * settings.
 */
using System.Collections.Generic;

namespace Integration.Services.Api.Servers
{
    /// <summary>
    /// Directories, logging and client settings of the server.
    /// </summary>
    public class AdministrationSettings
    {
        public string AdminHost { get; set; }

        public string DataBaseDirectory { get; set; }

        public string Language { get; set; }

        public bool PerformanceMonitorOn { get; set; }

        public bool DisableSandboxing { get; set; }

        public List<string> StartupChores { get; set; }

        public ClientSettings Clients { get; set; }

        public DebugLogSettings DebugLog { get; set; }

        public ServerLogSettings ServerLog { get; set; }

        public AuditLogSettings AuditLog { get; set; }
    }
}
