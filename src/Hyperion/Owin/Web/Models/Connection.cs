/*
 * Stores one connection as a database row through Dapper.Contrib. Only the scalar fields are
 * written; the nested configurations, schedules and planning-analytics settings are attached
 * separately. FluentValidation's attribute binds ConnectionValidator to the class, and
 * ToQDConnection projects the record into a Fenletia connection. Because there is no Table
 * attribute, Dapper.Contrib derives the table name from the class name.
 */
using Hyperion.Contracts;
using Hyperion.Owin.Web.Validators;
using Dapper.Contrib.Extensions;
using System.Collections.Generic;
using System.Xml.Serialization;
using FluentValidation.Attributes;
using System;

namespace Hyperion.Owin.Web.Models
{
    [Validator(typeof(ConnectionValidator))]
    public class Connection
    {
        [Key()]
        public int ConnectionId { get; set; }
        /// <summary>
        /// Write(false) keeps this member and the other nested objects out of Dapper.Contrib
        /// inserts and updates, so they are stored by their own repositories, such as
        /// PlanningConfigurationRepository, keyed on ConnectionId.
        /// </summary>
        [Write(false)]
        public IEnumerable<EssbaseServerConfiguration> EssbaseServerConfigurations { get; set; }
        [Write(false)]
        public IEnumerable<PlanningConfiguration> PlanningConfigurations { get; set; }
        [Write(false)]
        public PlanningAnalyticsConnection PlanningAnalyticsConnection { get; set; }
        [Write(false)]
        public Schedule Schedule { get; set; }
        [Write(false)]
        public Schedule LfsaSchedule { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Type { get; set; }
        public string FenletiaServerUrl { get; set; }
        public string FenletiaApiKey { get; set; }        
        public IntegrationType FenletiaIntegrationType { get; set; }
        /// <summary>
        /// Computed also leaves these credentials out of Dapper.Contrib writes, so setting them on
        /// a Connection does not put them in its row.
        /// </summary>
        [Computed]
        public string PlanningUsername { get; set; }
        [Computed]
        public string PlanningPassword { get; set; }
        public string UtilityLocation { get; set; }
        public DateTime LastGenerated { get; set; }

        /// <summary>
        /// Only Name and Description are copied to the Fenletia connection.
        /// </summary>
        public Fenletia.Connections.Connection ToQDConnection()
        {
            return new Fenletia.Connections.Connection()
            {
                Name = Name,
                Description = Description
            };
        }
    }
}
