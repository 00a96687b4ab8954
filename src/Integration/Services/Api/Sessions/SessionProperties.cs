/*
 * Selects a session's ID (0) or Context (1).
 */
namespace Integration.Services.Api.Sessions
{
    public enum SessionProperties
    {
        ID = 0,
        Context = 1
    }
}
