/*
 * Gives lock modes as single bits from 1 to 16, with None at 0. Any, 31, is the OR of all five
 * bits.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessDebugContextLockMode
    {
        Any = 31,
        None = 0,
        Read = 1,
        ReadOnly = 2,
        IntenteXclusiveNoCopy = 4,
        IntenteXclusive = 8,
        Write = 16
    }
}
