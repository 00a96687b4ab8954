/*
 * Wraps a collection of Dimension objects in an OData-derived reference type.
 */
using System.Collections.Generic;

namespace Integration.Services.Api.Dimensions
{
    public class DimensionReference : OData
    {
        public IEnumerable<Dimension> Dimension { get; set; }
    }
}
