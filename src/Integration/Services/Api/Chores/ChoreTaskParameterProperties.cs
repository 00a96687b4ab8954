/*
 * Selects a chore task parameter's Name (0) or Value (1).
 */
namespace Integration.Services.Api.Chores
{
    public enum ChoreTaskParameterProperties
    {
        Name = 0,
        Value = 1
    }
}
