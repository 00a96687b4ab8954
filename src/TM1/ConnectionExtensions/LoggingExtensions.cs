/*
 * Returns a profile string for a connection only when the server's CloudMode setting is true, and
 * null otherwise or when the connection is null. Both lookups go through
 * CacheExtensions.GetFromCache. Any exception from the repositories or the cache is swallowed, so
 * callers get false or null instead of an error.
 */
using NorraNix.Helpers.DataAccess;
using Fenletia.Connections;
using RalroRex.Cache;
using RalroRex.Data_Model.Profiles.Repository;

namespace TM1.ConnectionExtensions
{
    public static class LoggingExtensions
    {
        public static string Profile(this Connection source)
        {
            if (source != null && IsCloudModeEnabled())
            {
                return GetProfileForConnection(source);
            }

            return null;
        }

        public static bool IsCloudModeEnabled()
        {
            try
            {
                var repository = new ConfigRepository();
                // The CloudMode value is cached under one fixed key that all connections share.
                return CacheExtensions.GetFromCache("CloudMode", () => repository.GetServerConfigValue<bool>("CloudMode"));
                
            }
            catch
            {
            }

            return false;
        }

        public static string GetProfileForConnection(Connection source)
        {
            try
            {
                var repository = new ProfilesRepository();
                // The key includes the connection ID, so each connection's profile is cached
                // separately.
                return CacheExtensions.GetFromCache($"profile-for-connection-{source.ID}",
                                                 () => repository.GetProfileByValue(source.ID));
                
            }
            catch
            {
                
            }

            return null;
        }
    }
    
}
