/*
 * Creates the LogfileGenerationStatuses table unless it already exists. It is keyed by an
 * autoincrementing id and holds a connection id and name, a user name, a date, a message and a
 * status integer.
 */
using System;

namespace Hyperion.Owin.Web.Migrations.Scripts
{
    public class AddLogfileGenerationStatusesTable : IScript
    {
        public string Script => @"create table if not exists LogfileGenerationStatuses (
                        logfilegenerationstatusid integer primary key autoincrement, 
                        connectionid integer not null, 
                        connectionname varchar(100) not null,
                        username varchar(100), 
                        logfilegenerationdate varchar(100) not null,
                        message varchar(512) not null,
                        logfilegenerationstatuses integer not null
                    )";

        /// <summary>
        /// The generation date column is declared as text, not as a date type.
        /// </summary>
        public DateTime CreationDate => new DateTime(2021, 12, 13, 0, 0, 0);
    }
}
