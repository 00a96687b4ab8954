/*
 * Creates the ServerConfig table unless it already exists, storing name and value text pairs under
 * an autoincrementing id.
 */
using System;

namespace Hyperion.Owin.Web.Migrations.Scripts
{
    public class AddServerConfigTable : IScript
    {
        public string Script => @"create table if not exists ServerConfig (
                        id integer primary key autoincrement,
                        name varchar(512), 
                        value varchar(512)                        
                    )";

        public DateTime CreationDate => new DateTime(2022, 1, 27, 0, 0, 0);
    }
}
