/*
 * Holds a deployment package's header fields and its list of deployment items, and converts them
 * to and from ADO.NET DataTable, DataRow and DataSet form. ToDataTable builds the package table
 * schema keyed on PackageID. ToDataRow fills a row for an existing table, and ToDataSet joins one
 * package table with a table of rows built by each DeploymentItem. FromDataRow reads a row back
 * into the same object; DeploymentPackageCount also reads an item count and tolerates more missing
 * columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Data;
using FileReader;
using RalroRex;

namespace FenleTia.Deployment.TM1
{
	/// <summary>
	/// Represents a Deployment Package
	/// </summary>
	public class DeploymentPackage: IDeploymentPackage, IDataTable, IDataSet
	{
		public DeploymentPackage()
		{
            // The list starts empty, so AddDeploymentItem and ToDataSet work on a new package
            // without a null check.
            DeploymentItems = new List<IDeploymentItem>();
		}

		public Guid PackageID { get; set; }
		public string Status { get; set; }
		public string Description { get; set; }

        public string ContentType { get; set;}
        
        public string Author { get; set; }
		public DateTime CreateDate { get; set; }

        
        public string TargetEnvironment { get; set; }
        public Guid ConnectionID {get;set;} //Used to store the source connection


		public IList<IDeploymentItem> DeploymentItems { get; set; }


		public void AddDeploymentItem(IDeploymentItem Item)
		{
			DeploymentItems.Add(Item);
		}

		/// <summary>
		/// Converts the DeploymentPackage object
		/// </summary>
		/// <returns></returns>
		public DataTable ToDataTable(bool IncludeData = true)
		{
			DataTable dt = new DataTable();
			dt.TableName = "DeploymentPackage";
			DataColumn[] pkColumn = new DataColumn[1];

			DataColumn PackageID = new DataColumn();
			PackageID.DataType = typeof(Guid);
			PackageID.ColumnName = "PackageID";
			dt.Columns.Add(PackageID);
			pkColumn[0] = PackageID;

			DataColumn Status = new DataColumn();
			Status.MaxLength = 40;
			Status.DataType = typeof(String);
			Status.ColumnName = "Status";
			dt.Columns.Add(Status);

			DataColumn Desc = new DataColumn();
			Desc.MaxLength = 500;
			Desc.DataType = typeof(String);
			Desc.ColumnName = "Description";
			dt.Columns.Add(Desc);


            DataColumn ContentType = new DataColumn();
			ContentType.MaxLength = 50;
			ContentType.DataType = typeof(String);
			ContentType.ColumnName = "ContentType";
			dt.Columns.Add(ContentType);

             DataColumn Author = new DataColumn();
			Author.MaxLength = 40;
			Author.DataType = typeof(String);
			Author.ColumnName = "Author";
			dt.Columns.Add(Author);

			DataColumn CreateDate = new DataColumn();
			CreateDate.DataType = typeof(DateTime);
			CreateDate.ColumnName = "CreateDate";
			dt.Columns.Add(CreateDate);

            DataColumn ConnectionID = new DataColumn();
			ConnectionID.DataType = typeof(Guid);
			ConnectionID.ColumnName = "ConnectionID";
			dt.Columns.Add(ConnectionID);

		
			// PackageID is the only key column, so the table holds at most one row per package ID.
			dt.PrimaryKey = pkColumn;



		
			if (IncludeData)
			{
				DataRow r = dt.NewRow();

                // An empty ID is replaced with a new GUID and stored back on the object, so the
                // caller sees the generated ID and later calls reuse it.
                if (this.PackageID == Guid.Empty)
                    this.PackageID = Guid.NewGuid();
                
				r["PackageID"] = this.PackageID;
				r["Status"] = this.Status;
				r["Description"] = this.Description;
				r["ContentType"] = this.ContentType;
                r["Author"] = this.Author;
				// The row gets the current UTC time, not the CreateDate property.
				r["CreateDate"] = DateTime.UtcNow;
				r["ConnectionID"] = this.ConnectionID;
				dt.Rows.Add(r);
			}

			return dt;
		}


		/// <summary>
		/// Creates a DeploymentPackage object from a DataRow.
		/// </summary>
		/// <param name="row"></param>
		/// <returns></returns>
		public virtual object FromDataRow(DataRow row)
		{
			// PackageID, CreateDate and ConnectionID columns must exist and parse, or this throws.
			// The text columns fall back to an empty string when absent, and a DBNull value also
			// turns into an empty string through ToString.
			this.PackageID = Guid.Parse(row["PackageID"].ToString());
			this.Status = row.Table.Columns.Contains("Status") ? row["Status"].ToString() :  string.Empty;
			this.Description = row.Table.Columns.Contains("Description") ? row["Description"].ToString() : string.Empty;
            this.Author = row.Table.Columns.Contains("Author") ? row["Author"].ToString() : string.Empty;
            this.ContentType = row.Table.Columns.Contains("ContentType") ? row["ContentType"].ToString() : string.Empty;
            this.ConnectionID = Guid.Parse(row["ConnectionID"].ToString());

			// The value is read through its string form, which is parsed with the current culture.
			this.CreateDate = DateTime.Parse(row["CreateDate"].ToString());
			this.ConnectionID = Guid.Parse(row["ConnectionID"].ToString());

			return this;
		}

		public DataRow ToDataRow(DataTable table)
		{
			// The row only takes the table's schema; the caller must still add it to table.Rows.
			DataRow r = table.NewRow();
            if (this.PackageID == Guid.Empty)
			this.PackageID = Guid.NewGuid();

			r["PackageID"] = this.PackageID;
			r["Status"] = this.Status;
			r["Description"] = this.Description;
			// ContentType is written only when the table has that column; a missing column among
			// the others throws.
			if (table.Columns.Contains("ContentType"))
				r["ContentType"] = this.ContentType;
            r["Author"] = this.Author;
            r["ConnectionID"] = this.ConnectionID;
			r["CreateDate"] = DateTime.UtcNow;

			return r;
			
		}


		public DataSet ToDataSet(bool IncludeData = true)
		{
			DataSet ds = new DataSet();

			ds.Tables.Add(ToDataTable(true));

			// A schema-only item table is built, and then each item fills and appends its own row.
			DataTable items = new DeploymentItem().ToDataTable(false);
			//Add the items
			foreach (DeploymentItem item in this.DeploymentItems)
			{
				
				// The foreach casts every item to DeploymentItem, so any other IDeploymentItem in
				// the list throws InvalidCastException.
				items.Rows.Add(item.ToDataRow(items));
			}

			ds.Tables.Add(items);

			return ds;
		}

		public virtual object FromDataSet(DataSet DataSet)
		{
			throw new NotImplementedException();
		}
		
	}

	public class DeploymentPackageCount :DeploymentPackage
	{
		public int DeploymentItemCount { get; set; }

		public override object FromDataRow(DataRow row)
		{
			// ContentType is not read here, and a missing ItemCount column gives 0.
			base.PackageID = Guid.Parse(row["PackageID"].ToString());
			base.Status = row.Table.Columns.Contains("Status") ? row["Status"].ToString() : string.Empty;
			base.Description = row.Table.Columns.Contains("Description") ? row["Description"].ToString() : string.Empty;
            base.Author = row.Table.Columns.Contains("Author") ? row["Author"].ToString() : string.Empty;

			base.CreateDate = DateTime.Parse(row["CreateDate"].ToString());
            // The cast unboxes, so ItemCount must hold an Int32; a DBNull or another numeric type
            // throws.
            this.DeploymentItemCount = row.Table.Columns.Contains("ItemCount") ? (int)row["ItemCount"] : 0;
            // ConnectionID is optional here: a missing column or an empty or DBNull value gives
            // Guid.Empty instead of throwing.
            base.ConnectionID = row.Table.Columns.Contains("ConnectionID") ? (string.IsNullOrEmpty(row["ConnectionID"].ToString()) ? Guid.Empty : Guid.Parse(row["ConnectionID"].ToString())) : Guid.Empty;
			return this;
		}

	
        
	}
}
