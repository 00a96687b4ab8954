/*
 * Selects among five process variable properties, numbered 0 to 4, from Name to EndByte.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessVariableProperties
    {
        Name = 0,
        Type = 1,
        Position = 2,
        StartByte = 3,
        EndByte = 4
    }
}
