/*
 * Loads "Application Settings.xml" from Configuration/Properties into ApplicationPreferences and
 * returns it, or null when either folder or the file is missing. The result is linked to the
 * context model and flattened under a fixed segment. That segment is pushed onto the shared
 * unique-name stack and popped again, so the stack is balanced before the next mapper runs.
 */
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using RalroRex;

namespace Hyperion.Mappers.Planning.Configuration
{
    using Hyperion.Helpers.Files;
    public class EpmApplicationSettingMapper : BaseMapper<FileReader, ApplicationPreferences>
    {
        public EpmApplicationSettingMapper(GenerationContext context) : base(context)
        {
        }

        public override ApplicationPreferences Map(FileReader from)
        {
            var path = Path.Combine(from.PathToProcess, "Configuration", "Properties", "Application Settings.xml");

            if (Directory.Exists(Path.Combine(from.PathToProcess, "Configuration")) &&
                Directory.Exists(Path.Combine(from.PathToProcess, "Configuration", "Properties")) && System.IO.File.Exists(path))
            {
                var serializer = new XmlSerializer(typeof (ApplicationPreferences));
                // Setting XmlResolver to null stops the reader from resolving external DTDs or
                // entities referenced by the settings file.
                var result = (ApplicationPreferences) serializer.Deserialize(new XmlTextReader(path) { XmlResolver = null });
                // A fixed "ApplicationPreferences" segment names the settings under the current
                // prefix.
                Context.UniqueName.Push("ApplicationPreferences");
                result.Context = Context.Model;
                result.Flatten(Context.UniqueName);
                Context.UniqueName.Pop();

                return result;
            }

            // Callers get null here rather than an empty preferences object and must check for it.
            return null;
        }
    }
}
