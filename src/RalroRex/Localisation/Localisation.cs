/*
 * Holds one translated string, identified by language and key within a section, and converts it to
 * and from a single-row DataTable named "Localisations". ToDataTable builds four string columns
 * whose limits follow the attribute limits, and sets Language and Key as the composite primary
 * key. It adds the entity's row only when IncludeData is true, so the result can also serve as an
 * empty schema. FromDataRow reads the same column names back into this instance and returns it.
 */
using System;
using System.ComponentModel.DataAnnotations;
using System.Data;

namespace RalroRex.Localisation
{
    public class Localisation : IDataTable
    {
        [Key]
        [MaxLength(40), MinLength(1)]
        public string Language { get; set; }
        
        [MaxLength(40), MinLength(1)]
        public string Section { get; set; }
        
        [Key]
        [MaxLength(80), MinLength(1)]
        public string Key { get; set; }
        
        [MaxLength(500), MinLength(1)]
        public string Value { get; set; }

        public DataTable ToDataTable(bool IncludeData = true)
        {
            DataTable oDataTable = new DataTable();
            oDataTable.TableName = "Localisations";

            // data table needs to be an exact copy of the class - so we can do a spritzer on it and 
            // just run out to SQLite
            DataColumn[] Key = new DataColumn[2];
            
            DataColumn oDataColumn = new DataColumn();
            // The 40 and 80 column limits mirror the MaxLength attributes; setting a longer string
            // in the row throws.
            oDataColumn.MaxLength = 40;
            oDataColumn.DataType = System.Type.GetType("System.String");
            oDataColumn.ColumnName = "Language";
            oDataTable.Columns.Add(oDataColumn);
            Key[0] = oDataColumn;

            oDataColumn = new DataColumn();
            oDataColumn.MaxLength = 40;
            oDataColumn.DataType = System.Type.GetType("System.String");
            oDataColumn.ColumnName = "Section";
            oDataTable.Columns.Add(oDataColumn);
            
            oDataColumn = new DataColumn();
            oDataColumn.MaxLength = 80;
            oDataColumn.DataType = System.Type.GetType("System.String");
            oDataColumn.ColumnName = "Key";
            oDataTable.Columns.Add(oDataColumn);
            Key[1] = oDataColumn;

            oDataColumn = new DataColumn();
            // A MaxLength of -1 leaves this column without a length limit, unlike the 500 on the
            // Value attribute.
            oDataColumn.MaxLength = -1;
            oDataColumn.DataType = System.Type.GetType("System.String");
            oDataColumn.ColumnName = "Value";
            oDataTable.Columns.Add(oDataColumn);

            // With Language and Key as the primary key, a second row with the same pair is
            // rejected even when its Section differs. Key columns also reject null.
            oDataTable.PrimaryKey = Key;
            // Create a new DataRow.
            if (IncludeData)
            {
                DataRow oDataRow;
                oDataRow = oDataTable.NewRow();
                oDataRow["Language"] = this.Language;
                oDataRow["Section"] = this.Section;
                oDataRow["Key"] = this.Key;
                oDataRow["Value"] = this.Value;

                // Add the row to the DataRowCollection.
                oDataTable.Rows.Add(oDataRow);
            }

            return oDataTable;
        }

        public object FromDataRow(DataRow row)
        {
            this.Language = row["Language"].ToString();
            this.Section = row["Section"].ToString();
            this.Key = row["Key"].ToString();
            // A DBNull field's ToString gives an empty string, so missing values come back as ""
            // rather than null.
            this.Value = row["Value"].ToString();

            return this;
        }

        public override string ToString()
        {
            // Example: "en : Title -> Hello". Section is left out.
            return Language + " : " + this.Key + " -> " + this.Value;
        }
    }
}
