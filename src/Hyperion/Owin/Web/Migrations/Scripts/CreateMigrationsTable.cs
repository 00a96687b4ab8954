/*
 * Creates the Migrations table, holding a migration name and run date per row; its CreationDate
 * sorts before every other script here, so it runs first when nothing is recorded.
 */
using System;

namespace Hyperion.Owin.Web.Migrations.Scripts
{
    public class CreateMigrationsTable : IScript
    {
        public string Script => @"create table Migrations (
                        migrationid integer primary key autoincrement, 
                        migrationname varchar(100) not null, 
                        rundate varchar(100) not null
             )";

        public DateTime CreationDate => new DateTime(2020, 2, 5, 0, 0, 0);
    }
}
