/*
 * Holds one MDX view property, MDX, numbered 0.
 */
namespace Integration.Services.Api.MDXViews
{
    public enum MDXViewProperties
    {
        MDX = 0
    }
}
