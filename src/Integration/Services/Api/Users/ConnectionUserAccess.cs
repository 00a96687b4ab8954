/*
 * Gives four access levels numbered 0 to 3 by position, and each Description equals its member's
 * name.
 */
using System.ComponentModel;

namespace Integration.Services.Api.Users
{
    public enum ConnectionUserAccess
    {
        [Description("None")]
        None,
        [Description("Consumer")]
        Consumer,
        [Description("Inherit")]
        Inherit,
        [Description("Author")]
        Author
    }
}
