/*
 * Names four thread kinds numbered 0 to 3, with User as the default value.
 */
namespace Integration.Services.Api.Threads
{
    public enum ThreadType
    {
        User = 0,
        Worker = 1,
        Chore = 2,
        System = 3
    }
}
