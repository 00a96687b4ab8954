/*
 * States of a documentation generation; Unknown is listed first, so it is the enum's default value
 * 0.
 */
using Hyperion.Owin.Web.Models;

namespace Hyperion.Owin.Web.Models
{
    // ReSharper disable once InconsistentNaming
    public enum GenerationStatuses
    {
        Unknown,
        Success,
        Error,
        Running
    }
}
