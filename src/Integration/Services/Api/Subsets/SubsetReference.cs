/*
 * Wraps a sequence of Subset entities under the property Subset.
 */
using System.Collections.Generic;

namespace Integration.Services.Api.Subsets
{
    public class SubsetReference : OData
    {
        public IEnumerable<Subset> Subset { get; set; }
    }
}
