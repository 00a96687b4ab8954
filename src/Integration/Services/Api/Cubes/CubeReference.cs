/*
 * Wraps a collection of Cube objects in an OData-derived reference type.
 */
using System.Collections.Generic;

namespace Integration.Services.Api.Cubes
{
    public class CubeReference : OData
    {
        public IEnumerable<Cube> Cube { get; set; }
    }
}
