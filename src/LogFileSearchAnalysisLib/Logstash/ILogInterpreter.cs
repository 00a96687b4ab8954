/*
 * Declares one asynchronous operation, returning a Task for callers to await.
 */
using System.Threading.Tasks;

namespace LogFileSearchAnalysisLib.Logstash
{
    public interface ILogInterpreter
    {
       Task SendToLogstash();
    }
}
