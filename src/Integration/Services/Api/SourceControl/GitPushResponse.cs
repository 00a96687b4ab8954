using Newtonsoft.Json;
using System.Collections.Generic;

namespace Integration.Services.Api.SourceControl
{
    /// <summary>
    /// Commit created by a push.
    /// </summary>
    public class NewCommit
    {
        /// <summary>
        /// The id of the new commit on the Git repository.
        /// </summary>
        /// <example>113ec199ecfb7808f67c5480257d676f8fc56be8</example>
        public string ID { get; set; }

        /// <summary>
        /// The summary of the new commit on the Git repository.
        /// </summary>
        /// <example>Commit 234</example>
        public string Summary { get; set; }

        /// <summary>
        /// The author of the new commit on the Git repository.
        /// </summary>
        /// <example>IBM TM1</example>
        public string Author { get; set; }
    }

    /// <summary>
    /// Commit that the pushed commit was built on.
    /// </summary>
    public class ParentCommit
    {
        /// <summary>
        /// Specifies the ID of the parent commit on the Git repository.
        /// </summary>
        /// <example>32af3b660e6f84c5526a52987fcfc5ce5872e34e</example>
        public string ID { get; set; }

        /// <summary>
        /// Specifies the summary of the parent commit on the Git repository.
        /// </summary>
        /// <example>[QG-3027] - BITNATIVE</example>
        public string Summary { get; set; }

        /// <summary>
        /// Specifies the author of the parent commit on the Git repository.
        /// </summary>
        /// <example>someuser - bitbucket.org</example>
        public string Author { get; set; }
    }

    /// <summary>
    /// Push result that includes both the new commit and its parent, plus the source files that
    /// were pushed.
    /// </summary>
    public class GitPushResponse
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
        /// Specifies the name of the branch in the Git repository to which the objects are pushed.
        /// </summary>
        /// <example>trunk</example>
        public string Branch { get; set; }

        /// <summary>
        /// Specifies whether to force the Push operation on local and remote objects.
        /// </summary>
        /// <example>true</example>
        public bool Force { get; set; }


        /// <summary>
        /// Specifies the name of the new branch to which the objects are pushed.
        /// </summary>
        /// <example>NameOfBranch</example>
        public string NewBranch { get; set; }

        /// <summary>
        /// Specifies the name of the new commit initiated by the Push operation on the branch.
        /// </summary>
        public NewCommit NewCommit { get; set; }

        /// <summary>
        /// Specifies the parent commit on the remote-git repository.
        /// </summary>
        public ParentCommit ParentCommit { get; set; }

        /// <summary>
        /// Specifies the list of source files that are pushed to the branch on the Git repository.
        /// </summary>
        public List<string> SourceFiles { get; set; }

        /// <summary>
        /// Specifies the error info when exception occurs.
        /// </summary>
        public Error error { get; set; }
    }
}
