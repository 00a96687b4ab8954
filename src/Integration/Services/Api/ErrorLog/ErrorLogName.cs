/*
 * An OData-derived type holding only a timestamp, kept as a plain string.
 */
namespace Integration.Services.Api.ErrorLog
{
    public class ErrorLogName:OData
    {
        public string TimeStamp { get; set; }
    }
}
