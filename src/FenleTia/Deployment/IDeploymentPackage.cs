/*
 * Describes a deployment package with its identity, status, description, author and creation time,
 * plus its list of items, each carrying a PackageID of its own.
 */
using System;
using System.Collections.Generic;

namespace FenleTia.Deployment
{
    public interface IDeploymentPackage
    {
        Guid PackageID { get; set; }
        string Status { get; set; }
        string Description { get; set; }
        string Author { get; set; }
        DateTime CreateDate { get; set; }
        IList<IDeploymentItem> DeploymentItems { get; set; }
    }
}
