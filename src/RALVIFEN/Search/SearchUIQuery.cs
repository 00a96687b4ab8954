/*
 * Holds a saved search query (name, group, description, query text, a vendor flag and an optional
 * profile) and maps it to and from a one-row "SearchUIQueries" DataTable. ToDataTable assigns a
 * QueryID when none is set and writes the columns that FromDataRow reads back by name, so the two
 * methods must change together.
 */
using System;
using RalroRex;
using System.ComponentModel.DataAnnotations;
using System.Data;

namespace RALVIFEN.Search
{
    public class SearchUIQuery : IDataTable
    {

        public SearchUIQuery() { }

        /// <summary>
        /// QueryID is left as Guid.Empty and ProfileId as null. The parameter order differs from
        /// the column order: description comes before name.
        /// </summary>
        public SearchUIQuery(String pQueryDescription, String pQueryName, String pQueryGroup, String pQuery, Boolean pIsVendorQuery)
        {
            this.QueryDescription = pQueryDescription;
            this.QueryName = pQueryName;
            this.QueryGroup = pQueryGroup;
            this.Query = pQuery;
            this.IsVendorQuery = pIsVendorQuery;
        }

        [Key]
        [Editable(false)]
        public System.Guid QueryID { get; set; }
        public String QueryDescription { get; set; }
        public String QueryGroup { get; set; }
        public String Query { get; set; }
        public String QueryName { get; set; }
        public bool IsVendorQuery { get; set; }
        public Guid? ProfileId { get; set; }

        /// <summary>
        /// Builds seven columns whatever IncludeData is. With false, the table has the schema and
        /// no rows.
        /// </summary>
        public DataTable ToDataTable(bool IncludeData = true)
        {
            // Create the SearchUIQueries DataTable
            DataTable searchUIDataTable = new DataTable();
            searchUIDataTable.TableName = "SearchUIQueries";

            // Create the QueryID Column
            DataColumn[] column_0_Array = new DataColumn[1];
            DataColumn column_0 = new DataColumn();
            column_0.DataType = typeof(Guid);
            column_0.ColumnName = "QueryID";
            searchUIDataTable.Columns.Add(column_0);
            column_0_Array[0] = column_0;

            // Create the QueryName Column
            DataColumn column_1 = new DataColumn();
            // QueryName and QueryDescription are capped at 200 characters and QueryGroup at 60. A
            // longer value throws ArgumentException when assigned to the row, while Query has no
            // MaxLength and takes any length.
            column_1.MaxLength = 200;
            column_1.DataType = typeof(System.String);
            column_1.ColumnName = "QueryName";
            searchUIDataTable.Columns.Add(column_1);

            // Create the QueryDescription Column
            DataColumn column_2 = new DataColumn();
            column_2.MaxLength = 200;
            column_2.DataType = typeof(System.String);
            column_2.ColumnName = "QueryDescription";
            searchUIDataTable.Columns.Add(column_2);
    
            // Create the QueryGroup Column
            DataColumn column_4 = new DataColumn();
            column_4.MaxLength = 60;
            column_4.DataType = typeof(System.String);
            column_4.ColumnName = "QueryGroup";
            searchUIDataTable.Columns.Add(column_4);

            // Create the Query Column
            DataColumn column_5 = new DataColumn();
            column_5.DataType = typeof(System.String);
            column_5.ColumnName = "Query";
            searchUIDataTable.Columns.Add(column_5);

            // Create the IsVendorQuery Column
            DataColumn column_6 = new DataColumn();
            column_6.DataType = typeof(System.Boolean);
            column_6.ColumnName = "IsVendorQuery";
            searchUIDataTable.Columns.Add(column_6);


            DataColumn column_7 = new DataColumn();
            column_7.DataType = typeof(System.Guid);
            column_7.ColumnName = "ProfileId";
            searchUIDataTable.Columns.Add(column_7);

            if (IncludeData)
            {
                // Now add the data to this instance
                DataRow row = searchUIDataTable.NewRow();
                // The generated QueryID is stored on this instance, so exporting the same query
                // twice yields the same key.
                if (this.QueryID == Guid.Empty) this.QueryID = Guid.NewGuid();

                row["QueryID"] = QueryID;
                row["QueryDescription"] = QueryDescription;
                row["QueryName"] = QueryName;
                row["QueryGroup"] = QueryGroup;
                row["Query"] = Query;
                row["IsVendorQuery"] = IsVendorQuery;
                // A null ProfileId is stored as DBNull, which FromDataRow then skips.
                row["ProfileId"] = (object)ProfileId ?? DBNull.Value;
                
                searchUIDataTable.Rows.Add(row);
            }
            return searchUIDataTable;
        }

        public object FromDataRow(DataRow row)
        {
            // Guid.Parse throws FormatException if the QueryID cell is DBNull or is not Guid text.
            this.QueryID = Guid.Parse(row["QueryID"].ToString());
            this.QueryDescription = row["QueryDescription"].ToString();
            this.QueryName = row["QueryName"].ToString();
            this.QueryGroup = row["QueryGroup"].ToString();
            this.Query = row["Query"].ToString();
            // bool.Parse accepts "True" or "False" in any case, as Boolean.ToString writes them. A
            // DBNull cell reads as "" and throws FormatException.
            this.IsVendorQuery = bool.Parse(row["IsVendorQuery"].ToString());
            // A DBNull ProfileId leaves the ProfileId already on this instance as it is, and only
            // a Guid value replaces it.
            if (row["ProfileId"] != null && row["ProfileId"] != DBNull.Value)
            {
                this.ProfileId = Guid.Parse(row["ProfileId"].ToString());
            }
            return this;
        }
    }
}
