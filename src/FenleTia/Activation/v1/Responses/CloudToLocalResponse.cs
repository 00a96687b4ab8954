using System.Net.Http;
using System.Text;
using Newtonsoft.Json;

namespace FenleTia.Activation.v1.Responses
{
    /// <summary>
    /// Object returned from most calls. Returns whether operation was successful.
    /// </summary>
    public class CloudToLocalResponse
    {
        /// <summary>
        /// States if attempt to revoke the instance was successful.
        /// </summary>
        public bool Success { get; set; }

        /// <summary>
        /// Notication message if operation was not successful.
        /// </summary>
        public string NotificationMessage { get; set; }

        /// <summary>
        /// Converts response to a JSON StringContent that can be attached to an HttpRequestMessage.
        /// </summary>
        /// <returns>JSoN StringContent</returns>
        public StringContent ConvertToStringContent()
        {
            return new StringContent(JsonConvert.SerializeObject(this), Encoding.UTF8, "application/json");
        }
    }
}
