/*
 * Holds one tail message log property, Value, numbered 0.
 */
namespace Integration.Services.Api.Messages
{
    public enum TailMessageLogProperties
    {
        Value = 0
    }
}
