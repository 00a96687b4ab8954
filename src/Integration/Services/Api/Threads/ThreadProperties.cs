/*
 * Selects among fourteen thread properties, numbered 0 to 13, covering identity, state, the object
 * worked on, read, intent and write locks, and timings.
 */
namespace Integration.Services.Api.Threads
{
    public enum ThreadProperties
    {
        ID = 0,
        Type = 1,
        Name = 2,
        Context = 3,
        State = 4,
        Function = 5,
        ObjectType = 6,
        ObjectName = 7,
        RLocks = 8,
        IXLocks = 9,
        WLocks = 10,
        ElapsedTime = 11,
        WaitTime = 12,
        Info = 13
    }
}
