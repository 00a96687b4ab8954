/*
 * Selects among four process parameter properties, numbered 0 to 3: Name, Prompt, Value and Type.
 */
namespace Integration.Services.Api.Processes
{
    public enum ProcessParameterProperties
    {
        Name = 0,
        Prompt = 1,
        Value = 2,
        Type = 3
    }
}
