/*
 * Three kinds of diff edit: text removed, text added, or text left unchanged.
 */
namespace Deployment.DiffMatchPatch
{
    public enum Operation
    {
        DELETE, INSERT, EQUAL
    }
}
