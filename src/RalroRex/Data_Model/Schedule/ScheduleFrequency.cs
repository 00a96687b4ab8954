/*
 * Lists the schedule repeat intervals, whose members take the implicit values 0, 1 and 2.
 */
namespace RalroRex.Data_Model.Schedule
{
    public enum ScheduleFrequency
    {
        Daily,
        Weekly,
        Monthly
    }
}
