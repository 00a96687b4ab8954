/*
 * Holds one timing row from the Schedules table for a connection, including seven weekday flags.
 * GetCronString turns only those weekday flags into the day-of-week field of a cron expression and
 * reads none of the other timing fields.
 */
using Dapper.Contrib.Extensions;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;

namespace Hyperion.Owin.Web.Models
{
    [Table("Schedules")]
    public class Schedule
    {
        [Key]
        public int ScheduleId { get; set; }
        public int ConnectionId { get; set; }
        public ScheduleFrequency Frequency { get; set; }
        public int Minute { get; set; }
        public int Hour { get; set; }
        public int Day { get; set; }
        public int TimeZoneOffset { get; set; }
        public bool Enabled { get; set; }
        
        //cron
        public bool Sunday { get; set; }
        public bool Monday { get; set; }
        public bool Tuesday { get; set; }
        public bool Wednesday { get; set; }
        public bool Thursday { get; set; }
        public bool Friday { get; set; }
        public bool Saturday { get; set; }

        public ScheduleType ScheduleType { get; set; }

        /// <summary>
        /// Days are appended in the fixed order Sunday=0 through Saturday=6 and comma-joined. For
        /// example, Monday and Friday set gives "1,5"; with no day set the result is an empty
        /// string.
        /// </summary>
        public string GetCronString()
        {
            List<string> list = new List<string>();
            if (this.Sunday) list.Add("0");
            if (this.Monday) list.Add("1");
            if (this.Tuesday) list.Add("2");
            if (this.Wednesday) list.Add("3");
            if (this.Thursday) list.Add("4");
            if (this.Friday) list.Add("5");
            if (this.Saturday) list.Add("6");
            return String.Join(",", list);
        }
    }
}
