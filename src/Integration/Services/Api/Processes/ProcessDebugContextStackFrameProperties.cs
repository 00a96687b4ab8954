/*
 * Selects among four stack frame properties, numbered 0 to 3, from ID to RecordNumber.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessDebugContextStackFrameProperties
    {
        ID = 0,
        Procedure = 1,
        LineNumber = 2,
        RecordNumber = 3
    }
}
