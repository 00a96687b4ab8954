/*
 * Reads runtime statistics from the server through MDX queries and copies each value, as a string,
 * into shared caches of chores, cubes, dimensions and processes, or onto the model itself. Every
 * Load method is independent and can be called in any order: it returns at once unless the
 * settings contain "STAT", runs its query, walks every cell of the result, and picks the target by
 * the row member name and the statistic by the column member name. Row names carry a type prefix
 * and a colon before the object name, and the part after the first colon is used as the cache key.
 * Any exception is logged and recorded as a failure reason on the model rather than thrown to the
 * caller.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Integration.Services.Api;
using Integration.Services.Api.Cellset;
using Integration.Services.Api.FailureReasons;
using Integration.Services.Api.MDXViews;
using Integration.Services.Clients;
using Integration.Services.Clients.Cellsets;
using Integration.Services.Helpers;
using DordaTix.Interpreters.Api;
using RalroRex.Common;

namespace TM1.Api
{
    /// <summary>
    /// Holds references to caches built elsewhere and updates their existing entries in place; no
    /// method here adds or removes keys, so objects missing from a cache are never created from
    /// statistics.
    /// </summary>
    public class StatisticsInterpreter : BaseInterpreter
    {
        /// <summary>
        /// Target of the server statistics and of every failure reason recorded when a load throws.
        /// </summary>
        private readonly Model _model;
        /// <summary>
        /// Keyed by dimension name, the text after "DIM:" in a row name; only entries already
        /// present receive statistics.
        /// </summary>
        private readonly Dictionary<string, Dimension> _dimensionCache;
        /// <summary>
        /// Keyed by cube name, the text after "CUB:" in a row name.
        /// </summary>
        private readonly Dictionary<string, Cube> _cubeCache;
        /// <summary>
        /// Keyed by process name, the text after "PRO:" in a row name.
        /// </summary>
        private readonly Dictionary<string, Process> _processCache;
        /// <summary>
        /// Keyed by chore name, the text after "CHO:" in a row name.
        /// </summary>
        private readonly Dictionary<string, Chore> _choreCache;
        private readonly IQDLogger _logger;
        /// <summary>
        /// Only checked for an exact "STAT" element; without it every Load method does nothing.
        /// </summary>
        private readonly string[] _settings;
        /// <summary>
        /// Passed to each batched query together with the count of the matching cache.
        /// </summary>
        private readonly int _paBatchSize;
        private readonly Fenletia.Connections.Connection _connection;

        /// <summary>
        /// Stores references only, so the dictionaries and model the caller passes in are the same
        /// objects the Load methods modify later.
        /// </summary>
        public StatisticsInterpreter(Fenletia.Connections.Connection connection, Model model, Dictionary<string, Dimension> dimensionCache, Dictionary<string, Cube> cubeCache, Dictionary<string, Process> processCache, Dictionary<string, Chore> choreCache, IQDLogger logger, string[] settings, int paBatchSize, bool agent)
            : base(logger, agent)
        {
            _connection = connection;
            _processCache = processCache;
            _dimensionCache = dimensionCache;
            _cubeCache = cubeCache;
            _choreCache = choreCache;
            _logger = logger;
            _settings = settings;
            _model = model;
            _paBatchSize = paBatchSize;
        }

        /// <summary>
        /// Sets ChoreRun on cached chores from the chore statistics query, reading the results
        /// batch by batch.
        /// </summary>
        public void LoadChoreStats(AuthenticationDetails details)
        {
            // Exact element match on the settings array, so "stat" or "STATS" does not enable
            // loading.
            if (!_settings.Contains("STAT")) return;
            try
            {
                // Becomes true only if some batch returned at least one cell; it controls only the
                // success log, so an empty result neither logs success nor records a failure.
                bool isIterated = false;
                MDXClient mdxClient = new MDXClient(details);
                var view = new MDXView { MDX = Queries.STATISTICS_CHORE_BATCH };
                // Keys containing "}" are left out of the count handed to the batched query, so a
                // cache of 10 chores where 2 keys contain "}" gives 8.
                int elementsCount = _choreCache.Where(x => !x.Key.Contains("}")).Count();
                var cellsetList = new CellsetQuery().ExecuteBatchView(view, mdxClient, elementsCount, _paBatchSize);
                foreach (var cellset in cellsetList)
                {
                    CellsetHelper iterator = new CellsetHelper(cellset);
                    // The do-while reads Current before its first MoveNext, so an empty cellset
                    // must be skipped here.
                    if (iterator.Any())
                    {
                        isIterated = true;
                        do
                        {
                            // A cell with no value is stored as an empty string, so a statistic
                            // written by this method is never null.
                            string value = iterator.Current.Value?.ToString() ?? "";
                            // A cell without a row or column member ends the walk of this cellset
                            // only; the outer loop still goes on to the next batch.
                            if (!iterator.CurrentRow.Any() || iterator.CurrentRow.First() == null || !iterator.CurrentColumn.Any() || iterator.CurrentColumn.First() == null)
                            {
                                break;
                            }
                            string row_dim_value = iterator.CurrentRow.First().Name;
                            string col_dim_value = iterator.CurrentColumn.First().Name;
                            // A row such as "CHO:Nightly" yields the key "Nightly"; rows with
                            // other prefixes are ignored.
                            if (row_dim_value.StartsWith("CHO:"))
                            {
                                switch (col_dim_value)
                                {
                                    // Only the run statistic is kept; other columns and chores not
                                    // in the cache are skipped without any log.
                                    case "CHORE:Run":
                                        if (_choreCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _choreCache[row_dim_value.Split(':')[1]].ChoreRun = value;
                                        break;
                                }
                            }
                        }
                        while (iterator.MoveNext());
                    }
                }
                if (isIterated)
                {
                    _logger.Info("Processed chore statistics");
                }
            }
            catch (Exception e)
            {
                // Values written before the exception stay in the cache; the error text goes to
                // the Info log and a chore statistics failure is added to the model.
                _logger.Info("Failed to load chore statistics " + e);
                LogFailureReasonWarning(Failures.FAILED_TO_LOAD_CHORE_STATISTICS, _model);
            }
        }

        /// <summary>
        /// Copies eight memory and cell-count statistics onto cached cubes, using the same batched
        /// walk as the chore loader.
        /// </summary>
        public void LoadCubeStats(AuthenticationDetails details)
        {
            if (!_settings.Contains("STAT")) return;
            try
            {
                bool isIterated = false;
                MDXClient mdxClient = new MDXClient(details);
                var view = new MDXView { MDX = Queries.STATISTICS_CUBE_BATCH };
                int elementsCount = _cubeCache.Where(x => !x.Key.Contains("}")).Count();
                var cellsetList = new CellsetQuery().ExecuteBatchView(view, mdxClient, elementsCount, _paBatchSize);
                foreach (var cellset in cellsetList)
                {
                    CellsetHelper iterator = new CellsetHelper(cellset);
                    if (iterator.Any())
                    {
                        isIterated = true;
                        do
                        {
                            string value = iterator.Current.Value?.ToString() ?? "";
                            if (
                                (
                                iterator.CurrentRow.Any() &&
                                iterator.CurrentRow.First() == null
                                )
                                ||
                                (
                                iterator.CurrentColumn.Any() &&
                                iterator.CurrentColumn.First() == null
                                )
                                )
                            {
                                break;
                            }
                            string row_dim_value = iterator.CurrentRow.First().Name;
                            string col_dim_value = iterator.CurrentColumn.First().Name;
                            if (row_dim_value.StartsWith("CUB:"))
                            {
                                // A missing cube is reported once per cell of its row, so one
                                // unknown cube with eight statistic columns logs eight warnings,
                                // and none of its values are stored.
                                if (!_cubeCache.ContainsKey(row_dim_value.Split(':')[1]))
                                    _logger.Warn("Cube " + row_dim_value.Split(':')[1] + " does not exists in model");
                                // Each known column name maps to exactly one Cube property; column
                                // names not listed leave the cube unchanged.
                                switch (col_dim_value)
                                {
                                    case "CUBE:Total Memory Used":
                                        if (_cubeCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _cubeCache[row_dim_value.Split(':')[1]].MemUsedTotal = value;
                                        break;
                                    case "CUBE:Memory Used for Feeders":
                                        if (_cubeCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _cubeCache[row_dim_value.Split(':')[1]].MemUsedFeeders = value;
                                        break;
                                    case "CUBE:Memory Used for Input Data":
                                        if (_cubeCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _cubeCache[row_dim_value.Split(':')[1]].MemUsedInputData = value;
                                        break;
                                    case "CUBE:Memory Used for Calculations":
                                        if (_cubeCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _cubeCache[row_dim_value.Split(':')[1]].MemUsedCalcs = value;
                                        break;
                                    case "CUBE:Number of Stored Calculated Cells":
                                        if (_cubeCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _cubeCache[row_dim_value.Split(':')[1]].NumStoredCalcCells = value;
                                        break;
                                    case "CUBE:Number of Populated String Cells":
                                        if (_cubeCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _cubeCache[row_dim_value.Split(':')[1]].NumPopStringCells = value;
                                        break;
                                    case "CUBE:Number of Populated Numeric Cells":
                                        if (_cubeCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _cubeCache[row_dim_value.Split(':')[1]].NumPopNumericCells = value;
                                        break;
                                    case "CUBE:Number of Fed Cells":
                                        if (_cubeCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _cubeCache[row_dim_value.Split(':')[1]].NumFedCells = value;
                                        break;
                                }
                            }
                        }
                        while (iterator.MoveNext());
                    }
                }
                if (isIterated)
                {
                    _logger.Info("Processed cube statistics");
                }
            }
            catch (Exception e)
            {
                // Partial results stay in the cache; the failure is logged at Info level and
                // recorded on the model as a cube statistics failure.
                _logger.Info("Failed to load cube statistics " + e);
                LogFailureReasonWarning(Failures.FAILED_TO_LOAD_CUBE_STATISTICS, _model);
            }
        }

        /// <summary>
        /// Stores element and level counts on cached dimensions through SetData, using the same
        /// batched walk as the other cache loaders.
        /// </summary>
        public void LoadDimensionStats(AuthenticationDetails details)
        {
            if (!_settings.Contains("STAT")) return;
            try
            {
                bool isIterated = false;
                MDXClient mdxClient = new MDXClient(details);
                var view = new MDXView { MDX = Queries.STATISTICS_DIMENSION_BATCH };
                int elementsCount = _dimensionCache.Where(x => !x.Key.Contains("}")).Count();
                var cellsetList = new CellsetQuery().ExecuteBatchView(view, mdxClient, elementsCount, _paBatchSize);
                foreach (var cellset in cellsetList)
                {
                    CellsetHelper iterator = new CellsetHelper(cellset);
                    if (iterator.Any())
                    {
                        isIterated = true;
                        do
                        {
                            string value = iterator.Current.Value?.ToString() ?? "";
                            if (!iterator.CurrentRow.Any() || iterator.CurrentRow.First() == null || !iterator.CurrentColumn.Any() || iterator.CurrentColumn.First() == null)
                            {
                                break;
                            }
                            string row_dim_value = iterator.CurrentRow.First().Name;
                            string col_dim_value = iterator.CurrentColumn.First().Name;
                            // Accepts only names with exactly one colon, so "DIM:Region" is used
                            // while "DIM:Region:Alt" is skipped before any lookup.
                            if (row_dim_value.StartsWith("DIM:") && row_dim_value.Split(':').Length == 2)
                            {
                                switch (col_dim_value)
                                {
                                    // These column names carry a space after the colon and must
                                    // match exactly; the values are stored under the data keys
                                    // "NumElements" and "NumLevels".
                                    case "DIMENSION: Number of Elements":
                                        if (_dimensionCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _dimensionCache[row_dim_value.Split(':')[1]].SetData("NumElements", value);
                                        break;
                                    case "DIMENSION: Number of Levels":
                                        if (_dimensionCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _dimensionCache[row_dim_value.Split(':')[1]].SetData("NumLevels", value);
                                        break;
                                }
                            }
                        }
                        while (iterator.MoveNext());
                    }
                }
                if (isIterated)
                {
                    _logger.Info("Processed dimension statistics");
                }
            }
            catch (Exception e)
            {
                // Partial results stay in the cache; the failure is recorded on the model as a
                // dimension statistics failure.
                _logger.Info("Failed to load dimension statistics " + e);
                LogFailureReasonWarning(Failures.FAILED_TO_LOAD_DIMENSION_STATISTICS, _model);
            }
        }

        /// <summary>
        /// Copies run count, last start and end times and last duration onto cached processes,
        /// using the same batched walk as the other cache loaders.
        /// </summary>
        public void LoadProcessStats(AuthenticationDetails details)
        {
            if (!_settings.Contains("STAT")) return;
            try
            {
                bool isIterated = false;
                MDXClient mdxClient = new MDXClient(details);
                var view = new MDXView { MDX = Queries.STATISTICS_PROCESS_BATCH };
                int elementsCount = _processCache.Where(x => !x.Key.Contains("}")).Count();
                var cellsetList = new CellsetQuery().ExecuteBatchView(view, mdxClient, elementsCount, _paBatchSize);
                foreach (var cellset in cellsetList)
                {
                    CellsetHelper iterator = new CellsetHelper(cellset);
                    if (iterator.Any())
                    {
                        isIterated = true;
                        do
                        {
                            string value = iterator.Current.Value?.ToString() ?? "";
                            if (!iterator.CurrentRow.Any() || iterator.CurrentRow.First() == null || !iterator.CurrentColumn.Any() || iterator.CurrentColumn.First() == null)
                            {
                                break;
                            }
                            string row_dim_value = iterator.CurrentRow.First().Name;
                            string col_dim_value = iterator.CurrentColumn.First().Name;
                            // A row such as "PRO:Load Sales" yields the key "Load Sales"; unknown
                            // processes are skipped without any log.
                            if (row_dim_value.StartsWith("PRO:"))
                            {
                                switch (col_dim_value)
                                {
                                    case "PROCESS:Run":
                                        if (_processCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _processCache[row_dim_value.Split(':')[1]].ProcessRun = value;
                                        break;
                                    case "PROCESS:Last Start Time":
                                        if (_processCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _processCache[row_dim_value.Split(':')[1]].LastStartTime = value;
                                        break;
                                    case "PROCESS:Last End Time":
                                        if (_processCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _processCache[row_dim_value.Split(':')[1]].LastEndTime = value;
                                        break;
                                    // The last-duration column is written to MaxDuration, so a
                                    // later run of this method replaces the earlier value rather
                                    // than keeping a larger one.
                                    case "PROCESS:Last Duration":
                                        if (_processCache.ContainsKey(row_dim_value.Split(':')[1]))
                                            _processCache[row_dim_value.Split(':')[1]].MaxDuration = value;
                                        break;
                                }
                            }
                        }
                        while (iterator.MoveNext());
                    }
                }
                if (isIterated)
                {
                    _logger.Info("Processed process statistics");
                }
            }
            catch (Exception e)
            {
                // Partial results stay in the cache; the failure is recorded on the model as a
                // process statistics failure.
                _logger.Info("Failed to load process statistics " + e);
                LogFailureReasonWarning(Failures.FAILED_TO_LOAD_PROCESS_STATISTICS, _model);
            }
        }

        /// <summary>
        /// Writes four server-wide statistics onto the model through SetData from one unbatched
        /// query, as no cache or element count is involved.
        /// </summary>
        public void LoadServerStats(AuthenticationDetails details)
        {
            if (!_settings.Contains("STAT")) return;
            try
            {
                MDXClient mdxClient = new MDXClient(details);
                var view = new MDXView { MDX = Queries.STATISTICS_SERVER };
                var cellset = new CellsetQuery().ExecuteView(view, mdxClient);
                CellsetHelper iterator = new CellsetHelper(cellset);
                // An empty cellset skips both the walk and the success log, and nothing on the
                // model changes.
                if (iterator.Any())
                {
                    do
                    {
                        string value = iterator.Current.Value?.ToString() ?? "";
                        if (!iterator.CurrentRow.Any() || iterator.CurrentRow.First() == null || !iterator.CurrentColumn.Any() || iterator.CurrentColumn.First() == null)
                        {
                            break;
                        }
                        string row_dim_value = iterator.CurrentRow.First().Name;
                        string col_dim_value = iterator.CurrentColumn.First().Name;
                        // The prefix has no colon, so every row whose name begins with "Server" is
                        // read, and a later matching row overwrites values set by an earlier one.
                        if (row_dim_value.StartsWith("Server"))
                        {
                            // The column name selects the model data key, such as "MemUsed" for
                            // "SERVER:Memory Used"; other columns are ignored.
                            switch (col_dim_value)
                            {
                                case "SERVER:Number of Connected Clients":
                                    _model.SetData("NumConnectedClients", value);
                                    break;
                                case "SERVER:Number of Active Threads":
                                    _model.SetData("NumActiveThreads", value);
                                    break;
                                case "SERVER:Memory Used":
                                    _model.SetData("MemUsed", value);
                                    break;
                                case "SERVER:Memory In Garbage":
                                    _model.SetData("MemInGarbage", value);
                                    break;
                            }
                        }
                    }
                    while (iterator.MoveNext());
                    // Logged after the walk even if it stopped early on a cell without axis
                    // members.
                    _logger.Info("Processed server statistics");
                }
            }
            catch (Exception e)
            {
                // The failure is logged at Info level and recorded on the model as a server
                // statistics failure; values already set on the model stay.
                _logger.Info("Failed to load server statistics " + e);
                LogFailureReasonWarning(Failures.FAILED_TO_LOAD_SERVER_STATISTICS, _model);
            }
        }
    }
}
