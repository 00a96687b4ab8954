namespace Integration.Services.Api.Messages
{
    /// <summary>
    /// Tail of the message log, read from the JSON "value" field.
    /// </summary>
    public class TailMessageLog : OData
    {
        /// <summary>
        /// the tail value
        /// </summary>
        [Newtonsoft.Json.JsonProperty("value")]
        public string Value { get; set; }
    }
}
