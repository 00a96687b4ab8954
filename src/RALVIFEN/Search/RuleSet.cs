using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using RalroRex;
using System.Collections;
using System.Data;

namespace RALVIFEN.Search
{
    /// <summary>
    /// A named rule set: rules on members of the type named by DataType, joined by RulesOperator,
    /// stored as one row in a "RuleSets" table.
    /// </summary>
    public class RuleSet : IDataTable
    {
        public RuleSet() {
            Rules = new List<SearchRule>();
            // New sets default to joining rules with AND; ValidateRules below lets a value through
            // when any rule passes under OR, and only when every rule passes otherwise.
            RulesOperator = "AND";
        }

        [Key]
        [Editable(false)]
        public System.Guid RuleSetID { get; set; }
        [Editable(false)]
        public System.Guid? RuleFamilyID { get; set; }
        public string Name { get; set; }
        public string Description { get; set; }
        public string DataType { get; set; }

        public IList<SearchRule> Rules { get; set; }
        public string RulesOperator { get; set; }

        /// <summary>
        /// True when RulesOperator is OR (in any case): a value then needs to pass only one rule.
        /// </summary>
        protected bool RulesJoinedWithOr => "OR".Equals(RulesOperator, StringComparison.OrdinalIgnoreCase);

        public void AddRule(SearchRule rule)
        {
            Rules.Add(rule);
        }

        /// <summary>
        /// Each compiled rule is invoked dynamically on each value, so a rule not callable with
        /// that value fails at run time, not compile time. An empty CompiledRules list passes every
        /// value under AND and none under OR.
        /// </summary>
        public IList ValidateRules(List<object> CompiledRules, IList values)
        {
            // Create a collection to hold the results
            IList validatedValues = new List<object>();
            // Iterate through the list provided
            foreach (var value in values)
            {
                if (RulesJoinedWithOr
                    ? CompiledRules.Any(rule => ((dynamic)rule)((dynamic)value))
                    : CompiledRules.All(rule => ((dynamic)rule)((dynamic)value)))
                    validatedValues.Add(value);
            }
            return validatedValues;
        }

        /// <summary>
        /// True only when DataType resolves to a type through TypesFactory and at least one rule
        /// exists.
        /// </summary>
        public bool ValidateRulset()
        {
            bool ret = true;
            if (this != null && !String.IsNullOrWhiteSpace(this.DataType))
            {
                Type type = TypesFactory.ResolveType(this.DataType);
                if (type == null)
                    ret = false;
            }
            else
            {
                ret = false;
            }
            // Rules is read here without a null check; the constructor sets it, but a caller
            // assigning null would throw.
            if (Rules.Count <= 0) return false;
            return ret;
        }

