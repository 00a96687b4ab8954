/*
 * Selects among four chore task properties, Step, Parameters, Process and Chore, numbered 0 to 3.
 */
namespace Integration.Services.Api.Chores
{
    public enum ChoreTaskProperties
    {
        Step = 0,
        Parameters = 1,
        Process = 2,
        Chore = 3
    }
}
