/*
 * Gives four security modes numbered 1 to 4; the default value 0 matches none.
 */
namespace Integration.Services.Api.Servers
{
    public enum SecurityMode
    {
        Basic = 1,
        Integrated = 2,
        Mixed = 3,
        CAM = 4
    }
}
