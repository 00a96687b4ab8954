/*
 * Pulls audit entries from the audit log API and posts them to Logstash as one tenant-tagged
 * batch. SendToLogstash builds credentials from the connection, reads a tail token for the next
 * run, then queries either the last 365 days or from the stored delta token. Each entry's nested
 * details are flattened into extra entries, and when a context was supplied a sync entry is added
 * for each matching model object. The new token is set on the connection at once, but it is passed
 * to the repository only when there were no messages or the post succeeded.
 */
using Integration.Services.Api.Messages;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Integration.Services.Clients;
using Integration.Services.Api;
using LogFileSearchAnalysisLib.Logstash.Clients;
using Newtonsoft.Json;
using NorraNix.Helpers.DataAccess;
using RalroRex.Data_Model.Repository.Connections;
using RalroRex.Cache;
using RalroRex.Common;
using RalroRex;

namespace LogFileSearchAnalysisLib.Logstash
{
    /// <summary>
    /// Request body sent to Logstash, serialized with the JSON names tenant_id and value.
    /// </summary>
    public class AuditLog
    {
        [JsonProperty(PropertyName = "tenant_id")]
        public string TenantId { get; set; }
        [JsonProperty(PropertyName = "value")]
        public IEnumerable<AuditLogEntries> Value { get; set; }
    }

    public class AuditLogInterpreter : ILogInterpreter
    {
        private readonly Fenletia.Connections.Connection _connection;
        /// <summary>
        /// Optional: it is null when the two-argument constructor is used, and then no model-sync
        /// entries are added.
        /// </summary>
        private readonly xContext _context;
        private readonly IQDLogger _logger;

        public AuditLogInterpreter(Fenletia.Connections.Connection c, IQDLogger logger)
        {
            _connection = c;
            _logger = logger;
            _context = null;
        }

        public AuditLogInterpreter(Fenletia.Connections.Connection c, xContext context, IQDLogger logger)
        {
            _connection = c;
            _logger = logger;
            _context = context;
        }

