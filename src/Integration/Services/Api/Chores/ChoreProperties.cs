/*
 * Selects among seven chore properties, numbered 0 to 6, from Name to Attributes.
 */
namespace Integration.Services.Api.Chores
{
    public enum ChoreProperties
    {
        Name = 0,
        StartTime = 1,
        DSTSensitive = 2,
        Active = 3,
        ExecutionMode = 4,
        Frequency = 5,
        Attributes = 6
    }
}
