/*
 * Reads log files from the connection's log directory and posts them to Logstash. Process error
 * files are sent whole, one document per file, to a process-error endpoint. Server log files are
 * read line by line from a stored byte offset and posted in batches of up to 3000 lines through
 * the client made in the constructor. A line with six fields split on triple spaces starts an
 * entry, and a line with fewer fields is continuation text for the entry before it. Batching keeps
 * each entry and its continuation lines in the same post.
 */
using Integration.Services.Api;
using Integration.Services.Api.Loggers;
using Integration.Services.Api.Messages;
using Integration.Services.Api.Transactions;
using LogFileSearchAnalysisLib.Logstash.Clients;
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using NorraNix.Helpers.DataAccess;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using RalroRex.Cache;
using RalroRex.Common;
using IQDLogger = RalroRex.Common.IQDLogger;


namespace LogFileSearchAnalysisLib.Logstash
{
    public class MessageLog
    {
        [JsonProperty(PropertyName = "tenant_id")]
        public string TenantId { get; set; }
        [JsonProperty(PropertyName = "value")]
        public IEnumerable<MessageLogEntry> Value { get; set; }
    }

    public class TransactionLog
    {
        [JsonProperty(PropertyName = "tenant_id")]
        public string TenantId { get; set; }
        [JsonProperty(PropertyName = "value")]
        public IEnumerable<TransactionLogEntry> Value { get; set; }
    }

    /// <summary>
    /// One whole process error file: its name, the process name and timestamp parsed from that
    /// name, and the full file text.
    /// </summary>
    public class ProcessLog
    {
        [JsonProperty(PropertyName = "tenant_id")]
        public string TenantId { get; set; }
        [JsonProperty(PropertyName = "log_name")]
        public string LogName { get; set; }
        [JsonProperty(PropertyName = "process_name")]
        public string ProcessName { get; set; }
        [JsonProperty(PropertyName = "timestamp")]
        public string Timestamp { get; set; }
        [JsonProperty(PropertyName = "value")]
        public string Value { get; set; }
    }

    public class TailLogFile
    {
        public TailLogFile()
        {

        }
    }

    /// <summary>
    /// Owns the shared server-log client, which Dispose releases; callers should dispose this
    /// instance after SendToLogstash.
    /// </summary>
    public class LogFileInterpreter : ILogInterpreter, IDisposable
    {
        private readonly Fenletia.Connections.Connection _connection;
        private readonly LogstashClient _client;
        private readonly IQDLogger _logger;

        public LogFileInterpreter(Fenletia.Connections.Connection c, IQDLogger logger)
        {
            _connection = c;
            _logger = logger;

            ConfigRepository repository = new ConfigRepository();
            // The URL is read from server config once and cached under a key shared with
            // LogApiInterpreter.
            string serverLogUrl = CacheExtensions.GetFromCache("LogstashSeverLogUrl", () => repository.GetServerConfigValue<string>("LogstashSeverLogUrl"));

            // One client is made here and reused for every server-log batch of every file.
            _client = new LogstashClient(serverLogUrl, _logger);
        }

        public async Task SendToLogstash()
        {
            // MessageLogLastPosition is the starting byte offset, and it is applied to every
            // server log file in the directory.
            await ProcessDirectory(_connection.LogPath, _connection.MessageLogLastPosition);
        }

