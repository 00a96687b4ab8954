/*
 * Holds the settings of one ODBC data source as a model object that also acts as an
 * IProcessDataSource. Apart from the inherited name, its values go into the base object's data
 * store through SetData, under the keys Type, SourceQuery and Username.
 */
using System.Collections.Generic;
using RalroRex;

namespace TM1
{
    [CoreClassObject(PersistObject = true, IsSearchable = false)]
    public class OdbcDataSource : xObject, IProcessDataSource
    {
        public OdbcDataSource()
            : base()
        {

        }

        public OdbcDataSource(xContext Model)
            : base(Model)
        {

        }

        /// <summary>
        /// Re-exposes the inherited Name by passing every read and write straight to base.Name, so
        /// it behaves exactly like the base property.
        /// </summary>
        public new string Name
        {
            get { return base.Name; }
            set { base.Name = value; }
        }

        [CoreDefaultAttribute(Order = 2)]
        public string Type
        {
            get { return ValueString(); }
            set { SetData("Type", value); }
        }

        [CoreDefaultAttribute(Order = 3)]
        public string SourceQuery
        {
            get { return ValueString(); }
            set { SetData("SourceQuery", value); }
        }

        [CoreDefaultAttribute(Order = 5)]
        public string Username
        {
            get { return ValueString(); }
            set { SetData("Username", value); }
        }


        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new System.NotImplementedException();
        }
    }
}
