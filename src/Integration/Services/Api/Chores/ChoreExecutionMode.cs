/*
 * Distinguishes single-commit (0) from multiple-commit (1) chore execution.
 */
namespace Integration.Services.Api.Chores
{
    public enum ChoreExecutionMode
    {
        SingleCommit = 0,
        MultipleCommit = 1
    }
}
