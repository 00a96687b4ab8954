/*
 * Plain data holder for a task's ID, name, timestamp, level and message, with the level stored as
 * a string.
 */
using System;

namespace RalroRex.Notifications
{
    public class StatusReport
    {

        public string TaskUniqueID { get; set; }

        public string TaskName { get; set; }

        public DateTime StatusUpdateTimestamp { get; set; }

        public string StatusLevel { get; set; }

        public string StatusMessage { get; set; }


        public void StatusUpdate(string newStatus)
        {
        }
    }
}
