/*
 * Parses Users.csv under the reader's path into security users. The first row is skipped and the
 * next is read as the header, which must start with an "id" column. Every later row becomes a
 * SecurityUser through the registered class map, tied to the model, with a UniqueName data entry
 * added when it is missing. If the file is missing, an empty list comes back.
 */
using System;
using System.Collections.Generic;
using System.IO;
using CsvHelper;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using Hyperion.Helpers.Helpers;
using EPM;
using RalroRex;
using System.Linq;

namespace Hyperion.Mappers.Shared_Services
{
    using Hyperion.Helpers.Files;
    public class EpmUserMapper : BaseMapper<FileReader, List<SecurityUser>>
    {
        public EpmUserMapper(GenerationContext context) : base(context)
        {
        }

        public override List<SecurityUser> Map(FileReader from)
        {
            var path = Path.Combine(from.PathToProcess, "Users.csv");
            // Counts only the first row read; rows after it are never skipped.
            var skipFirstRow = 0;
            if (File.Exists(path))
            {
                using (var sr = new StreamReader(path))
                using (var csv = new CsvReader(sr))
                {
                    csv.Configuration.IgnoreBlankLines = true;
                    csv.Configuration.RegisterClassMap<SecurityUserMap>();

                    var users = new List<SecurityUser>();

                    var headerPending = true;
                    while (csv.Read())
                    {
                        if (skipFirstRow == 0)
                        {
                            skipFirstRow++;
                            continue;
                        }

                        // Only one header is read; unlike the groups file, this file has no
                        // section markers, so all later rows are treated as user rows.
                        if (headerPending)
                        {
                            csv.ReadHeader();
                            headerPending = false;
                        }
                        else
                        {
                            // The header's first column is checked on every row; any header other
                            // than "id" throws and stops the whole parse.
                            switch (csv.Context.HeaderRecord[0])
                            {
                                case "id": //user
                                    var user = csv.GetRecord<SecurityUser>();

                                    user.Context = Context.Model;
                                    
                                    // A UniqueName data entry, matched in any case, is copied from
                                    // the property only when Data has none, so an existing entry
                                    // is kept.
                                    if (user.Data.Count(s => s.Key.Equals("UniqueName", StringComparison.InvariantCultureIgnoreCase)) == 0)
                                    {
                                        user.SetData("UniqueName", user.UniqueName, typeof(string));
                                    }
                                    users.Add(user);
                                    break;
                                default:
                                    throw new System.InvalidOperationException("Unknown record type.");
                            }
                        }
                    }

                    return users;
                }
            }

            // A missing file gives an empty list rather than an error.
            return new List<SecurityUser>();
        }
    }
}
