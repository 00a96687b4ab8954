namespace Integration.Services.Api
{
    /// <summary>
    /// Modes a client can use to authenticate with the server.
    /// </summary>
    public enum AuthenticationType
    {
        /// <summary>
        /// Username and password authentication.
        /// </summary>
        Basic,
        /// <summary>
        /// Integrated Windows authentication.
        /// </summary>
        WIA,
        /// <summary>
        /// Combination of basic and Windows authentication.
        /// </summary>
        Mixed,
        /// <summary>
        /// Authentication mode used by the client.
        /// </summary>
        CAM
    }
}
