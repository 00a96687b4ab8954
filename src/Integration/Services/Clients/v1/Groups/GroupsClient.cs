/*
 * Binds the Client base to Group results; the constructor only forwards the authentication
 * details.
 */
using Integration.Services.Api;
using Integration.Services.Api.Groups;

namespace Integration.Services.Clients.v1.Groups
{
    public class GroupsClient : Client<Group>
    {
        public GroupsClient(AuthenticationDetails details)
            : base(details)
        {
        }
    }
}
