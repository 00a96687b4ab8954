/*
 * Selects an entry's ID, Name or Attributes, numbered 0 to 2.
 */
namespace Integration.Services.Api.Entries
{
    public enum EntryProperties
    {
        ID = 0,
        Name = 1,
        Attributes = 2
    }
}
