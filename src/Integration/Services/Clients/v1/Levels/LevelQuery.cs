using Integration.Services.Api;
using Integration.Services.Api.Levels;

namespace Integration.Services.Clients.v1.Levels
{
    /// <summary>
    ///     A query for Levels
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `LevelProperties` template.
    /// </summary>
    public class LevelQuery : OQuery<LevelQuery, LevelProperties>
    {
        public LevelQuery()
        {
            Name = "Levels";
        }
    }
}
