using System;
using System.Linq;
using Integration.Services.Api;
using LogFileSearchAnalysisLib.Logstash;
using Loggers;
using NUnit.Framework;
using StandIns;

namespace FenleTia.Connector.Tests.Integration.LogFiles
{
    /// <summary>The logfile job's reading of the message log (LogApiInterpreter over the REST clients), against the TM1 stand-in.</summary>
    public class LogApiInterpreterTest
    {
        [Test]
        public void LogfilesAreReadSinceTheStoredDeltaToken()
        {
            using (var server = Tm1Server.StartFromFile(Tm1Fixture.ModelFile))
            {
                var auth = new AuthenticationDetails { Username = "Admin", Password = "", Type = AuthenticationType.Basic, Url = server.Url };
                var connection = new Fenletia.Connections.Connection { Name = "PA" };
                server.AddMessage("Warning", "TM1.Server", "recent");

                // First run: no token, so the last 7 days (the model's own entries are older).
                var interpreter = new LogApiInterpreter(connection, new NLogger());
                var first = interpreter.GetLogfiles(auth);
                connection.MessageLogDeltaUrl = interpreter.CreateNewDeltaUrl(auth);

                server.AddMessage("Error", "TM1.Process", "after the token");
                var next = new LogApiInterpreter(connection, new NLogger()).GetLogfiles(auth);

                CollectionAssert.AreEqual(new[] { "recent" }, first.Select(x => x.Message));
                CollectionAssert.AreEqual(new[] { "after the token" }, next.Select(x => x.Message));
            }
        }
    }
}
