/*
 * Holds one clause of a quality rule (scope, criteria, operator and expression) and converts it to
 * and from ADO.NET table form. ToDataTable builds a LogicalClauses schema keyed on ClauseID and,
 * by default, adds one row from the current property values. FromDataRow reads a row with the same
 * column names back into this instance.
 */
using System;
using System.Data;

namespace DordaTix.Data_Model.QualityRules {
    public class LogicalClause
    {
        public LogicalClause()
        {
        }

        [System.ComponentModel.DataAnnotations.Key]
        public Guid ClauseID { get; set; }
        public string Scope { get; set; }
        public string Criteria { get; set; }
        public string Operator { get; set; }
        public string Expression { get; set; }
        public DateTime CreateDate { get; set; }
        
        public DataTable ToDataTable(bool IncludeData = true)
        {
            var dt = new DataTable();
            dt.TableName = "LogicalClauses";

            var dcC1 = new DataColumn();
            dcC1.DataType = typeof(Guid);
            dcC1.ColumnName = nameof(ClauseID);
            dt.Columns.Add(dcC1);

            var pk = new DataColumn[] { dcC1};
            
            var dcS = new DataColumn();
            // The DataTable enforces MaxLength, so storing a Scope longer than 40 characters
            // throws ArgumentException. The same holds for Criteria above 100 and for Operator and
            // Expression above 80.
            dcS.MaxLength = 40;
            dcS.DataType = typeof(string);
            dcS.ColumnName = nameof(Scope);
            dt.Columns.Add(dcS);
            
            var dcC = new DataColumn();
            dcC.MaxLength = 100;
            dcC.DataType = typeof(string);
            dcC.ColumnName = nameof(Criteria);
            dt.Columns.Add(dcC);
            
            var dcO = new DataColumn();
            dcO.MaxLength = 80;
            dcO.DataType = typeof(string);
            dcO.ColumnName = nameof(Operator);
            dt.Columns.Add(dcO);
            
            var dcE = new DataColumn();
            dcE.MaxLength = 80;
            dcE.DataType = typeof(string);
            dcE.ColumnName = nameof(Expression);
            dt.Columns.Add(dcE);
            
            var dcD = new DataColumn();
            dcD.DataType = typeof(DateTime);
            dcD.ColumnName = nameof(CreateDate);
            dt.Columns.Add(dcD);

            dt.PrimaryKey = pk;

            if (IncludeData == true)
            {
                DataRow dr = dt.NewRow();
                // An empty ClauseID gets a fresh Guid in the row only. The property keeps
                // Guid.Empty, so the generated key cannot be read back from this object.
                dr[nameof(ClauseID)] = ClauseID == Guid.Empty ? Guid.NewGuid() : ClauseID;
                dr[nameof(Scope)] = Scope;
                dr[nameof(Criteria)] = Criteria;
                dr[nameof(Operator)] = Operator;
                dr[nameof(Expression)] = Expression;
                // The row's CreateDate is always the local time of this call, not the CreateDate
                // property.
                dr[nameof(CreateDate)] = DateTime.Now;
                
                dt.Rows.Add(dr);
            }


            return dt;
        }

        /// <summary>
        /// Every value is read through ToString. A DBNull string column therefore becomes an empty
        /// string, while a DBNull ClauseID or CreateDate makes Guid.Parse or DateTime.Parse throw
        /// FormatException. DateTime.Parse uses the current culture. The method returns this same
        /// instance, typed as object.
        /// </summary>
        public object FromDataRow(DataRow row)
        {
            ClauseID = Guid.Parse(row[nameof(ClauseID)].ToString());
            Scope = row[nameof(Scope)].ToString();
            Criteria = row[nameof(Criteria)].ToString();
            Operator = row[nameof(Operator)].ToString();
            Expression = row[nameof(Expression)].ToString();
            CreateDate = DateTime.Parse(row[nameof(CreateDate)].ToString());
            return this;
        }

    }
}
