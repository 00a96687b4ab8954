/*
 * Maps one row of GenerationStatuses, recording who ran a generation for a connection, when, the
 * outcome value and its message.
 */
using Dapper.Contrib.Extensions;
using System;

namespace Hyperion.Owin.Web.Models
{
    [Table("GenerationStatuses")]
    public class GenerationStatus
    {
        [Key]
        public int GenerationStatusId { get; set; }
        public string ConnectionName { get; set; }
        public int ConnectionId { get; set; }
        public string Username { get; set; }
        public DateTime GenerationDate { get; set; }
        public string Message { get; set; }
        public GenerationStatuses GenerationStatuses { get; set; }
    }   
}
