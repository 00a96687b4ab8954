/*
 * Sends logs that arrive packed in one 7z archive: it unpacks them into a temporary folder and
 * hands that folder to a LogFileInterpreter, which posts the files. The folder is removed
 * afterwards, whether processing succeeded or threw.
 */
using FileReader;
using System;
using System.IO;
using System.Threading.Tasks;
using RalroRex.Common;
using RalroRex.Libraries.Time;

namespace LogFileSearchAnalysisLib.Logstash
{
    public class LogPackageInterpreter : ILogInterpreter
    {
        private readonly Fenletia.Connections.Connection _connection;
        private readonly IQDLogger _logger;
        private readonly LogFileInterpreter _fileInterpreter;
        public LogPackageInterpreter(Fenletia.Connections.Connection c, IQDLogger logger)
        {
            _connection = c;
            _logger = logger;
            _fileInterpreter = new LogFileInterpreter(c, logger);
        }
        /// <summary>
        /// Unzips QDLogsPackage.7z from the log path into a per-run folder named from the
        /// connection ID and current timestamp, then processes it from position 0.
        /// </summary>
        public async Task SendToLogstash()
        {
            // The timestamp suffix gives each run its own folder, so repeated runs for one
            // connection do not mix files.
            string destinationTempFolder = @"C:\ProgramData\Fenletia\Temp\" + _connection.ID.ToString() + "_" + (TimeFunctions.GetTimestamp(DateTime.Now));
            try
            {
                Reader.UnzipPackage(destinationTempFolder, _connection.LogPath + @"\QDLogsPackage.7z");
                // Position 0 makes every unpacked server log be read from its start rather than
                // from the stored MessageLogLastPosition.
                await _fileInterpreter.ProcessDirectory(destinationTempFolder, 0);
            }
            finally
            {
                // The check is needed because unzipping can fail before the folder exists, and
                // Directory.Delete throws on a missing folder.
                if (Directory.Exists(destinationTempFolder))
                    Directory.Delete(destinationTempFolder, true);
            }
        }
    }
}
