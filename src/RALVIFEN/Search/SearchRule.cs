/*
 * Holds one search rule (member name, operator, target value and three flags) and converts it to
 * and from a one-row "SearchRules" DataTable. FromDataRow reads back, by the same names, the
 * columns that ToDataTable writes, so renaming a column in one needs the same change in the other.
 * RuleSet.ToDataSet merges these per-rule tables into a single table for a whole set.
 */
using System;
using RalroRex;
using System.ComponentModel.DataAnnotations;
using System.Data;

namespace RALVIFEN.Search
{
    public class SearchRule : IDataTable
    {
        public SearchRule() { }

        /// <summary>
        /// RuleID and RuleSetID stay Guid.Empty here. RuleID gets a value on the first ToDataTable
        /// call that includes data, and RuleSetID only when the caller sets it.
        /// </summary>
        public SearchRule(String pMemberName, String pOperator, String pTargetValue)
        {
            this.MemberName = pMemberName;
            this.Operator = pOperator;
            this.TargetValue = pTargetValue;
            this.Negated = false;
            this.IsList = false;
            this.IsTag = false;
        }

        [Key]
        [Editable(false)]
        public System.Guid RuleID { get; set; }
        public string RuleName { get; set; }
        [Editable(false)]
        public System.Guid RuleSetID { get; set; }
        public string MemberName { get; set; }
        public string Operator { get; set; }
        public string TargetValue { get; set; }
        public bool Negated { get; set; }
        public bool IsList { get; set; }
        public bool IsTag { get; set; }

        /// <summary>
        /// Builds the full nine-column schema every time. With IncludeData false it returns just
        /// that schema with no rows.
        /// </summary>
        public DataTable ToDataTable(bool IncludeData = true)
        {

            // Create the Rules DataTable
            DataTable ruleDataTable = new DataTable();
            ruleDataTable.TableName = "SearchRules";

            // Create the RuleID Column
            DataColumn[] column_0_Array = new DataColumn[1];
            DataColumn column_0 = new DataColumn();
            column_0.DataType = typeof(Guid);
            column_0.ColumnName = "RuleID";
            ruleDataTable.Columns.Add(column_0);
            column_0_Array[0] = column_0;

            // Create the RuleName Column
            DataColumn column_1 = new DataColumn();
            // DataTable enforces MaxLength on string columns. A RuleName over 100 characters, an
            // Operator over 60 or a TargetValue over 150 throws ArgumentException when the row is
            // filled.
            column_1.MaxLength = 100;
            column_1.DataType = typeof(System.String);
            column_1.ColumnName = "RuleName";
            ruleDataTable.Columns.Add(column_1);

            // Create the RuleSetID Column
            DataColumn column_2 = new DataColumn();
            column_2.DataType = typeof(Guid);
            column_2.ColumnName = "RuleSetID";
            ruleDataTable.Columns.Add(column_2);

            // Create the MemberName Column
            DataColumn column_3 = new DataColumn();
            column_3.AutoIncrement = true;
            column_3.DataType = typeof(System.String);
            column_3.ColumnName = "MemberName";
            ruleDataTable.Columns.Add(column_3);

            // Create the Operator Column
            DataColumn column_4 = new DataColumn();
            column_4.MaxLength = 60;
            column_4.DataType = typeof(System.String);
            column_4.ColumnName = "Operator";
            ruleDataTable.Columns.Add(column_4);

            // Create the TargetValue Column
            DataColumn column_5 = new DataColumn();
            column_5.MaxLength = 150;
            column_5.DataType = typeof(System.String);
            column_5.ColumnName = "TargetValue";
            ruleDataTable.Columns.Add(column_5);

            // Create the Negated Column
            DataColumn column_6 = new DataColumn();
            column_6.DataType = typeof(Boolean);
            column_6.ColumnName = "Negated";
            ruleDataTable.Columns.Add(column_6);

            // Create the IsList Column
            DataColumn column_7 = new DataColumn();
            column_7.DataType = typeof(Boolean);
            column_7.ColumnName = "IsList";
            ruleDataTable.Columns.Add(column_7);

            // Create the IsTag Column
            DataColumn column_8 = new DataColumn();
            column_8.DataType = typeof(Boolean);
            column_8.ColumnName = "IsTag";
            ruleDataTable.Columns.Add(column_8);


            if (IncludeData)
            {
                // Now add the data to this instance
                DataRow row = ruleDataTable.NewRow();
                // Writes the new ID back onto this rule, so repeated calls export the same RuleID
                // instead of a fresh one each time.
                if (this.RuleID == Guid.Empty) this.RuleID = Guid.NewGuid();

                row["RuleID"] = RuleID;
                row["RuleName"] = RuleName;
                // RuleSetID is copied as it is, so a rule never given one exports Guid.Empty.
                row["RuleSetID"] = this.RuleSetID;
                row["MemberName"] = this.MemberName;
                row["Operator"] = this.Operator;
                row["TargetValue"] = this.TargetValue;
                row["Negated"] = this.Negated;
                row["IsList"] = this.IsList;
                row["IsTag"] = this.IsTag;

                ruleDataTable.Rows.Add(row);
            }
            return ruleDataTable;
        }

        public object FromDataRow(DataRow row)
        {
            // Guid.Parse throws FormatException when the RuleID or RuleSetID cell is DBNull or not
            // a Guid, because DBNull.ToString() gives an empty string.
            this.RuleID = Guid.Parse(row["RuleID"].ToString());
            this.RuleName = row["RuleName"].ToString();
            this.RuleSetID = Guid.Parse(row["RuleSetID"].ToString());
            // Text cells holding DBNull read back as empty strings, not null.
            this.MemberName = row["MemberName"].ToString();
            this.Operator = row["Operator"].ToString();
            this.TargetValue = row["TargetValue"].ToString();
            // Convert.ToBoolean throws InvalidCastException on a DBNull cell, so the row must set
            // all three flags.
            this.Negated = Convert.ToBoolean(row["Negated"]);
            this.IsList = Convert.ToBoolean(row["IsList"]);
            this.IsTag = Convert.ToBoolean(row["IsTag"]);
            // Returns this instance, typed as object, after overwriting every field.
            return this;
        }
    }
}
