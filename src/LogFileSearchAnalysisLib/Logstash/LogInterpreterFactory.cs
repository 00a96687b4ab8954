/*
 * Picks the ILogInterpreter for a connection from its connector type and package flag, so callers
 * can run SendToLogstash without knowing where the logs come from.
 */
using System;
using RalroRex.Common;

namespace LogFileSearchAnalysisLib.Logstash
{
    public static class LogInterpreterFactory
    {
        public static ILogInterpreter GetForConnection(Fenletia.Connections.Connection c, IQDLogger logger)
        {
            // ConnectorType 0 reads files (from a package when UseQDPackage is true), 3 reads
            // through the server API; any other value throws.
            if (c.ConnectorType == (int)Fenletia.Connections.ConnectionType.File)
            {
                // Any value other than true selects the interpreter that reads LogPath directly.
                if (c.UseQDPackage == true)
                {
                    return new LogPackageInterpreter(c, logger);
                }
                else
                {
                    // This constructor reads the server log URL from configuration.
                    return new LogFileInterpreter(c, logger);
                }
            }
            else if (c.ConnectorType == (int)Fenletia.Connections.ConnectionType.PlanningAnalytics)
            {
                return new LogApiInterpreter(c, logger);
            }
            else
            {
                throw new Exception("Unsupported connection type");
            }
        }
    }
}
