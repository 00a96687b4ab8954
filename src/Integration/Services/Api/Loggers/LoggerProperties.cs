/*
 * Selects a logger's Name (0) or Level (1).
 */
namespace Integration.Services.Api.Loggers
{
    public enum LoggerProperties
    {
        Name = 0,
        Level = 1
    }
}
