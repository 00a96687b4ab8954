/*
 * Builds the nested expand/select query tree for TM1 cellset requests and posts it with an MDX
 * view through an MDXClient. The root is CellsetQuery, named ExecuteMDX. Axes nest under it, then
 * Tuples, then Members, and Cells sits beside Axes. Each Expand method creates a fresh child
 * builder, passes it to the caller's lambda, builds the child with Build(false) and appends the
 * result to this builder's Expansions. Only the root is built with Build(true), and only when a
 * request is about to be posted. Expansions build up on the instance, so each Expand call made on
 * the same CellsetQuery adds to the same list.
 */
using Integration.Services.Api;
using Integration.Services.Api.Cellset;
using Integration.Services.Api.Hierachies;
using Integration.Services.Api.Members;
using Integration.Services.Clients.v1.Hierarchies;
using Integration.Services.Clients.v1.Members;
using System.Collections.Generic;

namespace Integration.Services.Clients.Cellsets
{
    #region Axis query

    /// <summary>
    /// Class for building axis sub-queries with expand/select
    /// </summary>
    public class AxisQuery : OQuery<AxisQuery, CellsetAxisProperties>
    {
        public AxisQuery()
        {
            Name = "Axes";
        }

        /// <summary>
        /// The caller's lambda configures a new HierarchyQuery, and its nested build is appended to
        /// Expansions. Returning this lets further Expand calls chain on the same builder.
        /// </summary>
        public AxisQuery ExpandHierarchies(System.Func<HierarchyQuery, HierarchyQuery> query)
        {
            var hq = query(new HierarchyQuery());
            Expansions.Add(hq.Build(false));
            return this;
        }

        public AxisQuery ExpandTuples(System.Func<CellsetAxisTupleQuery, CellsetAxisTupleQuery> query)
        {
            var tq = query(new CellsetAxisTupleQuery());
            Expansions.Add(tq.Build(false));
            return this;
        }
    }

    #endregion

    #region Axis tuple query

    /// <summary>
    /// Class for building axis tuple sub-queries with expand/select
    /// </summary>
    public class CellsetAxisTupleQuery : OQuery<CellsetAxisTupleQuery, CellsetAxisTupleProperties>
    {
        public CellsetAxisTupleQuery()
        {
            Name = "Tuples";
        }

        /// <summary>
        /// Members sit one level below tuples, so a full axis request nests as Axes, then Tuples,
        /// then Members.
        /// </summary>
        public CellsetAxisTupleQuery ExpandMembers(System.Func<MemberQuery, MemberQuery> query)
        {
            var mq = query(new MemberQuery());
            Expansions.Add(mq.Build(false));
            return this;
        }
    }

    #endregion

    #region Cellset query

    /// <summary>
    /// Class for building cellset sub-queries with expand/select
    /// </summary>
    public class CellsetQuery : OQuery<CellsetQuery, CellsetProperties>
    {
        public CellsetQuery()
        {
            Name = "ExecuteMDX";
        }

        public CellsetQuery ExpandAxis(System.Func<AxisQuery, AxisQuery> query)
        {
            var aq = query(new AxisQuery());
            Expansions.Add(aq.Build(false));
            return this;
        }

        public CellsetQuery ExpandCells(System.Func<CellsQuery, CellsQuery> query)
        {
            var cq = query(new CellsQuery());
            Expansions.Add(cq.Build(false));
            return this;
        }

        /// <summary>
        /// Posts the root build together with the MDX view as the request body. Only the expansions
        /// the caller has already added are included; ExecuteView adds a standard set first.
        /// </summary>
        public Cellset Execute(Api.MDXViews.MDXView command, global::Integration.Services.Clients.MDXClient client)
        {
            return client.Post(Build(true), command);
        }

        /// <summary>
        /// Round a number down to the nearest multiple of 10
        /// </summary>
        /// <param name="toRound"></param>
        /// <returns></returns>
        private int RoundDown(int toRound)
        {
            // The remainder is subtracted from the value, for example 47 - 7 = 40. For negative
            // input the C# remainder is negative, so -47 - (-7) = -40, which rounds toward zero.
            return (toRound) - ((toRound) % 10);
        }

        /// <summary>
        /// cellset POST request in batches with replacement for batch size and paging 
        /// </summary>
        /// <param name="command"></param>
        /// <param name="client"></param>
        /// <param name="itemCount"></param>
        /// <param name="batchSize"></param>
        /// <returns></returns>
        public List<Cellset> ExecuteBatchView(Api.MDXViews.MDXView command, global::Integration.Services.Clients.MDXClient client, int itemCount, int batchSize)
        {
            var result = new List<Cellset>();

            Cellset apiResult = new Cellset();
            // The template is copied because command.MDX is overwritten on every pass. Each batch
            // substitutes its placeholders into this untouched text.
            string orginalMDX = string.Copy(command.MDX);

            // Asks for hierarchy names, the member names of each axis tuple, and the cells. The
            // identity lambda adds Cells with no select.
            ExpandAxis(x => x.ExpandHierarchies(y => y.Select(new HierarchyProperties[] { HierarchyProperties.Name }))
                           .ExpandTuples(y => y.ExpandMembers(z => z.Select(new MemberProperties[] { MemberProperties.Name }))))
            .ExpandCells(x => x);

            // The query is built once, because only the MDX body differs between batches.
            var req = this.Build(true);

            // With itemCount 25 and batchSize 10, skip takes the values 0, 10 and 20, giving three
            // posts and three cellsets.
            for (var skip = 0; skip < itemCount; skip=skip+batchSize)
            {
                // {0} receives the offset and {1} the batch size. This is the reverse of the
                // placeholder order used by Client.Get.
                command.MDX = orginalMDX.Replace("{0}", skip.ToString()).Replace("{1}", batchSize.ToString());
                apiResult = client.Post(req, command);
                result.Add(apiResult);
            }    

            return result;
        }

        /// <summary>
        /// ExecuteView as cellset with expand/select
        /// </summary>
        /// <param name="command"></param>
        /// <param name="client"></param>
        /// <returns></returns>
        public Cellset ExecuteView(Api.MDXViews.MDXView command, global::Integration.Services.Clients.MDXClient client)
        {
            // Adds the same expansions as ExecuteBatchView to this builder, then posts a single
            // request.
            ExpandAxis(x => x.ExpandHierarchies(y => y.Select(new HierarchyProperties[] { HierarchyProperties.Name }))
                           .ExpandTuples(y => y.ExpandMembers(z => z.Select(new MemberProperties[] { MemberProperties.Name }))))
            .ExpandCells(x => x);

            return client.Post(Build(true), command);
        }
    }

    #endregion

    #region Cells query

    /// <summary>
    /// Class for building cells query inside cellset with expand/select
    /// </summary>
    public class CellsQuery : OQuery<CellsQuery, CellsetCellProperties>
    {
        public CellsQuery()
        {
            Name = "Cells";
        }
    }

    #endregion
}
