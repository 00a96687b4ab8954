/*
 * Builds queries over the "Hierarchies" collection, with one expand method for each related
 * collection, from dimensions and views to members, levels and attributes. Every expand method
 * follows the same steps: it creates a fresh child query, passes it to the caller's callback,
 * builds whatever the callback returns, appends that to the inherited Expansions, and returns this
 * so calls chain. SingleHierarchyQuery reuses all of this but names its target "Hierarchy". Unlike
 * the cube and dimension queries, this class has no execute method of its own.
 */
using System;
using Integration.Services.Api;
using Integration.Services.Api.Hierachies;
using Integration.Services.Clients.v1.Attributes;
using Integration.Services.Clients.v1.Dimensions;
using Integration.Services.Clients.v1.Edges;
using Integration.Services.Clients.v1.Elements;
using Integration.Services.Clients.v1.Localisations;
using Integration.Services.Clients.v1.Levels;
using Integration.Services.Clients.v1.Views;
using Integration.Services.Clients.v1.Subsets;
using Integration.Services.Clients.v1.Members;

namespace Integration.Services.Clients.v1.Hierarchies
{
    /// <summary>
    ///     A query for Hierarchys
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `HierarchyProperties` template.
    /// </summary>
    public class HierarchyQuery : OQuery<HierarchyQuery, HierarchyProperties>
    {
        /// <summary>
        /// Derived constructors run after this one, so a subclass can overwrite Name, as
        /// SingleHierarchyQuery does.
        /// </summary>
        public HierarchyQuery()
        {
            Name = "Hierarchies";
        }

        /// <summary>
        /// A null return from the callback throws NullReferenceException at subQuery.Build().
        /// </summary>
        public HierarchyQuery ExpandDimensions(Func<DimensionQuery, DimensionQuery> query)
        {
            var subQuery = query(new DimensionQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public HierarchyQuery ExpandViews(Func<ViewQuery, ViewQuery> query)
        {
            var subQuery = query(new ViewQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public HierarchyQuery ExpandElements(Func<ElementQuery, ElementQuery> query)
        {
            var subQuery = query(new ElementQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public HierarchyQuery ExpandEdges(Func<EdgeQuery, EdgeQuery> query)
        {
            var subQuery = query(new EdgeQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        /// <summary>
        /// The callback receives a new SubsetQuery on every call, so refinements from one call
        /// never carry into another.
        /// </summary>
        public HierarchyQuery ExpandSubsets(Func<SubsetQuery, SubsetQuery> query)
        {
            var subQuery = query(new SubsetQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        /// <summary>
        /// This shorthand passes the identity function, which adds a subset expansion built from an
        /// unmodified SubsetQuery.
        /// </summary>
        public HierarchyQuery ExpandSubsets()
        {
            return ExpandSubsets(x => x);
        }

        public HierarchyQuery ExpandLocalizedAttributes(Func<LocalizedAttributeQuery, LocalizedAttributeQuery> query)
        {
            var subQuery = query(new LocalizedAttributeQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        /// <summary>
        /// Private and session subsets use separate query types, and each is appended as its own
        /// expansion alongside any plain subset expansion.
        /// </summary>
        public HierarchyQuery ExpandPrivateSubsets(Func<PrivateSubsetQuery, PrivateSubsetQuery> query)
        {
            var subQuery = query(new PrivateSubsetQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public HierarchyQuery ExpandSessionSubsets(Func<SessionSubsetQuery, SessionSubsetQuery> query)
        {
            var subQuery = query(new SessionSubsetQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        /// <summary>
        /// Members, AllMembers and DefaultMembers are distinct child queries, and each one chosen
        /// adds a separate expansion.
        /// </summary>
        public HierarchyQuery ExpandMembers(Func<MemberQuery, MemberQuery> query)
        {
            var subQuery = query(new MemberQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public HierarchyQuery ExpandAllMembers(Func<AllMemberQuery, AllMemberQuery> query)
        {
            var subQuery = query(new AllMemberQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public HierarchyQuery ExpandDefaultMembers(Func<DefaultMemberQuery, DefaultMemberQuery> query)
        {
            var subQuery = query(new DefaultMemberQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public HierarchyQuery ExpandLevels(Func<LevelQuery, LevelQuery> query)
        {
            var subQuery = query(new LevelQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        /// <summary>
        /// Element and subset attribute expansions use their own query types, so filters set on one
        /// do not apply to the other.
        /// </summary>
        public HierarchyQuery ExpandElementAttributes(Func<ElementAttributeQuery, ElementAttributeQuery> query)
        {
            var subQuery = query(new ElementAttributeQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public HierarchyQuery ExpandSubsetAttributes(Func<SubsetAttributeQuery, SubsetAttributeQuery> query)
        {
            var subQuery = query(new SubsetAttributeQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }
    }

    /// <summary>
    ///     A query for Hierarchys
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `HierarchyProperties` template.
    /// </summary>
    public class SingleHierarchyQuery : HierarchyQuery
    {
        /// <summary>
        /// Only Name differs from HierarchyQuery; the inherited expand methods still return
        /// HierarchyQuery, so chained calls lose the subclass type.
        /// </summary>
        public SingleHierarchyQuery()
        {
            Name = "Hierarchy";
        }
    }
}
