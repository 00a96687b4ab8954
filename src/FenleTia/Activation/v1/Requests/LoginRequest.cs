using FenleTia.Activation.v1.Information;

namespace FenleTia.Activation.v1.Requests
{
    /// <summary>
    /// Required to login to FenleTia cloud API. You can use JWT generated to make API calls to retrieve returned activation tokens for FenleTia instances.
    /// </summary>
    public class LoginRequest
    {
        /// <summary>
        /// Username and Password used to login.
        /// </summary>
        public UserInfo UserInfo { get; set; }
    }
}
