using System.ComponentModel;

namespace Integration.Services.Api
{
    /// <summary>
    /// OData query options; ToDescription turns each member into its "$" query token.
    /// </summary>
    public enum ODataParameter
    {
        /// <summary>
        /// MDX
        /// $top= to retrieve the first n like ?$top=5 on the list after the skip
        /// </summary>
        [Description("$top")]
        Top,
        /// <summary>
        /// MDX
        /// $top= to retrieve the first n like ?$top=5 on the list
        /// </summary>
        [Description("$skip")]
        Skip,
        /// <summary>
        /// OData     
        /// $select= to only select elements of the object to return like ?$select=Dimension%20Name to get the dimension name
        /// </summary> 
        [Description("$select")]
        Select,
        /// <summary>
        /// OData
        /// ?$expand= to return the related detail of the object like ?$expand=Processes to get the dimension detail of child processes 
        /// if more than one level is required ?$expand=(Processses($levels=2)), for all levels ?$expand=(Processses($levels=max))
        /// To expand multiple properties of a given object place the property names in brackets separated by commas, for example ?$expand=Dimensions,Processes 
        /// </summary>
        [Description("$expand")]
        Expand,
        /// <summary>
        /// MDX      
        /// $count to return the count in OData value as the query result like ?$count=true instead of a list. This can be used together with $top to return the count of the top n in the list . For IBM Cognos TM1 9.5.2, for v1/Cubes/CubeName/Views/ViewName/Cellset requests, when $count=true cannot be used together with $top, $skip, $apply, $orderby and $filter. The OData Link says 4.4.3. System Query Option $count: "The $count system query option with a value of false SHOULD be ignored" but as this is not the case TM1 REST ignores the parameter and returns the value null instead of the error message     
        /// </summary>
        [Description("$count")]
        Count,

        /// <summary>
        /// $filter to filter the list on some condition like ?$filter=Level eq 1 to get the $top entities only First level element will return All leaf elements for an OData/MDX endpoint use of $skip and $top parameters for pagination of result set is highly recommended
        /// </summary>
        [Description("$filter")]
        Filter,

        /// <summary>
        /// $orderby to sort the list on a property like ?$orderby=Name desc
        /// </summary>
        [Description("$orderby")]
        orderby
    }

    /// <summary>
    /// Sort directions; ToDescription gives "asc" or "desc".
    /// </summary>
    public enum Sort
    {
        /// <summary>
        /// Token for ascending order.
        /// </summary>
        [Description("asc")]
        Asc,
        /// <summary>
        /// Token for descending order.
        /// </summary>
        [Description("desc")]
        Desc
    }
}
