/*
 * Fetches a resource as plain text. Get switches the client's default Accept header to text/plain,
 * issues a GET for the given path, and checks the status code. It then wraps the raw response body
 * in a FileObject without deserializing it.
 */
using System.IO.Compression;
using Integration.Services.Api;
using RestSharp;
using RestSharp.Deserializers;
using Integration.Services.Api.File;

namespace Integration.Services.Clients.v1.Files
{
    public class FileClient : Client<FileObject>, IFileHandler
    {
        public FileClient(AuthenticationDetails details) : base(details)
        {
        }

        public FileObject Get(string query)
        {
            // Set default ACCEPT header to text/plain
            RestClient.RemoveDefaultParameter("Accept");
            // Removing the old value first keeps a single Accept default; the change stays on the
            // RestClient for its later requests.
            RestClient.AddDefaultHeader("Accept", "text/plain");
            var request = new RestRequest(query);
            request.Method = Method.GET;
            request.AddHeader("Accept-Encoding", "gzip, deflate");
            request.AddHeader("Content-Type", "text/plain");
            var response = RestClient.Execute(request);
            CheckResponseCode(response);

            return new FileObject {Content = response.Content};
        }
    }
}
