/*
 * Gives three SQL fetch kinds numbered 1 to 3; the default value 0 matches none.
 */
namespace Integration.Services.Api.Servers
{
    public enum SQLFetchType
    {
        ExtendedFetch = 1,
        FetchScroll = 2,
        Fetch = 3
    }
}
