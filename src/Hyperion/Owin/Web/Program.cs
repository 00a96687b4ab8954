/*
 * Entry point that runs the admin service either interactively from a console or under the service
 * control manager, passing a -debug flag through to AdminService.
 */
using Loggers;
using System;
using System.ServiceProcess;
using RalroRex.Common;

namespace Hyperion.Owin.Web
{
    public static class Program
    {
        public static readonly IQDLogger Logger = new NLogger("FenleTia Connector", "Logs", false);

        private static void Main(string[] args)
        {
            try
            {
                const string defaultPort = "8081";
                // Only an argument exactly equal to -debug turns debug on.
                bool debug = Array.Exists(args, x => x == "-debug");

                // True when started from a console: the service starts, runs until Enter is
                // pressed, then stops.
                if (Environment.UserInteractive)
                {
                    var service = new AdminService(debug);
                    service.TestStartup(args);
                    Console.WriteLine($@"Service Started at: http://localhost:{defaultPort}/File/action");
                    Console.ReadLine();
                    service.TestStop();
                }
                else
                {
                    ServiceBase[] servicesToRun =
                    {
                        new AdminService(debug)
                    };
                    ServiceBase.Run(servicesToRun);
                }
            }
            catch (Exception ex)
            {
                // Exceptions escaping startup are logged as fatal and the process then exits.
                Logger.Fatal(ex, "Failed to start");
            }
        }
    }
}
