/*
 * Refreshes an exported package and then picks a loader for it by the export name's prefix.
 * GetLifecycleManagerPackage copies Export.xml between the export folder and a "fenletiaLcm"
 * subfolder around a hidden command shell that can be fed the configured credentials.
 * ProcessDirectory finds the export's folder and stores a deferred loader in Data. Both methods
 * return the same instance so calls can be chained. Data stays null until ProcessDirectory has
 * run, and mapping only happens when Data is invoked.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using EPM;
using Hyperion.Contracts;
using Hyperion.Contracts.Enums;
using Hyperion.Helpers.Files;
using Hyperion.Mappers.Calculation_Manager;
using Hyperion.Mappers.Planning;
using Hyperion.Mappers.Reporting_And_Analysis;
using Hyperion.Mappers.Shared_Services;
using RalroRex;

namespace Hyperion.Lib.Generate
{
    using Hyperion.Helpers.Files;
    public class PackageManager
    {
        private readonly PlanningConfiguration _config;
        private readonly GenerationContext _context;

        public PackageManager(PlanningConfiguration config, GenerationContext context)
        {
            _config = config;
            _context = context;
        }

        /// <summary>
        /// Data holds a factory, not a list. Each invocation runs the chosen mapper or populator
        /// again and builds a fresh list.
        /// </summary>
        public Func<List<xObject>> Data { get; set; }
        /// <summary>
        /// Set only for the Planning and Calculation Manager prefixes. For other exports it keeps
        /// whatever value it already had.
        /// </summary>
        public PlanningObjects Product { get; set; }
        /// <summary>
        /// Appended to folder paths. For example, location "C:/exp" and name "HP-App" give
        /// "C:/exp/HP-App/Export.xml".
        /// </summary>
        protected readonly string Export = "/Export.xml";

        public PackageManager GetLifecycleManagerPackage()
        {
            // When updating is off, nothing is copied and no process is started.
            if (_config.UpdatePackage == false) return this;

            // The refreshed export lives under a "fenletiaLcm" subfolder of the export location;
            // the working copy sits beside it under the export name.
            var lcmFile = _config.ExportLocation + "/fenletiaLcm/" + _config.ExportName + Export;
            var template = _config.ExportLocation + "/" + _config.ExportName + Export;

            // An existing working copy is overwritten.
            if (File.Exists(lcmFile))
            {
                File.Copy(lcmFile, template, true);
            }

            // cmd.exe is started with no arguments and with standard input redirected, so the
            // shell runs whatever lines are written to it.
            var proc = new Process();
            var startInfo = new ProcessStartInfo
            {
                WindowStyle = ProcessWindowStyle.Hidden,
                FileName = "cmd.exe",
                Arguments = "",
                RedirectStandardInput = true,
                UseShellExecute = false
            };

            proc.StartInfo = startInfo;
            proc.Start();

            // Disposing the writer closes the shell's standard input, which gives cmd end of input
            // so the wait below can return. The working copy is copied back to the refreshed
            // location only on this branch.
            if (_context.Configuration.Username != null)
            {
                Thread.Sleep(250);
                using (var writer = new StreamWriter(proc.StandardInput.BaseStream))
                {
                    if (writer.BaseStream.CanWrite)
                    {
                        writer.WriteLine(_context.Configuration.Username);
                        writer.WriteLine(_context.Configuration.Password);
                    }
                }
                Thread.Sleep(250);
                // Overwrites the refreshed file if it already exists.
                File.Copy(template, lcmFile, true);
            }
            else
            {
                // Without credentials, input is closed right away so the shell sees end of input.
                // Otherwise WaitForExit would keep waiting on a shell still reading input.
                proc.StandardInput.Close();
            }

            // The wait has no timeout.
            proc.WaitForExit();
            return this;
        }

        public PackageManager ExtractZipToDirectory()
        {
            return this;
        }

        public PackageManager ProcessDirectory()
        {
            string dir;

            // A missing name or location yields an empty loader without touching the disk.
            if (string.IsNullOrEmpty(_config.ExportName) || string.IsNullOrEmpty(_config.ExportLocation))
            {
                Data = () => new List<xObject>();
                return this;
            }

            var folders = Directory.GetDirectories(_config.ExportLocation);
            // The first subfolder whose full path ends with the export name is used. The result is
            // null when no folder matches.
            dir = folders.FirstOrDefault(x => x.EndsWith(_config.ExportName));

            // Prefixes are tested in order and are case-sensitive. For example, "HSS-Users"
            // reaches the Shared Services case, while "hp-app" falls through to the empty default.
            switch (_config.ExportName)
            {
                case var exportName when exportName.StartsWith("HP"):
                    _context.Logger.Info("Found a Planning Application");
                    Product = PlanningObjects.Planning;
                    var planningMapper = new EpmPlanningMapper(_context);
                    // Planning exports are read from the folder's "resource" directory, and each
                    // mapped item is cast to xObject.
                    Data = () => planningMapper.Map(new FileReader(Path.Combine(dir, "resource"))).Cast<xObject>().ToList();
                    break;

                case var exportName when exportName.StartsWith("CALC"):
                    _context.Logger.Info("Found a Calc Manager Package");
                    Product = PlanningObjects.CalculationManager;
                    var calculationMapper = new EpmCalculationManagerMapper(_context);
                    // Calculation Manager exports are read one level deeper, from
                    // "resource/Planning".
                    Data = () => calculationMapper.Map(new FileReader(Path.Combine(dir, "resource", "Planning"))).Cast<xObject>().ToList();
                    break;
              
                case var exportName when exportName.StartsWith("HSS"):
                    _context.Logger.Info("Found a Shared Services Package");
                    // The populator is created immediately with the folder path, but Populate runs
                    // only when Data is invoked.
                    var epmSharedServicesPopulator = new EpmSharedServicesPopulator(_context, dir);
                    Data = () => epmSharedServicesPopulator.Populate();
                    break;
                case var exportName when exportName.StartsWith("RnA"):
                    _context.Logger.Info("Found a Reporting and Analysis Package");
                    var epmReportingAndAnalysisPopulater = new EpmReportingAndAnalysisPopulator(_context, dir);
                    Data = () => epmReportingAndAnalysisPopulater.Populate();
                    break;
                default:
                    Data = () => new List<xObject>();
                    break;
            }

            return this;
        }
    }

    public class SecurityManager
    {

    }
}
