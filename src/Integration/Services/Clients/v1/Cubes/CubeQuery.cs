/*
 * Builds OData-style queries over the "Cubes" collection and runs them through a Client<Cube>.
 * Each expand method hands a fresh child query to the caller's callback, builds whatever the
 * callback returns, appends it to the inherited Expansions, and returns this so calls chain.
 * BatchExecute, Execute and Exists all pass Build(true) to the client.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Integration.Services.Api;
using Integration.Services.Api.Cubes;
using Integration.Services.Clients.v1.Dimensions;
using Integration.Services.Clients.v1.Views;

namespace Integration.Services.Clients.v1.Cubes
{
    /// <summary>
    ///     A query for Cubes
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `CubeProperties` template.
    /// </summary>
    public class CubeQuery : OQuery<CubeQuery, CubeProperties>
    {
        public CubeQuery()
        {
            Name = "Cubes";
        }

        public CubeQuery ExpandDimensions(Func<DimensionQuery, DimensionQuery> query)
        {
            var subQuery = query(new DimensionQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public CubeQuery ExpandViews(Func<ViewQuery, ViewQuery> query)
        {
            var subQuery = query(new ViewQuery());
            Expansions.Add(subQuery.Build());
            return this;
        }

        public IEnumerable<Cube> BatchExecute(Client<Cube> cubeClient, int totalSize, int batchSize)
        {
            // The values are the literal format slots "{0}" and "{1}", not numbers, so the built
            // string carries them to the three-argument Get along with totalSize and batchSize.
            Parameter(ODataParameter.Top, "{0}");
            Parameter(ODataParameter.Skip, "{1}");
            return cubeClient.Get(Build(true), totalSize, batchSize);
        }

        public IEnumerable<Cube> Execute(Client<Cube> cubeClient)
        {
            return cubeClient.Get(Build(true));
        }

        public bool Exists(Client<Cube> cubeClient)
        {
            var result = cubeClient.Get(Build(true));
            return result.Any();
        }
    }
}