        /// <summary>
        /// Builds a one-row table (or only the schema when IncludeData is false) whose column names
        /// must match those read back by FromDataRow.
        /// </summary>
        public DataTable ToDataTable(bool IncludeData = true)
        {

            // Create the RuleSet DataTable
            DataTable dtRuleSet = new DataTable();
            dtRuleSet.TableName = "RuleSets";

            // Create the RuleSetID Column
            DataColumn[] column_0_Array = new DataColumn[1];
            DataColumn column_0 = new DataColumn();
            column_0.DataType = typeof(Guid);
            column_0.ColumnName = "RuleSetID";
            dtRuleSet.Columns.Add(column_0);
            column_0_Array[0] = column_0;

            // Create the RuleFamilyID Column
            DataColumn column_1 = new DataColumn();
            column_1.DataType = typeof(Guid);
            column_1.ColumnName = "RuleFamilyID";
            dtRuleSet.Columns.Add(column_1);

            // Create the Name Column
            DataColumn column_2 = new DataColumn();
            column_2.MaxLength = 100;
            column_2.DataType = typeof(String);
            column_2.ColumnName = "Name";
            dtRuleSet.Columns.Add(column_2);

            // Create the Description Column
            DataColumn column_3 = new DataColumn();
            column_3.AutoIncrement = true;
            column_3.DataType = typeof(String);
            column_3.ColumnName = "Description";
            dtRuleSet.Columns.Add(column_3);

            // Create the DataType Column
            DataColumn column_4 = new DataColumn();
            column_4.MaxLength = 100;
            column_4.DataType = typeof(String);
            column_4.ColumnName = "DataType";
            dtRuleSet.Columns.Add(column_4);

            // Create the RulesOperator Column
            DataColumn column_5 = new DataColumn();
            column_5.MaxLength = 5;
            column_5.AutoIncrement = true;
            column_5.DataType = typeof(String);
            column_5.ColumnName = "RulesOperator";
            dtRuleSet.Columns.Add(column_5);

            if (IncludeData)
            {
                // Now ad the row data
                DataRow row = dtRuleSet.NewRow();
                // Assigns a new ID on first export, so exporting changes this instance and later
                // exports reuse the same ID.
                if (this.RuleSetID == Guid.Empty) this.RuleSetID = Guid.NewGuid();

                row["RuleSetID"] = this.RuleSetID;
                // A null RuleFamilyID becomes DBNull in the row.
                row["RuleFamilyID"] = (object)this.RuleFamilyID ?? DBNull.Value;
                row["Name"] = Name;
                row["Description"] = this.Description;
                row["DataType"] = this.DataType;
                row["RulesOperator"] = this.RulesOperator;

                dtRuleSet.Rows.Add(row);
            }
            return dtRuleSet;
        }

        /// <summary>
        /// Reverses ToDataTable. A DBNull RuleFamilyID reads back as a null family.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            this.RuleSetID = Guid.Parse(row["RuleSetID"].ToString());
            this.RuleFamilyID = row.IsNull("RuleFamilyID") ? (Guid?)null : Guid.Parse(row["RuleFamilyID"].ToString());
            this.Name = row["Name"].ToString();
            this.Description = row["Description"].ToString();
            this.DataType = row["DataType"].ToString();
            // Older tables may lack RulesOperator; these load with an empty operator rather than
            // the constructor's AND.
            this.RulesOperator = row.Table.Columns.Contains("RulesOperator") ? row["RulesOperator"].ToString() : String.Empty;
            return this;
        }

        /// <summary>
        /// One table for the set plus one "SearchRules" table with a row per rule, in rule order.
        /// </summary>
        public DataSet ToDataSet(bool IncludeData = true)
        {
            // Create a new system
            DataSet ruleSetDataSet = new DataSet("RuleSet");
            // Get this rule set's datatable
            ruleSetDataSet.Tables.Add(this.ToDataTable(IncludeData));

            // Now the rules datatable
            foreach (var rule in this.Rules)
                ruleSetDataSet.Merge(rule.ToDataTable(IncludeData));

            return ruleSetDataSet;
        }
    }

    /// <summary>
    /// Typed rule set whose rules compile to predicates over T.
    /// </summary>
    public class RuleSet<T> : RuleSet, IDataTable
    {
        /// <summary>
        /// Compiles all the rules in a given rule set and load them into a list
        /// </summary>
        /// <returns>Array of type list containing the compiled rules</returns>
        public Func<T, bool>[] CompileRules()
        {
            return RALVIFEN.Search.RuleEngine.CombineRules<T>(this.Rules.ToArray());
        }

        /// <summary>
        /// Validates a the values (IList) against the rules contained in this instance 
        /// </summary>
        /// <param name="values">A generic list containing dynamic values</param>
        /// <returns>A generic list containing items of matching type T</returns>
        public IList<T> ValidateRules(IList values)
        {
            Func<T, bool>[] rules = this.CompileRules();
            // Under OR a value passes when any rule does, as in RuleSet.ValidateRules.
            return RALVIFEN.Search.RuleEngine.ValidateRules<T>(values, RulesJoinedWithOr
                ? new Func<T, bool>[] { value => rules.Any(rule => rule(value)) } : rules);
        }

    }
}
