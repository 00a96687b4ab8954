/*
 * Creates the PlanningAnalyticsConnections table unless it exists. It holds an optional connection
 * id, user name and password, a required connection string and connection type, and optional
 * namespace, certificate, authentication and directory settings.
 */
using System;

namespace Hyperion.Owin.Web.Migrations.Scripts
{
    public class AddPlanningAnalyticsConnectionTable : IScript
    {
        public string Script => @"create table if not exists PlanningAnalyticsConnections (
                        planninganalyticsconnectionid integer primary key autoincrement, 
                        connectionid integer,
                        username varchar(512), 
                        password varchar(512), 
                        connectionstring varchar(512) not null, 
                        camnamespace varchar(512),
                        ignorecertificateerrors integer, 
                        connectiontype integer not null, 
                        authenticationtype integer,
                        configurationdirectory varchar(512)
                    )";

        /// <summary>
        /// This date sorts before the script that adds messagelogdeltaurl to this table, which
        /// needs the table to exist.
        /// </summary>
        public DateTime CreationDate => new DateTime(2021, 12, 13, 0, 0, 0);
    }
}
