/*
 * Declares two attribute-definition queries that differ only in the Name their constructors
 * assign, so callers pick ElementAttributes or SubsetAttributes by type.
 */
using Integration.Services.Api;
using Integration.Services.Api.Attribute;

namespace Integration.Services.Clients.v1.Attributes
{
  public class ElementAttributeQuery : OQuery<ElementAttributeQuery, AttributeDefinitionProperties>
  {
    public ElementAttributeQuery()
    {
			Name = "ElementAttributes";
    }
  }

  public class SubsetAttributeQuery : OQuery<SubsetAttributeQuery, AttributeDefinitionProperties>
  {
    public SubsetAttributeQuery()
    {
			Name = "SubsetAttributes";
    }
  }
}
