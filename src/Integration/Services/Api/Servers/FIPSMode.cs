/*
 * Gives three FIPS modes numbered 1 to 3; the default value 0 matches none.
 */
namespace Integration.Services.Api.Servers
{
    public enum FIPSMode
    {
        FIPS_MODE = 1,
        FIPS_APPROVED = 2,
        FIPS_NONE = 3
    }
}
