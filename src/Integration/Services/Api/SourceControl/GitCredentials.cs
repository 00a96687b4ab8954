/*
 * Pairs a Git user name and password, without deriving from OData.
 */
namespace Integration.Services.Api.SourceControl
{
    public class GitCredentials
    {
        public string Username { get; set; }
        public string Password { get; set; }
    }
}
