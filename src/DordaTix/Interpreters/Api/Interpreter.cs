/*
 * Builds a model of a Planning Analytics server in fixed stages. A cube query first checks the
 * connection and turns known failures into FailureExceptions. Next, one interpreter per object
 * kind works on the shared model and the caches held here. They load dimensions, cubes, processes
 * and chores, then definitions, applications, documents, users, configuration, security and, when
 * the settings include "STAT", statistics. Progress percentages go to the optional report, and
 * HTTP errors are mapped to failure kinds. Logout runs after the loading stage whether it succeeds
 * or fails.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Web;
using TM1;
using TM1.Api;
using RalroRex.Cache;
using RalroRex.Common;
using RalroRex.Common.Notifications;
using Integration.Services.Api;
using Integration.Services.Api.FailureReasons;
using Integration.Services.Api.Helpers;
using Fenletia.Connections;
using Integration.Services.Clients.v1.Cubes;
using Integration.Services.Clients;
using RalroRex.Notifications;
using NorraNix.Helpers.DataAccess;

namespace DordaTix.Interpreters.Api
{
  public class Interpreter : BaseInterpreter
  {
    private readonly IQDLogger _logger;
    /// <summary>
    /// The base class keeps its own agent flag private, so this class holds a copy to pass on to
    /// the interpreters it creates.
    /// </summary>
    private readonly bool _agent;

    /// <summary>
    /// These caches are keyed by name and passed by reference to the interpreters created in Build,
    /// which is how the stages share them. They are created once per Interpreter and never cleared
    /// by Build, so a second Build call sees their earlier contents.
    /// </summary>
    private Dictionary<string, Subset> SubsetCache { get; set; }
    private Dictionary<string, Dimension> DimensionCache { get; set; }
    private Dictionary<string, Cube> CubeCache { get; set; }
    private Dictionary<string, Process> ProcessCache { get; set; }
    private Dictionary<string, Chore> ChoreCache { get; set; }

    public Interpreter(IQDLogger logger, bool agent = false) : base(logger, agent)
    {
      _logger = logger;
      _agent = agent;
      SubsetCache = new Dictionary<string, Subset>();
      DimensionCache = new Dictionary<string, Dimension>();
      CubeCache = new Dictionary<string, Cube>();
      ProcessCache = new Dictionary<string, Process>();
      ChoreCache = new Dictionary<string, Chore>();
    }

    public Model Build(AuthenticationDetails details, Connection connection, string[] settings,
      bool includeRules, IEnumerable<GlobalVarMappingRule> rules, bool syncFenletiaPackages, ProgressReport progressReport, Guid? snapshotId = null, string singleCoreObjectName = "")
    {
      // A snapshot id is used only when it is present and not Guid.Empty; otherwise the
      // parameterless Model is created.
      var model = (snapshotId.HasValue && snapshotId.Value != Guid.Empty) ? new Model(snapshotId.Value) : new Model();

      try
      {
        // The result of this query is discarded. The call serves to raise connection failures as
        // HttpException before any loading starts.
        new CubeQuery().AddParameter(ODataParameter.orderby, "1").Execute(new CubesClient(details));
        progressReport?.StatusUpdate("%", 5, NotificationType.Progress, "Connected");
      }
      catch (HttpException ex)
      {
        progressReport?.StatusUpdate("%", 0, NotificationType.Error, "Failed to connect");

        // Failure kinds are recognised by matching the inner exception message against the enum
        // description text. An HttpException without an inner exception falls through to the
        // unknown error.
        if (ex.InnerException?.Message == Enums.ToDescription(Failures.INVALIDCERT))
        {
          _logger.Fatal(ex, $"Failed to connect to planning analytics: Invalid Certificate for Planning Analytics.");
          throw new FailureException(Failures.INVALIDCERT);
        }

        if (ex.InnerException?.Message == Enums.ToDescription(Failures.UNAUTHORISED_OR_ACCESSDENIED))
        {
          _logger.Fatal(ex, $"Failed to connect to planning analytics: The user does not have access to this model or the credentials provided were incorrect.");
          throw new FailureException(Failures.UNAUTHORISED_OR_ACCESSDENIED);
        }

        if (ex.InnerException?.Message == Enums.ToDescription(Failures.PROTCOLVIOLATION))
        {
          _logger.Fatal(ex, $"The server committed a protocol violation.");
          throw new FailureException(Failures.PROTCOLVIOLATION);
        }

        _logger.Fatal(ex, $"Failed to connect to planning analytics: Error unknown.");
        throw new FailureException(Failures.UNEXPECTED);
      }

      try
      {
        model.IncludeUserDefinedVariables = includeRules;
        // Rules are copied into a new list only when includeRules is set. Otherwise rules is never
        // enumerated and the list stays empty.
        model.UserDefinedVariables = (includeRules) ? new List<GlobalVarMappingRule>(rules) : new List<GlobalVarMappingRule>();

        _logger.Info("Model generation started.");

        var configRepository = new ConfigRepository();
        var batchSize = CacheExtensions.GetFromCache("PABatchSize", ()=> configRepository.GetServerConfigValue<int>("PABatchSize"));
        // A zero batch size becomes 10; any other value, including a negative one, passes through
        // unchanged.
        if (batchSize == 0) batchSize = 10;

        // Each interpreter receives the same dictionary instances, so the call order below decides
        // what each one can find in the caches.
        var dimensionInterpreter = new DimensionInterpreter(connection, model, DimensionCache, SubsetCache, _logger, settings, batchSize, _agent);
        var cubeInterpreter = new CubeInterpreter(connection, model, CubeCache, DimensionCache, SubsetCache, _logger, settings, batchSize, _agent);
        var processInterpreter = new ProcessInterpreter(connection, model, ProcessCache, CubeCache, DimensionCache, _logger, settings, batchSize, _agent);
        var choreInterpreter = new ChoreInterpreter(connection, model, ChoreCache, _logger, settings, batchSize, _agent);
        var securityInterpreter = new SecurityInterpreter(connection, model, _logger, settings, batchSize, _agent);
        var configInterpreter = new ConfigInterpreter(connection, model, _logger, settings, _agent);
        var glossaryInterpreter = new GlossaryInterpreter(connection, model, _logger, settings, _agent);
        var statisticsInterpreter = new StatisticsInterpreter(connection, model, DimensionCache, CubeCache, ProcessCache, ChoreCache, _logger, settings, batchSize, _agent);
        var applicationInterpreter = new ApplicationsInterpreter(connection, model, _logger, settings, _agent);

        _logger.Info("Trigger FenleTia Update process.");
        progressReport?.StatusUpdate("%", 10, NotificationType.Progress, "FenleTia Update");
        // The process interpreter's Update runs first, before any object is loaded.
        processInterpreter.Update(details);

        progressReport?.StatusUpdate("%", 20, NotificationType.Progress, "Loading Dimensions");
        // Each kind is loaded and then populated. The order dimensions, cubes, processes, chores
        // matches the caches that each later interpreter receives. singleCoreObjectName is passed
        // only to these four loads.
        dimensionInterpreter.Load(details, singleCoreObjectName);
        dimensionInterpreter.Populate();

        progressReport?.StatusUpdate("%", 25, NotificationType.Progress, "Loading Cubes");
        cubeInterpreter.Load(details, singleCoreObjectName);
        cubeInterpreter.Populate();
        cubeInterpreter.LoadProperties(details);

        progressReport?.StatusUpdate("%", 30, NotificationType.Progress, "Loading Processes");
        processInterpreter.Load(details, singleCoreObjectName);
        processInterpreter.Populate();

        progressReport?.StatusUpdate("%", 35, NotificationType.Progress, "Loading Chores");
        choreInterpreter.Load(details, singleCoreObjectName);
        choreInterpreter.Populate();

        progressReport?.StatusUpdate("%", 37, NotificationType.Progress, "Loading Definitions");
        // This interpreter is created here, after all four caches it takes have gone through their
        // Load and Populate calls.
        var definitionsInterpreter = new DefinitionsInterpreter(connection, model, DimensionCache, CubeCache, ProcessCache, ChoreCache, _logger, settings, _agent);
        definitionsInterpreter.Load(details);

        progressReport?.StatusUpdate("%", 42, NotificationType.Progress, "Loading Applications");
        applicationInterpreter.Load(details);

        progressReport?.StatusUpdate("%", 47, NotificationType.Progress, "Loading Documents");
        glossaryInterpreter.Load(details);

        progressReport?.StatusUpdate("%", 52, NotificationType.Progress, "Loading Users");
        securityInterpreter.Load(details);

        progressReport?.StatusUpdate("%", 55, NotificationType.Progress, "Loading Configuration");
        _logger.Info("All objects have been loaded and populated");
        configInterpreter.Load(details);

        progressReport?.StatusUpdate("%", 70, NotificationType.Progress, "Loading Security");
        // Object security is loaded after users and configuration, and after every object kind has
        // been loaded.
        dimensionInterpreter.LoadSecurity(details);
        processInterpreter.LoadSecurity(details);
        cubeInterpreter.LoadSecurity(details);
        choreInterpreter.LoadSecurity(details);

        // Statistics load only when the settings contain "STAT"; otherwise progress goes from 70
        // straight past 75.
        if (settings.Contains("STAT"))
        {
          progressReport?.StatusUpdate("%", 75, NotificationType.Progress, "Loading Statistics");
          statisticsInterpreter.LoadChoreStats(details);
          statisticsInterpreter.LoadCubeStats(details);
          statisticsInterpreter.LoadDimensionStats(details);
          statisticsInterpreter.LoadProcessStats(details);
          statisticsInterpreter.LoadServerStats(details);
        }

        // Cube rules are built last, after security and statistics. The model is then stamped with
        // the assembly version and the settings joined by '|', so {"QSON","STAT"} gives
        // "QSON|STAT".
        cubeInterpreter.BuildRules();
        model.QDVersion = VersionInfo.AssemblyVersion;
        model.Settings = String.Join("|", settings);
        _logger.Info("All object security and definitions have been loaded");
      }
      catch (HttpException ex)
      {
        // HTTP 400 is checked first. Other errors are matched by the inner exception message,
        // and one without an inner exception is reported as unknown.
        if (ex.ErrorCode == 400)
        {
          _logger.Fatal(ex, $"Model generation failed.");
          progressReport?.StatusUpdate("%", 0, NotificationType.Error, "Failed to generate.");
          throw new FailureException(Failures.BADREQUEST);
        }
        else if (ex.InnerException?.Message == Enums.ToDescription(Failures.PROXYSERVERERROR))
        {
          _logger.Fatal(ex, $"Model generation failed: The proxy server could not handle the request.");
          progressReport?.StatusUpdate("%", 0, NotificationType.Error, "Failed to connect");
          throw new FailureException(Failures.PROXYSERVERERROR);
        }
        else
        {
          _logger.Fatal(ex, $"Failed to connect to planning analytics: Error unknown.");
          progressReport?.StatusUpdate("%", 0, NotificationType.Error, "Failed to connect");
          throw new FailureException(Failures.UNEXPECTED);
        }
      }
      finally
      {
        // This runs whether the loading stage succeeds or throws, including non-HTTP exceptions
        // that pass through without being mapped. A failure in the first connection check never
        // reaches it.
        new LogoutClient(details).Logout();
      }

      // The connection id is set only on success, after logout.
      model.ConnectionID = connection.ID;
      return model;
    }
  }
}
