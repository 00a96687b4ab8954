/*
 * User entity with a name, friendly name, password, UserType, separate IsActive and Enabled flags,
 * and sequences of groups and sessions.
 */
using System.Collections.Generic;
using Integration.Services.Api.Groups;
using Integration.Services.Api.Sessions;

namespace Integration.Services.Api.Users
{
    public class User : OData
    {
        public string Name { get; set; }
        public string FriendlyName { get; set; }
        public string Password { get; set; }
        public UserType Type { get; set; }
        public bool IsActive { get; set; }
        public bool Enabled { get; set; }
        public IEnumerable<Group> Groups { get; set; }
        public IEnumerable<Session> Sessions { get; set; }
    }
}