        public async Task SendToLogstash()
        {
            try
            {
                // Credentials come straight from the stored connection, with DataBaseDirectory
                // used as the service URL.
                Integration.Services.Api.AuthenticationDetails auth = new AuthenticationDetails
                {
                    Type = (AuthenticationType)_connection.AuthenticationType,
                    CamNamespace = _connection.CamNamespace,
                    Password = _connection.Password,
                    Url = _connection.DataBaseDirectory,
                    Username = _connection.Username,
                    IgnoreSslErrors = _connection.IgnoreSSLErrors
                };

                Integration.Services.Clients.v1.Logs.AuditLogClient client = new Integration.Services.Clients.v1.Logs.AuditLogClient(auth);
                // With no stored token, filters on entries newer than 365 days before local now,
                // formatted with "u" and the space turned into 'T' (yyyy-MM-dd HH:mm:ssZ becomes
                // yyyy-MM-ddTHH:mm:ssZ). Otherwise the stored token is quoted and passed to Delta.
                var query = new Integration.Services.Clients.v1.Logs.AuditLogQuery().ExpandAuditDetails(x => x)
                .If(_connection.AuditLogDeltaUrl == null || _connection.AuditLogDeltaUrl == "", x => x.AddParameter(ODataParameter.Filter, string.Format("TimeStamp gt {0}", (DateTime.Now.AddDays(-365.00)).ToString("u").Replace(' ', 'T'))), x => x.Delta("'" + _connection.AuditLogDeltaUrl + "'"));


                // The tail query is run before the main query so the new token never lies past
                // entries written in between; such entries may be read again on the next run.
                Integration.Services.Clients.v1.Logs.TailAuditLogClient tailClient = new Integration.Services.Clients.v1.Logs.TailAuditLogClient(auth);

                Integration.Services.Clients.v1.Logs.TailAuditLogQuery tailQuery = new Integration.Services.Clients.v1.Logs.TailAuditLogQuery();

                Integration.Services.Api.Messages.TailMessageLog tailMessageLog = tailQuery.Execute(tailClient);

                var messages = query.Execute(client);
                // Takes the text between the first '(' and the next ')' and strips single quotes,
                // so "x('abc')" yields abc. A value with no '(' throws, which the catch logs and
                // rethrows.
                _connection.AuditLogDeltaUrl = tailMessageLog.Value.Split('(', ')')[1].Replace("'", "");
                if (messages != null)
                {
                    List<AuditLogEntries> details = new List<AuditLogEntries>();

                    foreach(AuditLogEntries entry in messages)
                    {
                        // Each parent's AuditDetailID is set to its own ID, so a parent and its
                        // flattened details share the same grouping key.
                        entry.AuditDetailID = entry.ID;
                        if (entry.AuditDetails != null)
                        {
                            foreach (AuditDetails detail in entry.AuditDetails)
                            {
                                // Each nested detail becomes a flat entry keeping the detail's own
                                // ID and pointing back to the parent through AuditDetailID.
                                details.Add(new AuditLogEntries { ID = detail.DetailsID, Description = detail.Description, ObjectName = detail.ObjectName, ObjectType = detail.ObjectType, TimeStamp = detail.TimeStamp, UserName = detail.UserName, AuditDetailID = entry.ID });
                            }
                        }
                    }
                    // Parents are added after all the flattened details, so the batch lists
                    // details first.
                    details.AddRange(messages);

                    if (_context != null)
                    {
                        // Adds one entry with ID 0 for each context object of the listed kinds.
                        // MapLogicalName renames three kinds, and Remove(0, 4) drops the
                        // four-character prefix, so a native view gets type View and a cube gets
                        // type Cube. The timestamp is UTC in round-trip "o" form, and UserName is
                        // the object name only for security users.
                        _context.Objects.Where(x => new[] { "TM1.Cube", "TM1.NativeView", "TM1.Dimension", "TM1.Process", "TM1.Chore", "TM1.SecurityUser", "TM1.SecurityGroup" }.Contains(x.LogicalName)).ForEach(x => details.Add(new AuditLogEntries { ID = 0, AuditDetailID = 0, ObjectName = x.Name, ObjectType = MapLogicalName(x.LogicalName).Remove(0, 4), Description = "FenleTia-Model-Sync", TimeStamp = DateTime.UtcNow.ToString("o"), UserName = x.LogicalName == "TM1.SecurityUser" ? x.Name : "" }));
                    }

                    AuditLog messageLog = new AuditLog
                    {
                        TenantId = _connection.ElasticIndexPrefix(),
                        Value = details
                    };

                    ConfigRepository repository = new ConfigRepository();
                    // The Logstash URL is read from server config once and then served from the
                    // cache under the same key.
                    string auditLogUrl = CacheExtensions.GetFromCache("LogstashAuditLogUrl", () => repository.GetServerConfigValue<string>("LogstashAuditLogUrl"));

                    LogstashClient logstashClient = new LogstashClient(auditLogUrl, _logger);
                    // A false result returns before the repository update, so the stored token is
                    // not passed on and the next run queries from the earlier one.
                    if (!await logstashClient.Post(messageLog))
                    {
                        return;
                    }
                }

                // Reached when there were no messages or the post succeeded; the connection
                // carrying the new token goes to UpdateAuditDeltaUrl.
                ConnectionsRepository connectionRepository = new ConnectionsRepository();
                connectionRepository.UpdateAuditDeltaUrl(_connection);

            }
            catch (Exception e)
            {
                // Every failure, including one that Post rethrows, is logged as fatal and rethrown
                // to the caller.
                _logger.Fatal(e, "Failed to grab from Planning Analytics");
                throw;
            }
        }

        /// <summary>
        /// Renames three logical names and returns any other unchanged. The caller then cuts the
        /// first four characters, so every input needs at least four.
        /// </summary>
        public string MapLogicalName(string s)
        {
            switch(s)
            {
                case "TM1.NativeView":
                    return "TM1.View";
                case "TM1.SecurityUser":
                    return "TM1.User";
                case "TM1.SecurityGroup":
                    return "TM1.Group";
                default:
                    return s;
            }
        }
    }
}
