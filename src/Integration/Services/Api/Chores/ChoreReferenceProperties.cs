/*
 * Holds one chore reference property, Chore, numbered 0.
 */
namespace Integration.Services.Api.Chores
{
    public enum ChoreReferenceProperties
    {
        Chore = 0
    }
}
