/*
 * Async contract producing a Model from a connection, using a temp folder, progress reporting and
 * a logger.
 */
using System;
using System.IO;
using System.Threading.Tasks;
using Fenletia.Connections;
using RalroRex;
using RalroRex.Common;
using RalroRex.Notifications;

namespace TM1.Generation
{
    public interface IGenerateDocumentation
    {
        Task<Model> GenerateDocumentation(IPersistance db, Connection connection, string tempFolder,
            IReportProgress progress, IQDLogger logger, Guid? snapshotId = null);

        /// <summary>
        /// Same as above with an extra package stream; in both overloads snapshotId defaults to
        /// null when omitted.
        /// </summary>
        Task<Model> GenerateDocumentation(IPersistance db, Connection connection, Stream package, string tempFolder,
            IReportProgress progress, IQDLogger logger, Guid? snapshotId = null);
    }
}
