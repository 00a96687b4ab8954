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
        CAM,
        /// <summary>
        /// Integrated Windows authentication through NTLM, the name the clients use for WIA.
        /// </summary>
        Ntlm = WIA,
        /// <summary>
        /// Windows login: with a user name it logs in like Basic, without one like Ntlm; the name
        /// the clients use for Mixed.
        /// </summary>
        Windows = Mixed,
        /// <summary>
        /// The name the clients use for CAM.
        /// </summary>
        Cam = CAM
    }
}
