namespace FenleTia.Activation.v1.Responses
{
    /// <summary>
    /// Returned from Login to FenleTia web api to get JSON Web Token (JWT)
    /// </summary>
    public class LoginResponse : CloudToLocalResponse
    {
        /// <summary>
        /// Specific FenleTia license token returned if end user is already watching one or more instances.
        /// </summary>
        public string QdToken { get; set; }

        /// <summary>
        /// JWT to be used with FenleTia web api.
        /// </summary>
        public string Jwt { get; set; }
    }
}
