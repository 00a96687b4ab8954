/*
 * Unknown is 0, Tm1 follows implicitly as 1, and Deletion is pinned to 3.
 */
namespace RalroRex.Data_Model.Schedule
{
    public enum ScheduleType
    {
        Unknown = 0,
        Tm1,
        Deletion = 3
    }
}
