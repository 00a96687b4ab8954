/*
 * Holds file content as one string, without deriving from OData.
 */
namespace Integration.Services.Api.File
{
    public class FileObject
    {
        public string Content { get; set; }
    }
}
