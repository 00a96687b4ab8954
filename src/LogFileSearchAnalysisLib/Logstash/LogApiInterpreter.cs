/*
 * Reads message log entries from the log API and posts them to the server-log Logstash endpoint.
 * SendToLogstash first takes a fresh tail token through CreateNewDeltaUrl, then reads entries
 * through GetLogfiles, using the stored token or a seven-day window. Only then does it set the new
 * token on the connection. That connection goes to the repository only when there were no messages
 * or the post succeeded, so a failed post leaves the earlier token in the repository for the next
 * run.
 */
using Integration.Services.Api.Messages;
using Integration.Services.Clients.v1.Logs;
using LogFileSearchAnalysisLib.Logstash.Clients;
using NorraNix.Helpers.DataAccess;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using RalroRex.Cache;
using RalroRex.Common;
using RalroRex.Data_Model.Repository.Connections;
using Integration.Services.Api;

namespace LogFileSearchAnalysisLib.Logstash
{
    public class LogApiInterpreter : ILogInterpreter
    {
        private readonly Fenletia.Connections.Connection _connection;
        private readonly IQDLogger _logger;
        public LogApiInterpreter(Fenletia.Connections.Connection c, IQDLogger logger)
        {
            _connection = c; 
            _logger = logger;
        }


        public async Task SendToLogstash()
        {
            try
            {
                // Credentials are mapped from the stored connection, with DataBaseDirectory used
                // as the service URL.
                Integration.Services.Api.AuthenticationDetails auth = new Integration.Services.Api.AuthenticationDetails
                {
                    Type = (AuthenticationType)_connection.AuthenticationType,
                    CamNamespace = _connection.CamNamespace,
                    Password = _connection.Password,
                    Url = _connection.DataBaseDirectory,
                    Username = _connection.Username,
                    IgnoreSslErrors = _connection.IgnoreSSLErrors
                };
                // The new token is taken before the read, so the next run resumes no later than
                // the end of these messages.
                string newDeltaUrl = CreateNewDeltaUrl(auth);
                var messages = GetLogfiles(auth);
                // Must follow GetLogfiles, which still reads the old token from the connection;
                // setting it earlier would skip the unread entries.
                _connection.MessageLogDeltaUrl = newDeltaUrl;
                
                if(messages != null)
                {
                    MessageLog messageLog = new MessageLog
                    {
                        TenantId = _connection.ElasticIndexPrefix(),
                        Value = messages
                    };

                    ConfigRepository repository = new ConfigRepository();
                    // This config key is the same one LogFileInterpreter uses, so both post to one
                    // cached URL.
                    string serverLogUrl = CacheExtensions.GetFromCache("LogstashSeverLogUrl", () => repository.GetServerConfigValue<string>("LogstashSeverLogUrl"));

                    LogstashClient logstashClient = new LogstashClient(serverLogUrl, _logger);
                    // On a false result the method returns before UpdateDeltaUrl, so the new token
                    // is not passed to the repository.
                    if (!await logstashClient.Post(messageLog))
                    {
                        return;
                    }
                }

                ConnectionsRepository connectionRepository = new ConnectionsRepository();
                // Also runs when messages is null, which moves the token forward even though
                // nothing was posted.
                connectionRepository.UpdateDeltaUrl(_connection);
                
            }
            catch(Exception e)
            {
                // Every failure is logged as fatal and rethrown to the caller.
                _logger.Fatal(e, "Failed to grab from Planning Analytics");
                throw;
            }
            
        }

        /// <summary>
        /// The two If conditions are complements, so only one applies. With no token, the filter
        /// asks for timestamps after local now minus 7 days, formatted with "u" and with the space
        /// turned into 'T'. With a token, it asks for a delta from the quoted token.
        /// </summary>
        public IEnumerable<MessageLogEntry> GetLogfiles(Integration.Services.Api.AuthenticationDetails auth)
        {
            MessageLogClient client = new MessageLogClient(auth);
            MessageLogEntryQuery query = new MessageLogEntryQuery()
                .If(_connection.MessageLogDeltaUrl == null || _connection.MessageLogDeltaUrl == "", x => x.AddParameter(ODataParameter.Filter, string.Format("TimeStamp gt {0}", (DateTime.Now.AddDays(-7.00)).ToString("u").Replace(' ', 'T'))))
                .If(!(_connection.MessageLogDeltaUrl == null || _connection.MessageLogDeltaUrl == ""), x => x.Delta("'" + _connection.MessageLogDeltaUrl + "'"));

            return query.Execute(client);
        }

        /// <summary>
        /// Returns the text between the first '(' and the next ')' with single quotes removed, so
        /// "x('abc')" gives abc. A value with no '(' throws IndexOutOfRangeException.
        /// </summary>
        public string CreateNewDeltaUrl(Integration.Services.Api.AuthenticationDetails auth)
        {
            TailMessageLogClient tailClient = new TailMessageLogClient(auth);

            TailMessageLogQuery tailQuery = new TailMessageLogQuery();

            Integration.Services.Api.Messages.TailMessageLog tailMessageLog = tailQuery.Execute(tailClient);
            return tailMessageLog.Value.Split('(', ')')[1].Replace("'", "");
        }
    }
}
