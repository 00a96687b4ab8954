namespace Integration.Services.Api.SourceControl
{
    /// <summary>
    /// Source-control request body; which fields a call needs depends on the action, and any field
    /// not set is sent as its default value.
    /// </summary>
    public class Git
    {
        /// <summary>
        /// Specifies the Git service that hosts the remote repository, and where the action is performed.
        /// Supported values are BitBucket, BitBucketStash, and GitHub.
        /// </summary>
        /// <example>GitHub</example>
        public string Provider { get; set; }

        /// <summary>
        /// Specifies the URL of the Git repository.
        /// </summary>
        /// <example>https://github.com/SomeAccount/SomeRepository.git</example>
        public string URL { get; set; }

        /// <summary>
        /// Specifies the name of the deployment environment that this Git repository is deployed to.
        /// The supported format is {contract/{contractid}/space/{spaceid}/tm1instance/{tm1instanceid}
        /// </summary>
        /// <example>contract/12345/space/67890/tm1instance/abc123</example>
        public string Deployment { get; set; }

        /// <summary>
        /// Specifies the username for accessing the Git server with Repository.Content.Write scope.
        /// </summary>
        /// <example>SomeUser</example>
        public string Username { get; set; }

        /// <summary>
        /// Specifies the password for accessing the Git Server with Repository.Content.Write scope.
        /// <see cref="https://confluence.atlassian.com/bitbucket/oauth-on-bitbucket-cloud-238027431.html"/>
        /// Refere to Atlassian document on how to get scope with Repository.Content.Write.
        /// </summary>
        public string Password { get; set; }

        /// <summary>
        /// Specifies whether to force a Push of Pull operation on local and remote objects.
        /// </summary>
        /// <example>false</example>
        public bool Force { get; set; }

        /// <summary>
        /// Specifies the name of the branch.
        /// </summary>
        /// <example>develop</example>
        public string Branch { get; set; }

        /// <summary>
        /// Specifies the name of the new branch.
        /// </summary>
        /// <example>featurea</example>
        public string NewBranch { get; set; }

        /// <summary>
        /// The description of the changes.
        /// </summary>
        /// <example>Branch demo 234</example>
        public string Message { get; set; }

        /// <summary>
        /// The author of the changes; normally an id.
        /// </summary>
        /// <example>TM1RemoteAPI</example>
        public string Author { get; set; }

        /// <summary>
        /// The email of the changes author
        /// </summary>
        public string Email { get; set; }

        /// <summary>
        /// Specified the execution mode.
        /// </summary>
        public string ExecutionMode { get; set; }
    }
}
