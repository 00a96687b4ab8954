/*
 * States of a logfile run; the job moves records from Running to Success or Error.
 */
using Hyperion.Owin.Web.Models;

namespace Hyperion.Owin.Web.Models
{
    // ReSharper disable once InconsistentNaming
    public enum LogfileGenerationStatuses
    {
        Unknown,
        Success,
        Error,
        Running
    }
}
