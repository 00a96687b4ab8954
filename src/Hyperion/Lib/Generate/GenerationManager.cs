/*
 * Builds the documentation model kept on the shared generation context. Each configured planning
 * application's lifecycle package is fetched, unzipped and processed, and the results are added to
 * the model in product order. Then, for each Essbase server, any packages are unzipped, a session
 * is opened, and each object the session returns is mapped to a server and added. The context is
 * changed along the way: its SessionId is overwritten per server, and Load returns the context's
 * own model instance.
 */
using System;
using System.Linq;

using ralroRex = RalroRex;
using EssClient = Essbase.Clients;
using MapperServer = Hyperion.Mappers.Server;
using xContracts = Hyperion.Contracts;
using RalroRex;

namespace Hyperion.Lib.Generate
{
    public class GenerationManager
    {
        private readonly xContracts.GenerationContext _context;

        public GenerationManager(xContracts.GenerationContext context)
        {
            _context = context;
        }

        public EPM.Model Load()
        {
            _context.Logger.Info($"Number of planning applications to process {_context.Configuration.PlanningApplications.Count}");

            // ToList runs every application's fetch, unzip and process step before any data is
            // added to the model. Ordering by Product fixes the order in which objects enter the
            // model.
            var planningLifecycleManagerDownloaders = _context.Configuration.PlanningApplications
                .Select(x => new PackageManager(x, _context)
                    .GetLifecycleManagerPackage()
                    .ExtractZipToDirectory()
                    .ProcessDirectory()).OrderBy(x => x.Product).ToList();
            _context.Logger.Info($@"Number of products to process {planningLifecycleManagerDownloaders.Count()}");

            foreach (var planningProduct in planningLifecycleManagerDownloaders)
            {
                _context.Logger.Info($"Actually Generating Documentation for {planningProduct.Product}");
                var docs = planningProduct.Data();
                _context.Model.AddObjects(docs);
            }

            foreach (var essConfig in _context.Configuration.EssbaseServers)
            {
                // These packages are only extracted, not processed. A null package list skips this
                // step.
                if (essConfig.Package != null)
                    essConfig.Package.ForEach(package => new PackageManager(package, _context)
                        .GetLifecycleManagerPackage()
                        .ExtractZipToDirectory());

                var loginRequest = new EssClient.Models.LoginRequest
                {
                    InstanceName = essConfig.InstanceName,
                    JApiUrl = essConfig.JApiUrl,
                    Password = essConfig.Password,
                    PasswordIsToken = essConfig.PasswordIsToken,
                    UserName = essConfig.UserName,
                    UserNameAs = essConfig.UserName
                };
                using (var session = new EssClient.Helpers.SessionHelper(_context.ServiceUrl, loginRequest))
                {
                    var sessionDetails = session.Open();
                    // This is set before mapping and replaces the value from the previous server.
                    _context.SessionId = sessionDetails.SessionId;
                    foreach (var obj in sessionDetails.Objects)
                    {
                        // Only the server's first package is passed, or null when its list is null
                        // or empty.
                        var serverMapper = new MapperServer.EssServerMapper(_context, essConfig.Package?.FirstOrDefault());
                        var server = serverMapper.Map(obj);
                        _context.Model.AddObject(server, false);
                    }
                }
            }

            try
            {
                _context.Logger.Info($@"Finished generating model for connection");
                // Callers get the same model instance the context holds, not a copy.
                return _context.Model;
            }
            catch (Exception ex)
            {
                throw ex;
            }
            finally
            {
            }
        }
    }
}
