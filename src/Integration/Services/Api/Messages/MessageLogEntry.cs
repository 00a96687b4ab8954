using Integration.Services.Api.Loggers;
using Newtonsoft.Json;

namespace Integration.Services.Api.Messages
{
    /// <summary>
    /// Message log entry; BatchId and ProcessId are read-only aliases of SessionID and ThreadID,
    /// and Object aliases Logger, so they appear under extra JSON names when serialized.
    /// </summary>
    public class MessageLogEntry : OData
    {
        /// <summary>
        /// internal message log area property
        /// </summary>
        public long ID { get; set; }

        /// <summary>
        /// internal message log area property
        /// </summary>
        public long ThreadID { get; set; }

        /// <summary>
        /// internal message log area property
        /// </summary>
        public long SessionID { get; set; }

        /// <summary>
        /// internal message log area property
        /// </summary>
        [JsonProperty("Level")]
        public LogLevel Level { get; set; }

        /// <summary>
        /// internal message log area property
        /// </summary>
        public string TimeStamp { get; set; }

        /// <summary>
        /// internal message log area property
        /// </summary>
        [JsonProperty("Logger")]
        public string Logger { get; set; }

        /// <summary>
        /// Integration Services logger property
        /// </summary>
        [JsonProperty("object")]
        public string Object { get { return Logger; } }

        /// <summary>
        /// Integration Services process-specific unique property
        /// </summary>
        [JsonProperty("batchid")]
        public long BatchId { get { return SessionID; } }

        /// <summary>
        /// Integration Services process-specific unique property
        /// </summary>
        [JsonProperty("processid")]
        public long ProcessId { get { return ThreadID; } }

        /// <summary>
        /// content of the message log entry
        /// </summary>
        public string Message { get; set; }
    }
}
