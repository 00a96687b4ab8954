/*
 * Defines expand/select builders for TM1 subset collections: session, private and regular subsets.
 * The regular SubsetQuery can nest hierarchy and element expansions. The three view variants reuse
 * SubsetQuery but set Name to a path under tm1.NativeView, so the same builder reaches the column,
 * row or title subsets of a native view. Their Select hides the base version to return the derived
 * type, which keeps ExpandHierarchy available in a chain. Their ExpandHierarchy builds a
 * SingleHierarchyQuery in place of the HierarchyQuery used by ExpandHierarchies.
 */
using Integration.Services.Api;
using Integration.Services.Api.Subsets;
using Integration.Services.Clients.v1.Hierarchies;
using Integration.Services.Clients.v1.Elements;

namespace Integration.Services.Clients.v1.Subsets
{
    #region Session subset query

    /// <summary>
    /// Class for building session subset query with expand/select
    /// </summary>
    public class SessionSubsetQuery : OQuery<SessionSubsetQuery, SubsetProperties>
    {
        public SessionSubsetQuery()
        {
            Name = "SessionSubsets";
        }
    }

    #endregion

    #region Private subset query

    /// <summary>
    /// Class for building private subset query with expand/select
    /// </summary>
    public class PrivateSubsetQuery : OQuery<PrivateSubsetQuery, SubsetProperties>
    {
        public PrivateSubsetQuery()
        {
            Name = "PrivateSubsets";
        }
    }

    #endregion

    #region Subset query

    /// <summary>
    /// Class for building subset query with expand/select
    /// </summary>
    public class SubsetQuery : OQuery<SubsetQuery, SubsetProperties>
    {
        public SubsetQuery()
        {
            Name = "Subsets";
        }

        /// <summary>
        /// The caller's lambda configures a new HierarchyQuery, whose nested build is appended to
        /// Expansions. This builder is returned for chaining.
        /// </summary>
        public SubsetQuery ExpandHierarchies(System.Func<HierarchyQuery, HierarchyQuery> query)
        {
            var hq = query(new HierarchyQuery());
            Expansions.Add(hq.Build(false));
            return this;
        }

        public SubsetQuery ExpandElements(System.Func<ElementQuery, ElementQuery> query)
        {
            var eq = query(new ElementQuery());
            Expansions.Add(eq.Build(false));
            return this;
        }
    }

    #endregion

    #region View subsets

    /// <summary>
    /// View subset column query with expand/select
    /// </summary>
    public class ViewColumnsQuery : SubsetQuery
    {
        public ViewColumnsQuery()
        {
            // Name is a navigation path rather than a single collection name, so the built
            // expansion reaches through the native view's Columns to their Subset.
            Name = "tm1.NativeView/Columns/Subset";
        }

        /// <summary>
        /// Hides the inherited Select so that a chain such as Select(...).ExpandHierarchy(...)
        /// keeps the ViewColumnsQuery type.
        /// </summary>
        public new ViewColumnsQuery Select(params SubsetProperties[] select)
        {
            return Select<ViewColumnsQuery>(select);
        }

        public ViewColumnsQuery ExpandHierarchy(System.Func<HierarchyQuery, HierarchyQuery> query)
        {
            // A SingleHierarchyQuery is passed to a lambda typed for HierarchyQuery, so the caller
            // configures it through the HierarchyQuery surface.
            var hq = query(new SingleHierarchyQuery());
            Expansions.Add(hq.Build(false));
            return this;
        }
    }

    /// <summary>
    /// View subset rows query with expand/select
    /// </summary>
    public class ViewRowsQuery : SubsetQuery
    {
        public ViewRowsQuery()
        {
            // The same pattern as the columns variant, pointed at the view's Rows.
            Name = "tm1.NativeView/Rows/Subset";
        }

        public new ViewRowsQuery Select(params SubsetProperties[] select)
        {
            return Select<ViewRowsQuery>(select);
        }

        public ViewRowsQuery ExpandHierarchy(System.Func<HierarchyQuery, HierarchyQuery> query)
        {
            var hq = query(new SingleHierarchyQuery());
            Expansions.Add(hq.Build(false));
            return this;
        }
    }

    /// <summary>
    /// View subset titles query with expand/select
    /// </summary>
    public class ViewTitlesQuery : SubsetQuery
    {
        public ViewTitlesQuery()
        {
            // The same pattern again, pointed at the view's Titles.
            Name = "tm1.NativeView/Titles/Subset";
        }

        public new ViewTitlesQuery Select(params SubsetProperties[] select)
        {
            return Select<ViewTitlesQuery>(select);
        }

        public ViewTitlesQuery ExpandHierarchy(System.Func<HierarchyQuery, HierarchyQuery> query)
        {
            var hq = query(new SingleHierarchyQuery());
            Expansions.Add(hq.Build(false));
            return this;
        }
    }

    #endregion
}
