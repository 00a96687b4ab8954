using System.Collections.Generic;
using FenleTia.Activation.v1.Information;

namespace FenleTia.Activation.v1.Responses
{
    /// <summary>
    /// Returned from GetActivatedInstances. Returns a collection of all the activated instance, their environment and Ids and a license token.
    /// </summary>
    public class InstancesResponse : CloudToLocalResponse
    {
        /// <summary>
        /// FenleTia issued license token that encapsulates the license validity period, allowed usage, etc
        /// </summary>
        public string QdToken { get; set; }

        /// <summary>
        /// Environment and Id information for all activated instances.
        /// </summary>
        public IEnumerable<EnvironmentInfo> Environments { get; set; }
    }
}
