/*
 * Two schedule intervals; without a string converter, JSON gives them as 0 and 1.
 */
namespace Hyperion.Owin.Web.Models
{
    public enum ScheduleFrequency
    {
        Weekly,
        Monthly
    }
}
