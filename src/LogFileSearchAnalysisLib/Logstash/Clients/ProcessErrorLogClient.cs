/*
 * Posts one ProcessLog as JSON to a single configured address, using an HttpClient that each
 * instance creates and releases in Dispose. The constructor sets the default header, the JSON
 * Accept header and the base address before any post is made. LogFileInterpreter creates one
 * instance per error file inside a using block, so the client lives only for one post.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using RalroRex.Common;

namespace LogFileSearchAnalysisLib.Logstash.Clients
{
    public class ProcessErrorLogClient : IDisposable
    {
        private readonly IQDLogger _logger;
        private readonly HttpClient _client;
        private readonly string _baseAddress;
        public ProcessErrorLogClient(string baseAddress, IQDLogger logger)
        {
            _logger = logger;
            _baseAddress = baseAddress;
            _client = new HttpClient();
            // Twenty minutes allows large process error logs to be posted before HttpClient gives
            // up.
            _client.Timeout = new TimeSpan(0, 20, 0); //timeout after 20 minutes
            _client.DefaultRequestHeaders.Add("FenleTia", @"CurrentProfile=Default");
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // new Uri throws UriFormatException when the configured value is not an absolute URI,
            // so a bad setting fails here before any post is attempted.
            _client.BaseAddress = new Uri(baseAddress);
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        /// <summary>
        /// Returns false on a non-success status; exceptions are logged with the target address and
        /// rethrown.
        /// </summary>
        public async Task<bool> Post(ProcessLog log)
        {
            try
            {
                var json = JsonConvert.SerializeObject(log, new StringEnumConverter());
                var post = await _client.PostAsync(_baseAddress, new StringContent(json, Encoding.UTF8, "application/json"));
                var response = await post.Content.ReadAsStringAsync();

                if (post.IsSuccessStatusCode)
                {
                    return true;
                }
            }
            catch (Exception e)
            {
                // The address is included in the message so a failed send can be matched to its
                // configured target.
                _logger.Fatal(e, $"Could not send error logs to address: {_baseAddress}");
                throw;
            }
            // Reached only when the post completed with a non-success status; callers get false
            // rather than an exception.
            return false;
        }
    }
}