        public async Task ProcessDirectory(string pathToProcess, long lastPositionOnMessageLog = 0)
        {
            // Only the top-level directory is listed. Files are handled one after another, and
            // files matching neither prefix, compared case-insensitively, are ignored.
            string[] filesToProcess = Directory.GetFiles(pathToProcess);
            foreach (string file in filesToProcess)
            {
                string fileName = Path.GetFileName(file);
                if (fileName.StartsWith("tm1processerror", StringComparison.InvariantCultureIgnoreCase))
                {
                    await ProcessErrorLog(file, fileName, _connection.ElasticIndexPrefix());
                }

                if (fileName.StartsWith("tm1server", StringComparison.InvariantCultureIgnoreCase))
                {
                    await ProcessServerLog(file, 3000, _connection.ElasticIndexPrefix(), lastPositionOnMessageLog);
                }
            }
        }
        public async Task ProcessErrorLog(string file, string fileName, string prefix)
        {
            // For a name of the form TM1ProcessError_<14 digits>_<8 digits>_<name>.log,
            // processName captures <name> and timestamp captures the 14 digits. The prefix match
            // is case-sensitive, so a name that fails to match gives empty values and the file is
            // still sent.
            Match processName = Regex.Match(fileName, "(?<=TM1ProcessError_[0-9]{14}_[0-9]{8}_)([a-zA-Z0-9\\._ ]+)(?=\\.LOG|\\.Log|\\.log)");
            Match timestamp = Regex.Match(fileName, "(?<=TM1ProcessError_)[0-9]{14}(?=_[0-9]{8}_[a-zA-Z0-9\\._ ]+(\\.LOG|\\.Log|\\.log))");

            // The whole file is read into memory and sent as a single document.
            string content = File.ReadAllText(file);

            ProcessLog processError = new ProcessLog
            {
                LogName = fileName,
                ProcessName = processName.Value,
                TenantId = prefix,
                Timestamp = timestamp.Value,
                Value = content
            };

            ConfigRepository repository = new ConfigRepository();
            string processErrorLogUrl = CacheExtensions.GetFromCache("LogstashProcessErrorLogUrl", () => repository.GetServerConfigValue<string>("LogstashProcessErrorLogUrl"));

            // Each error file gets its own client, which is disposed as soon as its post
            // completes.
            using (ProcessErrorLogClient processLogClient = new ProcessErrorLogClient(processErrorLogUrl, _logger))
            {
                await processLogClient.Post(processError);
            }
        }

