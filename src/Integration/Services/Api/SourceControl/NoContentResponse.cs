using System.Net;

namespace Integration.Services.Api.SourceControl
{
    /// <summary>
    /// Result of a call that returns no content, holding just the HTTP status code and an optional
    /// error.
    /// </summary>
    public class NoContentResponse
    {
        /// <summary>
        /// Specifies the resulting http response code.
        /// </summary>
        /// <example>500</example>
        public HttpStatusCode httpStatusCode { get; set; }

        /// <summary>
        /// Specifies the error info when exception occurs.
        /// </summary>
        public Error error { get; set; }
    }
}
