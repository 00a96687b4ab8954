/*
 * Gathers spread patterns from every XML file in the package's Spread Patterns folder. Each file
 * is read as a SpreadPatterns wrapper, and only its SpreadPattern element is kept. Each kept
 * pattern is flattened with its own name pushed onto the shared unique-name stack, which is popped
 * straight after. The list follows the order in which the files are enumerated, and it is empty
 * when the folder is absent.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using RalroRex;

namespace Hyperion.Mappers.Planning.Global_Artifacts
{
    using Hyperion.Helpers.Files;
    public class EpmSpreadPatternMapper : BaseMapper<FileReader, List<SpreadPattern>>
    {
        public EpmSpreadPatternMapper(GenerationContext context) : base(context)
        {
        }

        public override List<SpreadPattern> Map(FileReader from)
        {
            var locationPath = Path.Combine(from.PathToProcess, "Spread Patterns");
            var spreadPatterns = new List<SpreadPattern>();

            if (Directory.Exists(locationPath))
            {
                var filePaths = from.GetFilePathsForDirectoryWithType(locationPath, "xml");

                foreach (var path in filePaths)
                {
                    // Each file holds at most one spread pattern; files without one are skipped.
                    var serializer = new XmlSerializer(typeof(SpreadPatterns));
                    // Nothing here catches exceptions, so one malformed file throws out of Map and
                    // the patterns already collected are lost.
                    var result = (SpreadPatterns)serializer.Deserialize(new XmlTextReader(path) { XmlResolver = null });

                    if (result.SpreadPattern != null)
                    {
                        // Context is never set on spread patterns, unlike the other mapped
                        // artifacts.
                        Context.UniqueName.Push(result.SpreadPattern.Name);
                        result.SpreadPattern.Flatten(Context.UniqueName);
                        spreadPatterns.Add(result.SpreadPattern);
                        Context.UniqueName.Pop();
                    }
                }
            }
            return spreadPatterns;
        }
    }
}
