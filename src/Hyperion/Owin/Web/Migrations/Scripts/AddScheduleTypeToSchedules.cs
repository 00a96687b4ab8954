/*
 * Adds a nullable integer scheduletype column to the Schedules table.
 */
using System;

namespace Hyperion.Owin.Web.Migrations.Scripts
{
    public class AddScheduleTypeToSchedules : IScript
    {
        public string Script => @"alter table Schedules add scheduletype integer;";

        public DateTime CreationDate => new DateTime(2022, 3, 2, 0, 0, 0);
    }
}
