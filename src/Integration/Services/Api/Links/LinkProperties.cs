/*
 * Holds one link property, URL, numbered 0.
 */
namespace Integration.Services.Api.Links
{
    public enum LinkProperties
    {
        URL = 0
    }
}
