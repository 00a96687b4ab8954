/*
 * Turns each CSV file under Smart Lists into a SmartListFile named after the file. Each row is
 * read through CsvHelper using SmartListClassMap and becomes one SmartList. Each entry takes its
 * Name from its SmartListName column. Its unique name is the current name path plus that value in
 * brackets. The file name stays pushed on Context.UniqueName while the rows are named, and is then
 * popped.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Serialization;
using CsvHelper;
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using RalroRex;

namespace Hyperion.Mappers.Planning.Global_Artifacts
{
    using Hyperion.Helpers.Files;
    public class EpmSmartListMapper : BaseMapper<FileReader, List<SmartListFile>>
    {
        public EpmSmartListMapper(GenerationContext context) : base(context)
        {
        }

        public override List<SmartListFile> Map(FileReader from)
        {
            var locationPath = Path.Combine(from.PathToProcess, "Smart Lists");
            var smartListFiles = new List<SmartListFile>();

            if (Directory.Exists(locationPath))
            {
                var filePaths = from.GetFilePathsForDirectoryWithType(locationPath, "csv");

                foreach (var path in filePaths)
                {
                    using (var sr = new StreamReader(path))
                    using (var reader = new CsvReader(sr))
                    {
                        // With header validation and missing-field checks switched off, absent
                        // columns leave properties at their defaults instead of raising errors.
                        reader.Configuration.HeaderValidated = null;
                        reader.Configuration.MissingFieldFound = null;
                        reader.Configuration.RegisterClassMap<SmartListClassMap>();

                        var smartLists = reader.GetRecords<SmartList>();
                        var result = new SmartListFile() {Name = Path.GetFileNameWithoutExtension(path)};
                        Context.UniqueName.Push(result.Name);
                        
                        result.Context = Context.Model;
                        foreach (var smartList in smartLists.ToList())
                        {
                            smartList.Name = smartList.SmartListName;
                            // For a SmartListName of Status, the unique name is the file-level
                            // path followed by ".[Status]". Two rows with the same SmartListName
                            // therefore get the same unique name.
                            smartList.UniqueName = $"{Context.UniqueName.GetUniqueName()}.[{smartList.SmartListName}]";
                            result.Add(new SmartListFileSmartList(), smartList);
                        }

                        Context.UniqueName.Pop();

                        smartListFiles.Add(result);
                    }
                }
            }

            return smartListFiles;
        }
    }
}
