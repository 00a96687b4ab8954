namespace FenleTia.Activation.v1.Responses
{
    /// <summary>
    /// Response to a verify instance token call. 
    /// </summary>
    public class VerifyInstanceResponse : CloudToLocalResponse
    {
        /// <summary>
        /// Returns validity of token.
        /// </summary>
        public bool Validated { get; set; }
    }
}
