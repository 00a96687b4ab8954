/*
 * Builds expand/select queries for the Views collection. ExpandColumns, ExpandRows and
 * ExpandTitles each configure the matching view subset builder through a lambda and append its
 * nested build to Expansions, so one view request can also return its axis subsets.
 */
using Integration.Services.Api;
using Integration.Services.Api.Views;
using Integration.Services.Clients.v1.Subsets;

namespace Integration.Services.Clients.v1.Views
{
    #region View query

    /// <summary>
    /// Class for building view sub-queries with expand/select
    /// </summary>
    public class ViewQuery : OQuery<ViewQuery, ViewProperties>
    {
        public ViewQuery()
        {
            Name = "Views";
        }

        public ViewQuery ExpandColumns(System.Func<ViewColumnsQuery, ViewColumnsQuery> query)
        {
            // The lambda receives a ViewColumnsQuery, so the caller can chain its Select and
            // ExpandHierarchy without casts.
            var sq = query(new ViewColumnsQuery());
            Expansions.Add(sq.Build(false));
            return this;
        }

        public ViewQuery ExpandRows(System.Func<ViewRowsQuery, ViewRowsQuery> query)
        {
            var sq = query(new ViewRowsQuery());
            Expansions.Add(sq.Build(false));
            return this;
        }

        public ViewQuery ExpandTitles(System.Func<ViewTitlesQuery, ViewTitlesQuery> query)
        {
            var sq = query(new ViewTitlesQuery());
            Expansions.Add(sq.Build(false));
            return this;
        }
    }

    #endregion
}
