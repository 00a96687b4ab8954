/*
 * Schedule row for a connection. It holds a frequency, a time of day, a day number, an enabled
 * flag, a type, and seven day-of-week flags.
 */
namespace RalroRex.Data_Model.Schedule;
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;

public class Schedule
{
    [Key]
    public Guid ScheduleId { get; set; }
    public Guid ConnectionId { get; set; }
    public ScheduleFrequency Frequency { get; set; }
    public int Hours { get; set; }
    public int Minutes { get; set; }
    public bool Monday { get; set; }
    public bool Tuesday { get; set; }
    public bool Wednesday { get; set; }
    public bool Thursday { get; set; }
    public bool Friday { get; set; }
    public bool Saturday { get; set; }
    public bool Sunday { get; set; }
    public int Day { get; set; }
    public bool IsEnabled { get; set; }
    public ScheduleType ScheduleType { get; set; }

    /// <summary>
    /// Builds only a day-of-week list, not a full cron expression. Set days are joined with commas
    /// in order from Sunday to Saturday; for example, Monday and Friday give "MON,FRI". With no day
    /// set the result is an empty string.
    /// </summary>
    public string GetCronString()
    {
        var days = new List<string>();
        if (Sunday) days.Add("SUN");
        if (Monday) days.Add("MON");
        if (Tuesday) days.Add("TUE");
        if (Wednesday) days.Add("WED");
        if (Thursday) days.Add("THU");
        if (Friday) days.Add("FRI");
        if (Saturday) days.Add("SAT");

        return string.Join(",", days);
    }
}
