/*
 * Holds one error log name property, TimeStamp, numbered 0.
 */
namespace Integration.Services.Api.ErrorLog
{
    public enum ErrorLogNameProperties
    {
        TimeStamp = 0
    }
}
