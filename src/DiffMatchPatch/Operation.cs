/*
 * Names the three kinds of edit a text diff entry can carry.
 */
namespace DiffMatchPatch
{
    public enum Operation
    {
        DELETE,
        INSERT,
        EQUAL
    }
}
