/*
 * A plain serializable holder for an ID, name, description and category. The constructor sets only
 * the name and an empty private connection list, so ID starts as Guid.Empty.
 */
using System;
using System.Collections.Generic;
using Fenletia.Connections;


namespace TM1
{
    [Serializable]
    public class Ecosystem
    {
        public Ecosystem(string Name) 
        {  
            this.Name = Name;
            Connections = new List<Connection>();

        }
        public Guid ID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string Category { get; set; }
        private IList<Connection> Connections { get; set; }
    }
}
