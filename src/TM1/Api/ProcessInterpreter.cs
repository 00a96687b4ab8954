/*
 * Reads processes from the server's REST API and turns them into model objects, with links to
 * their data sources and to group security. Load fetches the raw processes in batches and keeps
 * them in a field. Populate converts each one through PopulateSingle, fills the shared process
 * cache and parses every cached process. LoadSecurity then attaches permissions to the cached
 * processes, so the calls are needed in that order. Each step is gated by the settings array,
 * which must contain "PRO" (and also "QSON" for security), and Update separately runs one refresh
 * process.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Integration.Services.Api;
using Integration.Services.Api.Cellset;
using Integration.Services.Api.FailureReasons;
using Integration.Services.Api.MDXViews;
using Integration.Services.Api.Members;
using Integration.Services.Api.Processes;
using Integration.Services.Clients;
using Integration.Services.Clients.Cellsets;
using Integration.Services.Clients.v1.Processes;
using Integration.Services.Helpers;
using DordaTix.Interpreters.Api;
using Fenletia.Connections;
using RalroRex.Common;
using FileClient = Integration.Services.Clients.v1.Files.FileClient;

namespace TM1.Api 
{
    public class ProcessInterpreter : BaseInterpreter
    {
        private readonly Model _model;
        
        /// <summary>
        /// Keyed by process name and passed in by the caller. Populate fills it and LoadSecurity
        /// reads from it.
        /// </summary>
        private readonly Dictionary<string, Process> _processCache;

        /// <summary>
        /// PopulateSingle adds placeholder cubes here when a view's cube is not in the model.
        /// </summary>
        private readonly Dictionary<string, Cube> _cubeCache;

        /// <summary>
        /// Read only by the subset branch of PopulateSingle to find the source dimension by name.
        /// </summary>
        private readonly Dictionary<string, Dimension> _dimensionCache;
        
        private readonly IQDLogger _logger;
        
        /// <summary>
        /// Set by Load and stays null until Load runs; Populate and LoadSecurity enumerate it.
        /// </summary>
        private IEnumerable<Integration.Services.Api.Processes.Process> _processes;

        private readonly string[] _settings;

        /// <summary>
        /// The batch size passed to every batched API query; it defaults to 10.
        /// </summary>
        private readonly int _paBatchSize;
        
        private readonly Connection _connection;

        public ProcessInterpreter(Connection connection, Model model, Dictionary<string, Process> processCache, Dictionary<string, Cube> cubeCache, Dictionary<string, Dimension> dimensionCache, IQDLogger logger, string[] settings, int paBatchSize = 10, bool agent = false) : base(logger, agent)
        {
            _connection = connection;
            _model = model;
            _processCache = processCache;
            _logger = logger;
            _settings = settings;
            _cubeCache = cubeCache;
            _dimensionCache = dimensionCache;
            _paBatchSize = paBatchSize;
        }

        public void Update(AuthenticationDetails details)
        {
            try
            {
                var updateProcess = new ProcessClient(details);

                // Builds a query for the single process whose name is given as a quoted literal,
                // then runs it through the process client.
                new ProcessQuery().Single("'FenleTia Refresh'").RunCommand(updateProcess);
                _logger.Info("FenleTia Update process complete.");
            }
            catch (Exception e)
            {
                // Any exception, whether the process is absent or the run failed, becomes a
                // warning plus a failure reason rather than propagating.
                _logger.Warn(e, "FenleTia Update process does not exist on the model or was not able to be run via API.");
                LogFailureReasonWarning(Failures.TM1_PROCESS_REFRESH_FAILED, _model);
            }
        }

        /// <summary>
        /// Returns an empty list unless the PRO setting is present. A nonblank processName loads
        /// only that process.
        /// </summary>
        public IEnumerable<Integration.Services.Api.Processes.Process> Load(AuthenticationDetails details, string processName = null)
        {
            if (!_settings.Contains("PRO"))
                return new List<Integration.Services.Api.Processes.Process>();

            //Find the number of Processes to load, PA calls are limited to 10.
            var processCount = new FileClient(details).Get("Processes/$count").Content;

            var client = new ProcessClient(details);
            var query = new ProcessQuery();
            // A named load overrides the count to "1", after the count request has already been
            // made. The name is wrapped in single quotes, so "Load Sales" becomes "'Load Sales'".
            if (!String.IsNullOrEmpty(processName))
            {
                query = query.Single($"'{processName}'");
                processCount = "1";
            }

            // int.Parse throws if the count content is not an integer, and nothing in Load catches
            // it.
            _processes = query.BatchExecute(client, int.Parse(processCount), _paBatchSize);

            _logger.Info($"Loaded {_processes.Count()} Processes");

            return _processes;
        }
        
        public TM1.Process PopulateSingle(Integration.Services.Api.Processes.Process process)
        {
            // SourceFile is the process name plus ".pro", for example "Load Sales.pro". Populate
            // later hands it to the parser as the file name.
            var p = new TM1.Process(_model)
            {
                Name = process.Name,
                PrologProcedure = process.PrologProcedure,
                MetadataProcedure = process.MetadataProcedure,
                DataProcedure = process.DataProcedure,
                EpilogProcedure = process.EpilogProcedure,
                SourceFile = process.Name + ".pro"
            };

            // Names beginning with "}" leave UniqueName unset.
            if (!p.Name.StartsWith("}")) p.UniqueName = p.Name;

            if (process.Parameters != null)
            {
                foreach (var parameter in process.Parameters)
                {
                    p.AddParameter(parameter.Name, parameter.Prompt, parameter.Value);
                }
            }
            
            _logger.Info("Processing Process " + p.Name);

            // The process is added to the model whether or not it has a data source.
            _model?.AddObject(p, false);

            // Four source types are handled. Any other type leaves the data source fields unset
            // and creates no relationship.
            if (process.DataSource != null)
            {
                if (process.DataSource.Type == "ASCII")
                {
                    p.DataSourceType = "CHARACTERDELIMITED";

                    p.DataSourceLocation = process.DataSource.DataSourceNameForServer;
                    
                    var dataSourceName = p.DataSourceLocation;
                    
                    // With "C:\data\sales.csv" the split gives three parts, so the name is
                    // "sales.csv". A path with no backslash keeps the whole string as the name.
                    var split = p.DataSourceLocation.Split('\\');
                    
                    if (split.Count() > 1) dataSourceName = split.Last();

                    try
                    {
                        // The folder is the path minus the file name, so "C:\data\sales.csv" gives
                        // "C:\data\", and a bare "sales.csv" gives "".
                        var dataSourceLocation = p.DataSourceLocation.Substring(0, p.DataSourceLocation.Length - dataSourceName.Length);

                        // The lookup is by file name alone, so processes that read a file with the
                        // same name share one TextDataSource.
                        var dataSource = _model.GetObject<TextDataSource>(dataSourceName);

                        if (dataSource == null)
                        {
                            dataSource = new TextDataSource
                            {
                                Name = dataSourceName,
                                FilePath = dataSourceLocation,
                                FileFullPath = p.DataSourceLocation
                            };
                            _model.AddObject(dataSource, false);
                        }
                        
                        p.AddRelationship(typeof(ProcessDataSourceRelationship), dataSource);

                        dataSource.SourceQuery = p.DataSourceQuery;

                    }
                    catch (Exception e)
                    {
                        // The process is still returned, but without a text data source link.
                        _logger.Warn(e, $"Failed to process text datasource {dataSourceName}");
                    }
                }
                else if (process.DataSource.Type == "TM1CubeView")
                {
                    p.DataSourceType = "VIEW";
                    p.DataSourceLocation = process.DataSource.DataSourceNameForServer;
                    p.DataSourceName = process.DataSource.View;

                    // Each process gets its own view data source, named after the process.
                    var viewDataSource = new ViewDataSource(p.Name, p.DataSourceType);
                    _model.AddObject(viewDataSource, false);
                    p.AddRelationship(typeof(ProcessDataSourceRelationship), viewDataSource);
                    
                    var cube = _model.GetObject<TM1.Cube>(p.DataSourceLocation);

                    if (cube != null)
                    {
                        viewDataSource.AddRelationship(typeof(DatasourceLocationParent), cube);
                        p.AddRelationship(typeof(DatasourceLocationParent), cube);

                        var view = cube.GetView(p.DataSourceName);
                        
                        if (view != null)
                        {
                            viewDataSource.AddRelationship(typeof(ProcessDataSourceLocationRelationship), view); 
                        }
                    }
                    else
                    {
                        // An unknown cube becomes a placeholder flagged isInvalid and goes into
                        // both the model and the cube cache. In this branch only the view data
                        // source, not the process, is linked to it.
                        var newCube = new TM1.Cube {Name = p.DataSourceLocation, isInvalid = true};
                        _model.AddObject(newCube, false);
                        _cubeCache.Add(newCube.Name, newCube);
                        
                        viewDataSource.AddRelationship(typeof(DatasourceLocationParent), newCube);
                    }

                    viewDataSource.SourceQuery = p.DataSourceQuery;
                }
                else if (process.DataSource.Type == "TM1DimensionSubset")
                {
                    p.DataSourceType = "SUBSET";
                    p.DataSourceLocation = process.DataSource.DataSourceNameForServer;
                    p.DataSourceName = process.DataSource.Subset;

                    var subsetSource = new SubsetDataSource(p.Name, p.DataSourceType);

                    p.AddRelationship(typeof(ProcessDataSourceRelationship), subsetSource);
                    
                    _model.AddObject(subsetSource, false);

                    // If the dimension is not cached, the process keeps only its link to the
                    // subset source and gets no location link.
                    if (_dimensionCache.ContainsKey(p.DataSourceLocation))
                    {
                        subsetSource.AddRelationship(typeof(DatasourceLocationParent), _dimensionCache[p.DataSourceLocation]);
                        p.AddRelationship(typeof(DatasourceLocationParent), _dimensionCache[p.DataSourceLocation]);

                        var subset = _dimensionCache[p.DataSourceLocation].GetSubset(p.DataSourceName);
                        
                        if (subset != null)
                        {
                            subsetSource.AddRelationship(typeof(ProcessDataSourceLocationRelationship), subset);
                        }
                        else
                        {
                            // When the subset is missing, an invalid Dimension named after the
                            // subset (DataSourceName) is added and linked as the location parent.
                            var dimension = new Dimension {Name = p.DataSourceName, isInvalid = true};
                            _model.AddObject(dimension, false);
                            subsetSource.AddRelationship(typeof(DatasourceLocationParent), dimension);
                        }
                    }
                    
                    subsetSource.SourceQuery = p.DataSourceQuery;
                }
                else if (process.DataSource.Type == "ODBC")
                {
                    p.DataSourceType = "ODBC";

                    p.DataSourceLocation = process.DataSource.DataSourceNameForServer;

                    p.DataSourceQuery = process.DataSource.DataSourceQuery;

                    // For location "SalesDSN" the name is "SalesDSN (ODBC)", so all processes on
                    // the same DSN share one OdbcDataSource.
                    var dsname = $"{p.DataSourceLocation} ({p.DataSourceType})";

                    var odbcDataSource = _model.GetObject<OdbcDataSource>(dsname);
                    if (odbcDataSource == null)
                    {
                        odbcDataSource = new OdbcDataSource()
                        {
                            Name = dsname
                        };
                        
                        _model.AddObject(odbcDataSource, false);
                    }

                    p.AddRelationship(typeof(ProcessDataSourceRelationship), odbcDataSource);
                }
            }
            
            return p;
        }

        public void Populate()
        {
            // Runs only when "PRO" is enabled. _processes stays null until Load has run, so the
            // final log line reports zero if it is still null.
            if (!_settings.Contains("PRO")) return;

            if (_processes != null)
            {
                // Processes with a blank name are skipped entirely.
                foreach (var process in _processes.Where(p => !string.IsNullOrEmpty(p.Name)))
                {
                    var p = PopulateSingle(process);

                    // The first entry for a name wins. PopulateSingle has already added the object
                    // to the model even when the cache keeps an older one.
                    if (!_processCache.ContainsKey(p.Name)) _processCache.Add(p.Name, p);
                }
                
                // Parses every cached process, including any that were already in the cache before
                // this call.
                foreach (var p in _processCache.Values)
                {
                    IFileParsing parser = p;
                    // Name and FullName both carry the ".pro" name, and IsApi marks the content as
                    // coming from the API.
                    parser.ProcessFile(new FileReader.FileDetails("") {FullName = p.SourceFile, Name = p.SourceFile, IsApi = true});
                }
            }

            _logger.Info($"Processed {_processes?.Count() ?? 0} Processes");
        }

        /// <summary>
        /// Needs both "QSON" and "PRO", and Populate must run first so the cache holds the
        /// processes. A cell naming an unknown group is skipped; any failure is logged with a
        /// failure reason, not thrown.
        /// </summary>
        public void LoadSecurity(AuthenticationDetails details)
        {
            try
            {
                if (!_settings.Contains("QSON") || !_settings.Contains("PRO")) return;

                // The process count sizes the batched security query, as in Load.
                var processCount = new FileClient(details).Get("Processes/$count").Content;

                var client = new MDXClient(details);

                var view = new MDXView { MDX = Queries.PROCESS_SECURITY_BATCH };

                var cellsets = new CellsetQuery().ExecuteBatchView(view, client, int.Parse(processCount), _paBatchSize);

                foreach (var cellset in cellsets)
                {
                    var helper = new CellsetHelper(cellset);

                    if (!helper.Any()) continue;

                    do
                    {
                        var value = (string) helper.Current.Value;

                        // In a do-while, continue jumps to the MoveNext condition, so an empty
                        // cell just advances.
                        if (string.IsNullOrEmpty(value)) continue;

                        // A cell with no row or column member ends this cellset only; later
                        // cellsets are still read.
                        if (!helper.CurrentRow.Any() || helper.CurrentRow.FirstOrDefault() == null || !helper.CurrentColumn.Any() || helper.CurrentColumn.FirstOrDefault() == null)
                        {
                            break;
                        }

                        // Row members are process names and column members are group names.
                        // Processes missing from the cache are skipped.
                        if (_processCache.ContainsKey(helper.CurrentRow.First().Name))
                        {
                            // FirstOrDefault gives null for a group not in the model, and that
                            // cell is skipped.
                            var rule =
                                (CoreObjectSecurity) _model.SecurityGroups.FirstOrDefault(z => z.Name ==
                                        helper.CurrentColumn.First().Name)?.AddRelationship(typeof(CoreObjectSecurity), _processCache[helper.CurrentRow.First().Name]);
                            // The cell text is stored unchanged as the permission level.
                            if (rule != null)
                                rule.PermissionLevel = value;
                        }

                    } while (helper.MoveNext());
                }

                // Reports the count of loaded processes, not the number of permissions set.
                _logger.Info($"Populated security details for {_processes.Count()} Processes");
            }
            catch (Exception e)
            {
                // Logged at info level, and a failure reason is recorded on the model.
                _logger.Info($"Failed to load process security"+e);
                LogFailureReasonWarning(Failures.TM1_PROCESS_SECURITY_LOAD_FAILED, _model);
            }
        }
    }
}
