namespace Hyperion.Owin.Web.Repositories
{
    /// <summary>
    /// Interface for a database entity
    /// </summary>
    public interface IEntityRepository
    {
        /// <summary>
        /// Create a table
        /// </summary>
        void CreateTable();
    }
}
