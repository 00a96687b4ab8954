namespace Integration.Services.Api.MDXViews
{
    /// <summary>
    /// View defined by a raw MDX query string.
    /// </summary>
    public class MDXView : OData
    {
        /// <summary>
        /// The Multi-dimensional expression string
        /// </summary>
        /// <example>
        /// SELECT 
        /// { [}Clients].Members } ON COLUMNS,
        /// { [Salaries].[All Salaries].[All Employees].Children } ON ROWS
        /// FROM [Sample]
        /// WHERE ([Months].[All Months].[Year 2009].[Qtr 3], [Versions].[Actual], [Headcount], [USD])
        /// </example>
        public string MDX { get; set; }
    }
}
