/*
 * Describes one item of a deployment package, tied to it by PackageID, with status and creation
 * time.
 */
using System;

namespace FenleTia.Deployment
{
    public interface IDeploymentItem
    {
        Guid ItemID { get; set; }
        Guid PackageID { get; set; }
        string Status { get; set; }
        string Description { get; set; }
        DateTime CreateDate { get; set; }
    }
}
