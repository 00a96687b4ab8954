/*
 * Wraps one HttpClient that posts JSON to a fixed Logstash URL. Post serializes any object with
 * enums written as names and reports success by status code. Transport and serialization errors
 * are logged and rethrown, and Dispose releases the HttpClient.
 */
using System;
using System.Net.Http;
using System.Net.Http.Headers;
using System.Text;
using System.Threading.Tasks;
using Newtonsoft.Json.Converters;
using Newtonsoft.Json;
using RalroRex.Common;

namespace LogFileSearchAnalysisLib.Logstash.Clients
{
    public class LogstashClient : IDisposable
    {
        private readonly IQDLogger _logger;
        private readonly HttpClient _client;
        private readonly string _baseAddress;
        public LogstashClient(string baseAddress, IQDLogger logger)
        {
            _logger = logger;
            _client = new HttpClient();
            // A request running past 20 minutes is cancelled with an exception, which Post logs
            // and rethrows.
            _client.Timeout = new TimeSpan(0, 20, 0); //timeout after 20 minutes
            // Adds a fixed custom header to every request this client sends.
            _client.DefaultRequestHeaders.Add("FenleTia", @"CurrentProfile=Default");
            _client.DefaultRequestHeaders.Accept.Add(new MediaTypeWithQualityHeaderValue("application/json"));

            // baseAddress must be an absolute URI, or the constructor throws.
            _client.BaseAddress = new Uri(baseAddress);
            _baseAddress = baseAddress;
        }

        public void Dispose()
        {
            _client.Dispose();
        }

        public async Task<bool> Post<T>(T log)
        {
            try
            {
                var json = JsonConvert.SerializeObject(log, new StringEnumConverter());
                // Posts to the configured URL itself rather than to a path relative to it.
                var post = await _client.PostAsync(_baseAddress, new StringContent(json, Encoding.UTF8, "application/json"));
                var response = await post.Content.ReadAsStringAsync();



                // A non-success status returns false without throwing, and callers then skip
                // saving their delta token.
                if (post.IsSuccessStatusCode)
                {
                    return true;
                }
            }
            catch(Exception e)
            {
                _logger.Fatal(e, "Could not send error logs");
                throw;
            }
            return false;
        }
    }
}
