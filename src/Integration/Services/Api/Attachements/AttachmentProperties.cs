/*
 * Lists the four Attachment properties, in declaration order, as enum members.
 */
namespace Integration.Services.Api.Attachements
{
    public enum AttachmentProperties
    {
        Name,
        Description,
        ContentType,
        Size
    }
}
