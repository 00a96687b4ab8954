/*
 * Describes a process data source that points at a NativeView in a Cube, with the same structure
 * as SubsetDataSource. DataSourceLocation links to the Cube through DatasourceLocationParent, and
 * DataSource links to the view through ProcessDataSourceLocationRelationship. Each getter returns
 * the first match or null. Links are created only through the property setters.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Linq;
using RalroRex;

using Fenletia.Connections;


namespace TM1
{
    [CoreClassObject(PersistObject = true, IsSearchable = false)]
    public class ViewDataSource : xObject, IProcessDataSource, IDataSourceLocation
    {
        public ViewDataSource() : base() { }

        public ViewDataSource(string pName, string pType) : base() 
        {
            this.Name = pName;
            this.Type = pType;
        }
        public ViewDataSource(xContext Model) : base(Model) { }


        public object DataSourceLocation
        {
            get
            {
                // Matches DatasourceLocationParent links whose source is exactly a ViewDataSource
                // and casts the target to Cube. A non-Cube target throws InvalidCastException when
                // read.
                return this.Relationships.Where(d => d.Source.GetType() == typeof(ViewDataSource) && d.GetType() == typeof(DatasourceLocationParent)).Select(d => (Cube)d.Target).FirstOrDefault();
            }
            set
            {
                // Passing anything other than a Cube throws before a link is created.
                base.AddRelationship(typeof(DatasourceLocationParent), (Cube)value);
            }
        }

        public object DataSource
        {
            get
            {
                // Only targets that are exactly NativeView count, so a link to another view type
                // is ignored here.
                return this.Relationships.Where(d => d.Target.GetType() == typeof(NativeView) && d.GetType() == typeof(ProcessDataSourceLocationRelationship)).Select(d => d.Target).Cast<NativeView>().FirstOrDefault();
            }
            set
            {
                base.AddRelationship(typeof(ProcessDataSourceLocationRelationship), (NativeView)value);
            }
        }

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
