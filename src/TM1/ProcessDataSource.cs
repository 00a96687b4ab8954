/*
 * Models a process's data source as a persisted object whose actual source is not held in a field
 * but found among its relationships. The View, Subset, OdbcSource and TextSource getters each look
 * for a location relationship pointing at an object of one exact type, and DataSource returns the
 * first of them that is present. SetSubset creates such a link by resolving a dimension and subset
 * by name through Context. Settings such as Type, SourceQuery and Username live in the base
 * object's keyed data store.
 */
using System;
using System.Linq;
using System.Xml.Serialization;
using RalroRex;
using System.Collections.Generic;

namespace TM1
{
	[Serializable()]
	[CoreClassObject(PersistObject = true, IsSearchable = false)]
	public class ProcessDataSource : xObject
	{
		public ProcessDataSource() : base() { }

		public ProcessDataSource(string Name, string Type = "") : base()
		{
			this.Name = Name;
			this.Type = Type;
		}

		public NativeView View
		{
			get 
			{
				// Both checks use exact GetType equality, so a target or relationship of a derived
				// type is not matched. With several matching links, the first in Relationships
				// wins; with none, the result is null.
				return base.Relationships.Where(d => d.Target.GetType() == typeof(NativeView) && d.GetType() == typeof(ProcessDataSourceLocationRelationship)).Select(d => d.Target).Cast<NativeView>().FirstOrDefault();
			}
		}

		public Subset Subset
		{
			get 
			{
				return base.Relationships.Where(d => d.Target.GetType() == typeof(Subset) && d.GetType() == typeof(ProcessDataSourceLocationRelationship)).Select(d => d.Target).Cast<Subset>().FirstOrDefault();
			}
		}

		public OdbcDataSource OdbcSource
		{
			get
			{
				return base.Relationships.Where(d => d.Target.GetType() == typeof(OdbcDataSource) && d.GetType() == typeof(ProcessDataSourceLocationRelationship)).Select(d => d.Target).Cast<OdbcDataSource>().FirstOrDefault();
			}
		}

		public TextDataSource TextSource
		{
			get 
			{
				return base.Relationships.Where(d => d.Target.GetType() == typeof(TextDataSource) && d.GetType() == typeof(ProcessDataSourceLocationRelationship)).Select(d => d.Target).Cast<TextDataSource>().FirstOrDefault();
			}
		}

		public xObject DataSource
		{
			get
			{
				// The sources are checked in a fixed order, so an object linked to both a view and
				// a subset reports the view. Each getter rescans Relationships, so one call can
				// scan up to four times.
				if (View != null)
					return View;
				else if (Subset != null)
					return Subset;
				else if (OdbcSource != null)
					return OdbcSource;
				else if (TextSource != null)
					return TextSource;
				else
					return null;
			}
		}

		public xObject DataSourceLocation
		{
			get
			{
				// Unlike the getters above, this filters on the relationship's source and a
				// DatasourceLocationParent link, and returns the target untyped.
				return base.Relationships.Where(d => d.Source.GetType() == typeof(ProcessDataSource) && d.GetType() == typeof(DatasourceLocationParent)).Select(d => d.Target).FirstOrDefault();
			}
		}


		#region Properties

		[CoreDefault(Order = 1)]
		public new string Name
		{
			get { return base.Name; }
			set { base.Name = value; }
		}

		[CoreDefault(Order = 2)]
		public string Type
		{
			get { return base.ValueString("Type"); }
			set { this.SetData("Type", value); }
		}

		[CoreDefault(Order = 3)]
		public string SourceQuery
		{
			get { return base.ValueString("SourceQuery"); }
			set { this.SetData("SourceQuery", value); }
		}

		[CoreDefault(Order = 5)]
		public string Username
		{
			get { return base.ValueString("Username"); }
			set { this.SetData("Username", value);}
		}

		#endregion


		public override string ContextNodeStyle
		{
			get
			{
				// A null, empty or whitespace-only stored style falls back to the fixed default,
				// so assigning an empty string makes the getter return the default again.
				return string.IsNullOrWhiteSpace(base.ContextNodeStyle) ? "shape=\"box3d\",color=\"black\",fillcolor=\"lightgrey\",style=\"filled\",fontsize=8,fontname=\"verdana\"" : base.ContextNodeStyle;
			}
			set
			{
				base.ContextNodeStyle = value;
			}
		}

		public override string ObjectStyle
		{
			get
			{
				return string.IsNullOrWhiteSpace(base.ObjectStyle) ? "shape=\"ellipse\",color=\"black\",fillcolor=\"white\",style=\"solid\",fontsize=8,fontname=\"verdana\"" : base.ObjectStyle;
			}
			set
			{
				base.ObjectStyle = value;
			}
		}


		public override System.Collections.Generic.IList<xRelationship> GetRelationshipsWithCustomSerialisationRules()
		{
			throw new NotImplementedException();
		}

		public Subset SetSubset(string DimensionName, string SubsetName)
		{
			// Returns null without adding a link when either name is blank or Context has no
			// dimension with that name.
			if(!string.IsNullOrWhiteSpace(DimensionName) && !string.IsNullOrWhiteSpace(SubsetName))
			{
				var d = Context.GetObject<Dimension>(DimensionName);
				if (d != null)
				{
					var s = d.GetSubset(SubsetName);
					AddRelationship(typeof(ProcessDataSourceLocationRelationship), s);
					
					return s;
				}
				else
				{
					return null;
				}
			}
			else
			{
				return null;
			}
		}

		public override string ToString()
		{
			return Name;
		}

	}
	
}
