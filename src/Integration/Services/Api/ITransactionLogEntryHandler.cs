namespace Integration.Services.Api
{
    /// <summary>
    /// Marks a client that handles transaction log entry requests.
    /// </summary>
    public interface ITransactionLogEntryHandler
    {
    }
}
