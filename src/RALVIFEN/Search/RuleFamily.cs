/*
 * Holds a named group of RuleSets, together with a description, a recommendation and
 * RuleSetsOperator, and maps itself to and from a single-row ADO.NET DataTable named RuleFamilies.
 * ToDataTable defines five columns and, when asked, fills one row from the scalar properties.
 * FromDataRow reads the same columns back. The RuleSets list and RenderingInDocument take no part
 * in either conversion.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using RalroRex;

namespace RALVIFEN.Search
{
    public class RuleFamily : IDataTable
    {
        /// <summary>
        /// RuleSets starts as an empty list, so AddRuleSet works on a newly constructed instance.
        /// </summary>
        public RuleFamily()
        {
            RuleSets = new List<RuleSet>();
        }

        [Key]
        [Editable(false)]
        public Guid RuleFamilyID { get; set; }

        public string Name { get; set; }

        public string Description { get; set; }

        public string Recomendation { get; set; }

        public IList<RuleSet> RuleSets { get; set; }

        public string RuleSetsOperator { get; set; }

        public bool RenderingInDocument { get; set; }

        public void AddRuleSet(RuleSet RuleSet)
        {
            RuleSets.Add(RuleSet);
        }

        public System.Data.DataTable ToDataTable(bool IncludeData = true)
        {
            // Create new DataTable.
            System.Data.DataTable table = new System.Data.DataTable();
            table.TableName = "RuleFamilies";
            // Declare DataColumn and DataRow variables.


            // Create new DataColumn, set DataType, 
            // ColumnName and add to DataTable.

            System.Data.DataColumn column = new System.Data.DataColumn();
            // GetUnderlyingType returns null for a non-nullable type, so the ?? falls back to the
            // type itself, which is Guid here.
            column.DataType = System.Nullable.GetUnderlyingType(typeof(Guid)) ?? typeof(Guid);
            column.ColumnName = "RuleFamilyID";
            table.Columns.Add(column);
            System.Data.DataColumn[] PrimaryKeyColumnsArray = new System.Data.DataColumn[1];
            PrimaryKeyColumnsArray[0] = column;

            // Create second column.
            column = new System.Data.DataColumn();
            column.MaxLength = 100;
            column.DataType = System.Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            column.ColumnName = "Name";
            table.Columns.Add(column);

            // Create third column.
            column = new System.Data.DataColumn();
            column.AutoIncrement = true;
            column.DataType = System.Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            column.ColumnName = "Description";
            table.Columns.Add(column);

            // Create fourth column.
            column = new System.Data.DataColumn();
            column.AutoIncrement = true;
            column.DataType = System.Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            column.ColumnName = "Recomendation";
            table.Columns.Add(column);

            // Create fifth column.
            column = new System.Data.DataColumn();
            column.MaxLength = 5;
            column.AutoIncrement = true;
            column.DataType = System.Nullable.GetUnderlyingType(typeof(string)) ?? typeof(string);
            column.ColumnName = "RuleSetsOperator";
            table.Columns.Add(column);

            // With IncludeData false, the caller gets only the column schema, with no rows.
            if (IncludeData)
            {

                // Create new DataRow objects and add to DataTable.
                System.Data.DataRow row;
                row = table.NewRow();
                // A missing ID is generated here. Calling ToDataTable therefore also gives the
                // instance a new RuleFamilyID, which later calls reuse.
                if (RuleFamilyID == Guid.Empty)
                    RuleFamilyID = Guid.NewGuid();
                row["RuleFamilyID"] = RuleFamilyID;
                row["Name"] = Name;
                row["Description"] = Description;
                row["Recomendation"] = Recomendation;
                row["RuleSetsOperator"] = RuleSetsOperator;
                table.Rows.Add(row);
            }

            return table;
        }

        public object FromDataRow(System.Data.DataRow row)
        {
            // Guid.Parse throws FormatException if the column text is not a GUID. For the text
            // columns, DBNull.ToString returns an empty string, so null values come back as empty
            // strings.
            RuleFamilyID = Guid.Parse(row["RuleFamilyID"].ToString());
            Name = row["Name"].ToString();
            Description = row["Description"].ToString();
            Recomendation = row["Recomendation"].ToString();
            // RuleSetsOperator is optional in the source table; a table without that column yields
            // an empty string.
            RuleSetsOperator = row.Table.Columns.Contains("RuleSetsOperator") ? row["RuleSetsOperator"].ToString() : string.Empty;
            return this;
        }
    }
}
