namespace Integration.Services.Api.SourceControl
{
    /// <summary>
    /// Error body from source-control calls; the lower-case property names match the JSON field
    /// names as they arrive.
    /// </summary>
    public class Error
    {
        /// <summary>
        /// Specifies the error code.
        /// </summary>
        /// <example>401</example>
        public string code { get; set; }

        /// <summary>
        /// Specifies further information about the error.
        /// </summary>
        /// <example>The remote object operation failed.</example>
        public string message { get; set; }
    }
}
