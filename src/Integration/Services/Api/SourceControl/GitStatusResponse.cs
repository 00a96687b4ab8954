using Newtonsoft.Json;
using System.Collections.Generic;

namespace Integration.Services.Api.SourceControl
{
    /// <summary>
    /// Fields are typed object because the server may return null or a value that is not a string.
    /// </summary>
    public class DeployedCommit
    {
        /// <summary>
        /// Specifies the unique ID of the latest commit on the deployed Git repository.
        /// </summary>
        /// <example>8ece306b7ec892d1c3fde4f7f3f6960eba215cd3</example>
        public object ID { get; set; }

        /// <summary>
        /// Specifies a summary of the latest commit on the deployed Git repository.
        /// </summary>
        /// <example>Branch demo 234</example>
        public object Summary { get; set; }

        /// <summary>
        /// The author of the latest commit on the remote Git repository.
        /// </summary>
        /// <example>TM1RemoteAPI</example>
        public object Author { get; set; }
    }

    /// <summary>
    /// Remote repository status together with its branch and tag lists.
    /// </summary>
    public class Remote
    {
        /// <summary>
        /// Specifies whether the Git remote repository is available.
        /// <c>true</c> if an error occurred when collecting data from origin; Otherwise returns false.
        /// </summary>
        /// <example>false</example>
        public bool Connected { get; set; }

        /// <summary>
        /// Specifies a collection of branches that exist in the Git repository.
        /// </summary>
        /// <example>string</example>
        public List<string> Branches { get; set; }

        /// <summary>
        /// Collection of System.Object containing tags
        /// </summary>
        public List<object> Tags { get; set; }
    }

    /// <summary>
    /// Status response; the lower-case error property receives the error details when the call
    /// fails.
    /// </summary>
    public class GitStatusResponse
    {
        /// <summary>
        /// Specifies the data context.
        /// </summary>
        [JsonProperty("@odata.context")]
        public string OdataContext { get; set; }

        /// <summary>
        /// Specifies the URL of the Git repository.
        /// </summary>
        public string URL { get; set; }

        /// <summary>
        /// A description that indicates the deployment environment that this Git repository is deployed to.
        /// The supported format is {contract/{contractid}/space/{spaceid}/tm1instance/{tm1instanceid}
        /// </summary>
        /// <example>contract/ 23432868/space/95ba18b0-ced0-41d6-8378-8cf269474c8e/tm1instance/e30dab69-0284-4383-b9e6-d8336075c2c7</example>
        public string Deployment { get; set; }

        /// <summary>
        /// Specifies the last deployed commit.
        /// </summary>
        public DeployedCommit DeployedCommit { get; set; }

        /// <summary>
        /// Specifies the existing branches and status info about remote Git repository.
        /// </summary>
        public Remote Remote { get; set; }

        /// <summary>
        /// Specifies the error info when exception occurs.
        /// </summary>
        public Error error { get; set; }
    }
}
