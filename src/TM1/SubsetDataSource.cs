/*
 * Describes a process data source that points at a Subset of a Dimension through two relationship
 * kinds. DataSourceLocation uses a DatasourceLocationParent link to a Dimension. DataSource uses a
 * ProcessDataSourceLocationRelationship link to a Subset. SetSubset looks up the dimension by name
 * in the context, gets the subset from it, and creates the second link. Each getter returns the
 * first matching link's target, or null if there is none.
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
    public class SubsetDataSource : xObject, IProcessDataSource, IDataSourceLocation
    {
        public SubsetDataSource() : base() { }
        public SubsetDataSource(string pName, string pType) : base()
        {
            this.Name = pName;
            this.Type = pType;
        }
        public SubsetDataSource(xContext Model) : base(Model) { }


        public object DataSourceLocation
        {
            get
            {
               // Matches any DatasourceLocationParent link whose source is exactly a
               // SubsetDataSource and casts its target to Dimension. A target of another type
               // throws InvalidCastException on read.
               return this.Relationships.Where(d => d.Source.GetType() == typeof(SubsetDataSource) && d.GetType() == typeof(DatasourceLocationParent)).Select(d => (Dimension)d.Target).FirstOrDefault();
            }
            set
            {
                // The value is cast to Dimension, so any other type throws before a link is added.
                base.AddRelationship(typeof(DatasourceLocationParent), (Dimension)value);
            }
        }

        public object DataSource
        {
            get
            {
                // Only targets whose runtime type is exactly Subset match, and the first such link
                // wins.
                return this.Relationships.Where(d => d.Target.GetType() == typeof(Subset) && d.GetType() == typeof(ProcessDataSourceLocationRelationship)).Select(d => d.Target).Cast<Subset>().FirstOrDefault();
            }
            set
            {
                base.AddRelationship(typeof(ProcessDataSourceLocationRelationship), (Subset)value);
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


        public Subset SetSubset(string DimensionName, string SubsetName)
        {
            // A blank dimension name or subset name returns null without touching any links.
            if (!string.IsNullOrWhiteSpace(DimensionName) && !string.IsNullOrWhiteSpace(SubsetName))
            {
                // An unknown dimension name makes the method return null, and no link is added.
                Dimension objDim = base.Context.GetObject<Dimension>(DimensionName);

                if (objDim != null)
                {
                    // The subset is taken from the dimension object, and the link runs from this
                    // data source to that result, which is what DataSource then returns.
                    Subset objView = objDim.GetSubset(SubsetName);

                    base.AddRelationship(typeof(ProcessDataSourceLocationRelationship), objView);

                    return objView;
                }
                else
                    return null;
            }
            else
                return null;
        }

        public override IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
        {
            throw new NotImplementedException();
        }

    }
}