        public async Task ProcessServerLog(string file, int batch, string prefix, long lastIndex = 0)
        {
            // FileShare.ReadWrite lets the file be read while another process still holds it open
            // for writing.
            using (FileStream fs = File.Open(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (BufferedStream bs = new BufferedStream(fs))
            using (StreamReader sr = new StreamReader(bs))
            {
                // The seek is on the underlying stream before the reader buffers anything, so
                // reading starts at byte lastIndex; an offset inside a line makes the first line
                // partial.
                fs.Seek(lastIndex, SeekOrigin.Begin);
                int count = 0;
                // count is the number of filled slots; a full buffer is flushed only when one more
                // line arrives.
                string[] batchLines = new string[batch];

                for (string line; (line = sr.ReadLine()) != null;)
                {
                    if (count < batch)
                    {
                        batchLines[count++] = line;
                    }
                    else
                    {
                        //parse oversize array, and remove parsed items
                        int rewind = count - 1;
                        // When the last buffered line is a continuation, its entry may go on into
                        // the next line. The trailing entry, from its six-field head through its
                        // continuations, is therefore held back for the next batch.
                        if (batchLines[rewind] != null && batchLines[rewind].Split(new string[] { "   " }, StringSplitOptions.None).Length < 6)
                        {
                            bool foundLastValidLine = false;
                            List<string> elementsToAddToNextBatch = new List<string>();
                            if (line != null && line.Split(new string[] { "   " }, StringSplitOptions.None).Length < 6)
                            { 
                                // Moves the trailing continuation lines into the carry list,
                                // walking back until a line with exactly six fields or index 0 is
                                // reached.
                                do
                                {
                                    elementsToAddToNextBatch.Add(batchLines[rewind]);
                                    batchLines[rewind] = null;
                                    --rewind;
                                } while (rewind > 0 && batchLines[rewind].Split(new string[] { "   " }, StringSplitOptions.None).Length != 6);
                            }
                            // Carries lines back up to and including the first line with exactly
                            // six fields, which is the entry head. Index 0 is never carried.
                            while (rewind > 0 && !foundLastValidLine)
                            {
                                if (batchLines[rewind].Split(new string[] { "   " }, StringSplitOptions.None).Length == 6)
                                {
                                    foundLastValidLine = true;
                                }
                                elementsToAddToNextBatch.Add(batchLines[rewind]);
                                batchLines[rewind] = null; //stops from logging the same events twice
                                --rewind;
                            }

                            await _client.Post(GetBatch(batchLines, prefix));

                            // The carry list was built backwards, so reversing it restores file
                            // order before it moves to the front of the new buffer.
                            elementsToAddToNextBatch.Reverse();
                            batchLines = new string[batch];
                            for (int i = 0; i < elementsToAddToNextBatch.Count; i++)
                            {
                                batchLines[i] = elementsToAddToNextBatch[i];
                            }
                            // Equals the number of carried lines. For example, with batch 3000 and
                            // a head at index 2997, rewind ends at 2996, so count is 3000 - 2996 -
                            // 1 = 3.
                            count = (count - rewind - 1);
                        }
                        else
                        {
                            GetBatch(batchLines, prefix);

                            //send logs
                            MessageLog messagesToSend = GetBatch(batchLines, prefix);
                            // The last line is a complete entry, so the whole buffer can be posted
                            // and emptied without splitting an entry.
                            await _client.Post(messagesToSend);

                            //refresh array for new batch
                            batchLines = new string[batch];
                            count = 0;
                        }
                        // The incoming line that triggered the flush is placed after any carried
                        // lines.
                        batchLines[count++] = line;
                    }
                }

                //send remainder to logstash
                MessageLog messages = GetBatch(batchLines, prefix);
                // Whatever remains is posted, even when the buffer holds no lines; in that case
                // the value array is empty.
                await _client.Post(messages);
            }
        }

        /// <summary>
        /// Null and empty slots are dropped first. Each kept line is split on exactly three spaces,
        /// and lines with six or more fields become entries from fields 0 to 5; extra fields are
        /// ignored.
        /// </summary>
        public MessageLog GetBatch(string[] entries, string prefix)
        {
            string[] cleanBatch = entries.Where(x => x != null && x != "").ToArray();
            MessageLogEntry[] messageLogEntries = new MessageLogEntry[cleanBatch.Length];
            int increment = 1;
            for (int i = 0; i < cleanBatch.Length; i++)
            {
                string[] elements = cleanBatch[i].Split(new string[] { "   " }, StringSplitOptions.None);
                if (elements.Length < 6) //there is additional information in the previous parsed line, that needs to be attached to this field (multiline error)
                {
                    // increment counts consecutive continuation lines, so each one points back to
                    // the same head. With a head at 4 and continuations at 5 and 6, these give 5 -
                    // 1 = 4 and 6 - 2 = 4. Text is appended with no separator, the continuation
                    // slots stay null in the array, and a continuation as the first cleaned line
                    // would index -1 and throw.
                    messageLogEntries[i - increment].Message += elements[0];
                    increment++;
                }
                else
                {
                    increment = 1;
                    long threadId = 0;
                    long sessionId = 0;

                    LogLevel level = MapEnum(elements[2]);
                    // A thread id that fails to parse is left as 0.
                    Int64.TryParse(elements[0], out threadId);
                    // The session field has its first and last characters removed before parsing.
                    // An empty field parses to nothing and leaves 0.
                    Int64.TryParse(elements[1] == "" ? string.Empty : elements[1].Substring(1, elements[1].Length - 2), out sessionId);

                    messageLogEntries[i] = new MessageLogEntry
                    {
                        ThreadID = threadId,
                        SessionID = sessionId,
                        Level = level,
                        TimeStamp = elements[3],
                        Logger = elements[4],
                        Message = elements[5],
                    };
                }
            }

            MessageLog batch = new MessageLog
            {
                TenantId = prefix,
                Value = messageLogEntries
            };

            return batch;
        }

        /// <summary>
        /// The match ignores case through ToUpper, and any unlisted text maps to LogLevel.All.
        /// </summary>
        public LogLevel MapEnum(string value)
        {
            value = value.ToUpper();
            switch (value)
            {
                case "DEBUG":
                    return LogLevel.Debug;
                case "FATAL":
                    return LogLevel.Fatal;
                case "ERROR":
                    return LogLevel.Error;
                case "INFO":
                    return LogLevel.Info;
                case "WARN":
                    return LogLevel.Warn;
                default:
                    return LogLevel.All;
            }
        }

        public void Dispose()
        {
            // Releases only the shared server-log client, since each error-file client is disposed
            // by its own using block.
            _client.Dispose();
        }
    }
}
