/*
 * Selects a debug variable's Name (0) or Value (1).
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessDebugContextVariableProperties
    {
        Name = 0,
        Value = 1
    }
}
