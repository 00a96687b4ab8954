using System.Collections.Generic;

namespace Integration.Services.Api.Messages
{
    /// <summary>
    /// Audit log entry; AuditDetailID links the entry to the detail rows recorded during the same
    /// login session, and AuditDetails holds those rows when they are included.
    /// </summary>
    public class AuditLogEntries : OData
    {
        /// <summary>
        /// Specifies the number for a single entry in the audit log cube. 
        /// </summary>
        /// <example>1230 </example>
        public long ID { get; set; }

        /// <summary>
        /// The number of the audit details for events that occurred during a single login session.
        /// </summary>
        /// <example>96</example>
        public long AuditDetailID { get; set; }

        /// <summary>
        /// Timestamp the server specific date and time in UTC when the entry was added to the audit log. 
        /// </summary>
        public string TimeStamp { get; set; }

        /// <summary>
        /// The user name of the user who performed the operation and/or login that caused the audit event.
        /// </summary>
        /// <example>ADMIN</example>
        public string UserName { get; set; }

        /// <summary>
        /// Text describing the audit event.
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The type of object on which the audit event occured.
        /// </summary>
        /// <example>General-Actions</example>
        public string ObjectType { get; set; }

        /// <summary>
        /// The name of the object on which the audit event occured.
        /// </summary>
        /// <example>Logging</example>
        public string ObjectName { get; set; }

        /// <summary>
        /// Details for all events that occurred during a single login session.
        /// </summary>
        public IEnumerable<AuditDetails> AuditDetails { get; set; }
    }
}
