/*
 * Forces every response to JSON with camelCase property names. The constructor switches the given
 * formatter to camelCase, and Negotiate always picks that formatter with an application/json media
 * type. It ignores the requested type, the request's Accept header and the other formatters
 * offered.
 */
using System.Collections.Generic;
using System.Net.Http;
using System.Net.Http.Formatting;
using System.Net.Http.Headers;
using Newtonsoft.Json.Serialization;

namespace Hyperion.Owin.Web.Formatters
{
    internal class JsonContentNegotiator : IContentNegotiator
    {
        private readonly JsonMediaTypeFormatter _jsonFormatter;

        /// <summary>
        /// Constructer
        /// </summary>
        public JsonContentNegotiator(JsonMediaTypeFormatter formatter)
        {
            _jsonFormatter = formatter;

            // Changes the formatter instance passed in, so any other code holding that formatter
            // also gets camelCase names.
            _jsonFormatter.SerializerSettings.ContractResolver = new CamelCasePropertyNamesContractResolver();
        }

        public ContentNegotiationResult Negotiate(System.Type type, HttpRequestMessage request, IEnumerable<MediaTypeFormatter> formatters)
        {
            // Always the same result, whatever the client asks for.
            return new ContentNegotiationResult(_jsonFormatter, new MediaTypeHeaderValue("application/json"));
        }
    }
}
