namespace Integration.Services.Api
{
    /// <summary>
    /// Marks a client that handles file requests.
    /// </summary>
    public interface IFileHandler
    {
    }
}
