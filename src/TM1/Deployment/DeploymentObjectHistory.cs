/*
 * Records when a deployment object, by id, was run against a server URL.
 */
using System;

namespace TM1.Deployment
{
    public class DeploymentObjectHistory
    {
        public string ServerUrl { set; get; }

        public Guid DeploymentObjectId { set; get; }

        public DateTime RunDate { set; get; }
    }
}
