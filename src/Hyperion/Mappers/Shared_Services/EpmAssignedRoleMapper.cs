/*
 * Reads assigned-role records from every CSV file in an "Assigned Roles" folder under the reader's
 * path. In each file the first row is dropped, the next row is read as the header, and every later
 * row becomes an AssignedRole through the registered class map. Each record is tied to the model
 * and gets a unique name built from its role ID and its user or group ID. Records from all files
 * go into one list in file order; if the folder is missing, an empty list comes back.
 */
using System.Collections.Generic;
using CsvHelper;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using System.IO;
using EPM;
using Hyperion.Helpers.Helpers;
using RalroRex;
using System.Linq;
using Hyperion.Helpers;

namespace Hyperion.Mappers.Shared_Services
{
    using Hyperion.Helpers.Files;
    public class EpmAssignedRoleMapper : BaseMapper<FileReader, List<AssignedRole>>
    {
        public EpmAssignedRoleMapper(GenerationContext context) : base(context)
        {
        }

        public override List<AssignedRole> Map(FileReader from)
        {
            const string folderName = "Assigned Roles";
            var path = Path.Combine(from.PathToProcess, folderName);

            if (Directory.Exists(path))
            {
                // Files are listed with the "csv" type filter; each one is read fully before the
                // next.
                var files = from.GetFilePathsForDirectoryWithType(path, "csv", true);
                var list = new List<AssignedRole>();

                foreach (var file in files)
                {
                    // This counter is reset for each file, so the first row of every file is
                    // skipped before its header is read.
                    var skipFirstRow = 0;
                    using (var sr = new StreamReader(file))
                    using (var csv = new CsvReader(sr))
                    {
                        csv.Configuration.IgnoreBlankLines = true;
                        csv.Configuration.RegisterClassMap<AssignedRoleMap>();

                        // The first row read after the skipped one is taken as this file's header;
                        // no later row is treated as a header.
                        var headerPending = true;
                        while (csv.Read())
                        {
                            if (skipFirstRow == 0)
                            {
                                skipFirstRow++;
                                continue;
                            }

                            if (headerPending)
                            {
                                csv.ReadHeader();
                                headerPending = false;
                            }
                            else
                            {
                                var assignedRole = csv.GetRecord<AssignedRole>();
                                
                                assignedRole.Context = Context.Model;
                                // A non-empty UserId wins over GroupId: RoleId R1, empty UserId
                                // and GroupId G7 give "[R1].[G7]", and if both IDs are empty the
                                // result is "[R1].[]".
                                assignedRole.UniqueName = $"[{assignedRole.RoleId}].[{(string.IsNullOrEmpty(assignedRole.UserId) ? assignedRole.GroupId : assignedRole.UserId)}]";
                                list.Add(assignedRole);
                            }
                        }
                    }
                }

                return list;
            }

            // A missing folder is not an error; callers get an empty list.
            return new List<AssignedRole>();
        }
    }
}
