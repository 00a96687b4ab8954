namespace FenleTia.Activation.v1.Information
{
    /// <summary>
    /// Basic username and password (all usernames and case sensitive).
    /// </summary>
    public class UserInfo
    {
        /// <summary>
        /// Username that the customer uses.
        /// </summary>
        public string Username { get; set; }

        /// <summary>
        /// Password that the customer uses.
        /// </summary>
        public string Password { get; set; }
    }
}
