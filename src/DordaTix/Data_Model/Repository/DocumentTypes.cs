/*
 * Repository document kinds with explicit values starting at 1, so zero matches no member.
 */
namespace DordaTix.Data_Model.Repository
{
    public enum DocumentTypes
    {
        Draft = 1,
        Published = 2,
        Template = 3,
        Deleted = 4,
        ExternalReference = 5
    }
}
