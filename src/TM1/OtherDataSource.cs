/*
 * Describes a process data source that is neither a view nor a subset. It holds a name, a type, a
 * source query and a username. The name goes to base Name, and the other values go to the keyed
 * data store. Unlike the view and subset data sources, it has no location or data source links.
 */
using System;
using System.Collections.Generic;
using RalroRex;
using Fenletia.Connections;




namespace TM1
{
    [CoreClassObject(PersistObject = true, IsSearchable = false)]
    public class OtherDataSource : xObject, IProcessDataSource
    {
        public OtherDataSource() : base() { }

        public OtherDataSource(xContext Model) : base(Model) { }


        /// <summary>
        /// Reads and writes base.Name, so both properties refer to the same stored value.
        /// </summary>
        public string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [CoreDefault(Order = 2)]
        public string Type
        {
            get { return base.ValueString("Type"); }
            set { base.SetData("Type", value); }
        }

        [CoreDefault(Order = 3)]
        public string SourceQuery
        {
            get { return base.ValueString("SourceQuery"); }
            set { base.SetData("SourceQuery", value); }
        }

        [CoreDefault(Order = 5)]
        public string Username
        {
            get { return base.ValueString("Username"); }
            set { base.SetData("Username", value); }
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }

    }
}
