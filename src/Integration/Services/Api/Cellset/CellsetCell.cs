using Integration.Services.Api.Drillthroughs;
using Integration.Services.Api.Members;
using System.Collections.Generic;

namespace Integration.Services.Api.Cellset
{

    /// <summary>
    /// One cell of a cellset; Updateable and Language are typed int although the other flags are
    /// typed bool.
    /// </summary>
    public class CellsetCell : OData
    {
        /// <summary>
        /// Cell Ordinal Position
        /// <see cref="https://www.ibm.com/support/knowledgecenter/en/SSD29G_2.0.0/com.ibm.swg.ba.cognos.tm1_rest_api.2.0.0.doc/c_OData_rest_cellsets_intro.html"/>
        /// Determines how the CellOrdinal() function in MDX determines the Cell Ordinal position.
        /// </summary>
        public long Ordinal { get; set; }

        /// <summary>
        /// Cell status (enumerated from above)
        /// </summary>
        public CellStatus Status { get; set; }

        /// <summary>
        /// Cell Value (not returned if value is null.
        /// (if value = "e" it is an error value/n errors are processed with Status=Error and local message available in the FormattedValue property)
        /// </summary>
        public object Value { get; set; }

        /// <summary>
        /// Cell ValueFormatString
        /// E.g. #,###.00;[Red]-#,###.00; 0.00
        /// </summary>
        public string FormatString { get; set; }

        /// <summary>
        /// Cell Value as formatted string, not returned if formatted value is an empty string.
        /// </summary>
        public string FormattedValue { get; set; }

        /// <summary>
        /// Cell Updateable (boolean)
        /// (0=false, 1=true)
        /// </summary>
        public int Updateable { get; set; }

        /// <summary>
        /// Cell RuleDerived (boolean)
        /// (0=false, 1=true)
        /// </summary>
        public bool RuleDerived { get; set; }

        /// <summary>
        /// Cell Annotated (boolean)
        /// (0=false, 1=true)
        /// </summary>
        public bool Annotated { get; set; }

        /// <summary>
        /// Cell Consolidated (boolean)
        /// (0=false, 1=true)
        /// </summary>
        public bool Consolidated { get; set; }

        /// <summary>
        /// Cell NullIntersected (boolean)
        /// (0=false, 1=true)
        /// </summary>
        public bool NullIntersected { get; set; }

        /// <summary>
        /// Cell Language (boolean)
        /// (0=false, 1=true)
        /// </summary>
        public int Language { get; set; }

        /// <summary>
        /// Cell HasPicklist (boolean)
        /// (0=false, 1=true)
        /// </summary>
        public bool HasPicklist { get; set; }

        /// <summary>
        /// Picklist values exactly as returned by the server.
        /// </summary>
        public string PicklistValues { get; set; }

        /// <summary>
        /// Cell HasDrillthrough (boolean)
        /// (0=false, 1=true)
        /// </summary>
        public bool HasDrillthrough { get; set; }

        /// <summary>
        /// Cellset slicer members
        /// </summary>
        public IEnumerable<Member> Members { get; set; }

        /// <summary>
        /// Cellset drill through scripts
        /// </summary>
        public IEnumerable<Drillthrough> DrillthroughScripts { get; set; }
    }
}
