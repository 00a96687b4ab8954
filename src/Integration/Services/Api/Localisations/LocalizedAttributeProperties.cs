/*
 * Selects a localized attribute's LocaleID (0) or Attributes (1).
 */
namespace Integration.Services.Api.Localisations
{
    public enum LocalizedAttributeProperties
    {
        LocaleID = 0,
        Attributes = 1
    }
}
