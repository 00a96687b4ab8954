using Integration.Services.Clients;
using Integration.Services.Api;
using Integration.Services.Api.Users;

namespace Integration.Services.Clients.v1.Users
{
    #region Users APIs

    /// <summary>
    /// Client for user requests.
    /// All common client methods and deserialization are used.
    /// </summary>
    public class UsersClient : Client<User>
    {
        public UsersClient(AuthenticationDetails details) : base(details)
        {
        }
    }

    #endregion
}
