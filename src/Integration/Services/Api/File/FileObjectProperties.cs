/*
 * Holds one file object property, Content, numbered 0.
 */
namespace Integration.Services.Api.File
{
    public enum FileObjectProperties
    {
        Content = 0
    }
}
