namespace Integration.Services.Api.Chores
{
    /// <summary>
    /// Wrapper holding a single chore.
    /// </summary>
    public class ChoreReference : OData
    {
        /// <summary>
        /// Gets or sets the chore
        /// </summary>
        public Chore Chore { get; set; }
    }
}
