/*
 * Selects a document's Size, LastUpdated time or Content, numbered 0 to 2.
 */
namespace Integration.Services.Api.Documents
{
    public enum DocumentProperties
    {
        Size = 0,
        LastUpdated = 1,
        Content = 2
    }
}
