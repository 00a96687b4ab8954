/*
 * Adds a nullable varchar(512) messagelogdeltaurl column to PlanningAnalyticsConnections; its
 * CreationDate places it after the script that creates that table.
 */
using System;

namespace Hyperion.Owin.Web.Migrations.Scripts
{
    public class AddMessageLogDeltaUrlToPlanningAnalyticsConnection : IScript
    {
        public string Script => @"alter table PlanningAnalyticsConnections add messagelogdeltaurl varchar(512)";

        public DateTime CreationDate => new DateTime(2022, 3, 2, 0, 0, 0);
    }
}
