/*
 * Adds an integer createbackup column to planningconfigurations; its CreationDate puts it one hour
 * after the Migrations table script.
 */
using System;

namespace Hyperion.Owin.Web.Migrations.Scripts
{
    public class AddCreatePackagePropertyToPlanningConfiguration : IScript
    {
        public string Script => "alter table planningconfigurations add createbackup integer";

        public DateTime CreationDate => new DateTime(2020, 2, 5, 1, 0, 0);
    }
}
