/*
 * Parses Groups.csv under the reader's path into security groups, then wires up membership. Apart
 * from its skipped first row, the file is split into sections, each opened by a "#group" or
 * "#group_children" marker row and followed by its own header. The second header column decides
 * whether the section's rows are groups or membership links. Links are gathered first and applied
 * only after the whole file is read, so a link may name a group that appears later in the file. If
 * the file is missing, an empty list comes back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CsvHelper;
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using Hyperion.Helpers.Helpers;
using System.Linq;
using Hyperion.Helpers;
using RalroRex;

namespace Hyperion.Mappers.Shared_Services
{
    using Hyperion.Helpers.Files;
    public class EpmGroupMapper : BaseMapper<FileReader, List<SecurityGroup>>
    {
        public EpmGroupMapper(GenerationContext context) : base(context)
        {
        }

        public override List<SecurityGroup> Map(FileReader from)
        {
            var path = Path.Combine(from.PathToProcess, "Groups.csv");
            var skipFirstRow = 0;

            if (File.Exists(path))
            {
                using (var sr = new StreamReader(path))
                using (var csv = new CsvReader(sr))
                {
                    csv.Configuration.IgnoreBlankLines = true;
                    csv.Configuration.RegisterClassMap<SecurityGroupMap>();
                    csv.Configuration.RegisterClassMap<GroupChildMap>();

                    var groups = new List<SecurityGroup>();
                    var groupChilds = new List<GroupChild>();

                    // Starts true so the row after the skipped first row is read as a header; a
                    // marker row sets it again.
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
                        else if (csv.GetField(0) == "#group_children" || csv.GetField(0) == "#group")
                        {
                            // A marker row starts a new section, so the next row becomes that
                            // section's header.
                            headerPending = true;
                        }
                        else
                        {
                            // A "group_id" second column marks membership rows and "provider"
                            // marks group rows; any other header throws and stops the whole parse.
                            switch (csv.Context.HeaderRecord[1])
                            {
                                case "group_id":
                                    groupChilds.Add(csv.GetRecord<GroupChild>());
                                    break;
                                case "provider": // SecurityGroup
                                    var group = csv.GetRecord<SecurityGroup>();

                                    group.Context = Context.Model;

                                    // A UniqueName data entry, matched in any case, is added from
                                    // the property only when Data has none, so an existing entry
                                    // is kept.
                                    if (group.Data.Count(s => s.Key.Equals("UniqueName", StringComparison.InvariantCultureIgnoreCase)) == 0)
                                    {
                                        group.SetData("UniqueName", group.UniqueName, typeof(string));
                                    }
                                    
                                    groups.Add(group);
                                    break;
                                default:
                                    throw new System.InvalidOperationException("Unknown record type.");
                            }
                        }
                    }

                    // Each link is handled for its group part and its user part, so a row that
                    // carries both GroupId and UserId produces two links.
                    foreach (var groupChild in groupChilds)
                    {
                        if (!string.IsNullOrEmpty(groupChild.GroupId))
                        {
                            // Connects the group with GroupId to the group with GroupChildId
                            // through a SecurityGroupChild relationship; First throws
                            // InvalidOperationException if either ID matches no parsed group.
                            ObjectHelper.Add(groups.First(x => x.GroupId == groupChild.GroupId), new SecurityGroupChild(), groups.First(x => x.GroupId == groupChild.GroupChildId));
                        }

                        if (!string.IsNullOrEmpty(groupChild.UserId))
                        {
                            // Users are found through the model rather than this file, so they
                            // must already be in the model; an unknown user ID skips the link.
                            var user = Context.Model.GetObject<SecurityUser>(groupChild.UserId);
                            if (user == null)
                            {
                                continue;
                            }

                            // GroupChildId must match a parsed group here as well, or First
                            // throws.
                            ObjectHelper.Add(user, new SecurityGroupChild(), groups.First(x => x.GroupId == groupChild.GroupChildId));
                        }
                    }

                    return groups;
                }
            }

            return new List<SecurityGroup>();
        }
    }
}
