/*
 * Maps one row of LogfileGenerationStatuses for Dapper.Contrib; LogfileGenerationStatusRepository
 * creates that table with the date stored as varchar text and the status as an integer.
 */
using Dapper.Contrib.Extensions;
using System;

namespace Hyperion.Owin.Web.Models
{
    [Table("LogfileGenerationStatuses")]
    public class LogfileStatus
    {
        [Key]
        public int LogfileGenerationStatusId { get; set; }
        public string ConnectionName { get; set; }
        public int ConnectionId { get; set; }
        public string Username { get; set; }
        public DateTime LogfileGenerationDate { get; set; }
        public string Message { get; set; }
        public LogfileGenerationStatuses LogfileGenerationStatuses { get; set; }
    }   
}
