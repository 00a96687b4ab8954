namespace Integration.Services.Api
{
    /// <summary>
    /// Marks a client that handles process requests.
    /// </summary>
    public interface IProcessHandler
    {
    }
}
