/*
 * Declares an OData-derived type that adds no properties of its own.
 */
namespace Integration.Services.Api.Cubes
{
    public class CubeDrillthrough : OData
    {
    }
}
