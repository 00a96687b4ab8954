/*
 * What a schedule produces, written to JSON by name rather than by number.
 */
using Newtonsoft.Json;
using Newtonsoft.Json.Converters;

namespace Hyperion.Owin.Web.Models
{
    [JsonConverter(typeof(StringEnumConverter))]
    public enum ScheduleType
    {
        Documentation,
        Logfiles
    }
}
