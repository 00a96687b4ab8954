/*
 * Client settings: a minimum password length, a sync interval string and a group-membership flag.
 */
namespace Integration.Services.Api.Servers
{
    public class ClientSettings
    {
        public int PasswordMinimumLength { get; set; }

        public string ClientPropertiesSyncInterval { get; set; }

        public bool RetainNonCAMGroupMembership { get; set; }
    }
}
