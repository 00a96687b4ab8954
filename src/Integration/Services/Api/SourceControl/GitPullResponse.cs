using Newtonsoft.Json;
using System.Collections.Generic;

namespace Integration.Services.Api.SourceControl
{
    /// <summary>
    /// Latest commit taken from the remote in a pull.
    /// </summary>
    public class Commit
    {
        /// <summary>
        /// The ID of the latest commit on the remote Git repository.
        /// </summary>
        /// <example>8ece306b7ec892d1c3fde4f7f3f6960eba215cd3</example>
        public string ID { get; set; }

        /// <summary>
        /// The summary of the latest commit on the remote Git repository.
        /// </summary>
        /// <example>Git integration, just commit</example>
        public string Summary { get; set; }

        /// <summary>
        /// The author of the latest commit on the remote Git repository.
        /// </summary>
        public string Author { get; set; }

    }

    /// <summary>
    /// Pull result; Cookie is the value used to reset the Git server process.
    /// </summary>
    public class GitPullResponse
    {
        /// <summary>
        /// Specifies the data context.
        /// </summary>
        [JsonProperty("@odata.context")]
        public string OdataContext { get; set; }

        /// <summary>
        /// Specifies the data type.
        /// </summary>
        [JsonProperty("@odata.type")]
        public string OdataType { get; set; }

        /// <summary>
        /// Specifies the ID of the Git repository.
        /// </summary>
        /// <example>1a3244a7e771508d069e01e700655973fbbf9e0a</example>
        public string ID { get; set; }

        /// <summary>
        /// Specifies the cookie to reset the Git server process.
        /// </summary>
        /// <example>07633b83-2fee-477c-abed-c75ce53f076b</example>
        public string Cookie { get; set; }

        /// <summary>
        /// Specifies the name of the branch on the Git repository.
        /// </summary>
        /// <example>trunk</example>
        public string Branch { get; set; }

        /// <summary>
        /// Specifies whether to force the Pull operation on local and remote objects.
        /// </summary>
        /// <example>true</example>
        public bool Force { get; set; }

        /// <summary>
        /// Details of the latest commit from the remote repository.
        /// </summary>
        public Commit Commit { get; set; }

        /// <summary>
        /// Specifies operations that are applied to sources and objects on the remote Git repository.
        /// </summary>
        /// <example>32af3b660e6f84c5526a52987fcfc5ce5872e34e</example>
        public List<string> Operations { get; set; }

        /// <summary>
        /// Specifies the error Info
        /// </summary>
        public Error Error { get; set; }
    }
}
