/*
 * Builds queries over the "Dimensions" collection for a Client<Dimension>. Each of its three
 * expand methods creates a fresh child query, lets the caller's callback refine it, builds the
 * callback's result, appends it to Expansions, and returns this for chaining. Execute and
 * BatchExecute send Build(true) to the client. BatchExecute first adds Top and Skip parameters
 * that hold the format slots "{0}" and "{1}".
 */
using System;
using System.Collections.Generic;
using Integration.Services.Api;
using Integration.Services.Api.Dimensions;
using Integration.Services.Clients.v1.Hierarchies;
using Integration.Services.Clients.v1.Localisations;

namespace Integration.Services.Clients.v1.Dimensions
{
    /// <summary>
    ///     A query for Dimensions
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `DimensionProperties` template.
    /// </summary>
    public class DimensionQuery : OQuery<DimensionQuery, DimensionProperties>
    {
        public DimensionQuery()
        {
            Name = "Dimensions";
        }

        public DimensionQuery ExpandHierarchies(Func<HierarchyQuery, HierarchyQuery> query)
        {
            // The callback's return value is what gets built, so it may return the instance it was
            // given after adding filters, or a different HierarchyQuery altogether.
            var subQuery = query(new HierarchyQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public DimensionQuery ExpandHierarchyAttributes(Func<HierarchyAttributeQuery, HierarchyAttributeQuery> query)
        {
            var subQuery = query(new HierarchyAttributeQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public DimensionQuery ExpandViews(Func<LocalizedAttributeQuery, LocalizedAttributeQuery> query)
        {
            var subQuery = query(new LocalizedAttributeQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public IEnumerable<Dimension> BatchExecute(Client<Dimension> dimensionClient, int totalSize, int batchSize)
        {
            Parameter(ODataParameter.Top, "{0}");
            Parameter(ODataParameter.Skip, "{1}");
            return dimensionClient.Get(Build(true), totalSize, batchSize);
        }

        public IEnumerable<Dimension> Execute(Client<Dimension> dimensionClient)
        {
            return dimensionClient.Get(Build(true));
        }
    }
}
