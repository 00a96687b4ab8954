/*
 * Records one generation run for a connection, with its date, duration, status, trigger, error and
 * warnings. Id is the key and is marked AutoIncrement.
 */
using System;
using System.ComponentModel.DataAnnotations;
using SqlServerDataAccess.Repository;

namespace DordaTix.Data_Model.Objects
{
    public class ModelHistory
    {
        [Key]
        [AutoIncrement]
        public int Id { get; set; }

        public Guid? ContextId { get; set; }

        public Guid ConnectionId { get; set; }

        public DateTime GenerationDate { get; set; }

        public long Duration { get; set; }

        public GenerationStatus GenerationStatus { get; set; }

        /// <summary>
        /// Read-only text form of the enum value, computed from GenerationStatus on each read.
        /// </summary>
        public string GenerationStatusString => GenerationStatus.ToString();

        public string TriggeredBy { get; set; }

        public string Error { get; set; }

        public string Warnings { get; set; }

        /// <summary>
        /// Overwrites all five fields together. A null duration is stored as 0, and omitted
        /// warnings or error reset the earlier values to null.
        /// </summary>
        public void UpdateStatus(GenerationStatus status, Guid? contextId, long? duration = null, string warnings = null, string error = null)
        {
            GenerationStatus = status;
            ContextId = contextId;
            Duration = duration ?? 0;
            Warnings = warnings;
            Error = error;
        }
    }
}
