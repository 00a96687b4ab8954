namespace Integration.Services.Api.Messages
{
    /// <summary>
    /// One detail row of an audit event; TimeStamp stays a raw string, so no date parsing or
    /// time-zone conversion happens on deserialization.
    /// </summary>
    public class AuditDetails
    {
        /// <summary>
        /// The ID of the audit details entry.
        /// </summary>
        public long DetailsID { get; set; }

        /// <summary>
        /// Timestamp the server specific date and time in UTC when the entry was added to the audit log. 
        /// </summary>
        public string TimeStamp { get; set; }

        /// <summary>
        /// The user name of the user who performed the operation and/or login that caused the audit event.
        /// </summary>
        public string UserName { get; set; }

        /// <summary>
        /// Details about the audit event
        /// </summary>
        public string Description { get; set; }

        /// <summary>
        /// The type of object on whcih the audit event occured
        /// </summary>
        public string ObjectType { get; set; }

        /// <summary>
        /// The name of the object on which the audit event occured
        /// </summary>
        public string ObjectName { get; set; }
    }
}
