/*
 * Adds the integer fenletiaintegrationtype column to the connections table as a single schema
 * migration.
 */
using System;

namespace Hyperion.Owin.Web.Migrations.Scripts
{
    public class AddIntegrationTypeToConnection : IScript
    {
        public string Script => "alter table connections add fenletiaintegrationtype integer";

        public DateTime CreationDate => new DateTime(2020, 4, 6, 1, 0, 0);
    }
}
