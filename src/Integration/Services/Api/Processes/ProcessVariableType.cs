/*
 * Names string (1) and numeric (2) variables; the default value 0 matches neither.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessVariableType
    {
        String = 1,
        Numeric = 2
    }
}
