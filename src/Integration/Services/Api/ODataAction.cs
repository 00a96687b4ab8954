using System.ComponentModel;

namespace Integration.Services.Api
{
    /// <summary>
    /// Extra query actions; ToDescription turns each member into its query token.
    /// </summary>
    public enum ODataAction
    {
        /// <summary>
        /// No action; it has no Description attribute, so ToDescription returns "None".
        /// </summary>
        None,

        /// <summary>
        /// $count like ?$count=true. Length 6 so unique with OData
        /// </summary>
        [Description("$count")]
        Count,

        /// <summary>
        /// The differential since last retrieval. supersceded by OData $Delta style. Length 6 so unique with OData
        /// </summary>
        [Description("!delta")]
        Delta
    }
}
