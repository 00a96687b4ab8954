namespace Integration.Services.Api.Links
{
    /// <summary>
    /// Holds a single URL.
    /// </summary>
    public class Link : OData
    {
        /// <summary>
        /// Your URL
        /// </summary>
        public string URL { get; set; }
    }
}
