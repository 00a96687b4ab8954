/*
 * Loads the ad hoc options XML from a package's Configuration folder with XmlSerializer and
 * returns its single AdHocOption element. Before returning it, the option is tied to the shared
 * model and flattened under a unique-name segment. That segment is pushed onto the generation
 * context's stack just for the Flatten call and popped afterwards, so the prefix other mappers see
 * is unchanged.
 */
using System;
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
    public class EpmAdhocOptionsMapper : BaseMapper<FileReader, xObject>
    {
        public EpmAdhocOptionsMapper(GenerationContext context) : base(context)
        {
        }

        public override xObject Map(FileReader from)
        {
            // Returns null when the folder or file is missing, or when no AdHocOption element is
            // present.
            var configPath = Path.Combine(from.PathToProcess, "Configuration", "Adhoc options.xml");
            if (Directory.Exists(Path.Combine(from.PathToProcess, "Configuration")) && System.IO.File.Exists(configPath))
            {
                var serializer = new XmlSerializer(typeof (AdHocOptions));
                // With XmlResolver set to null, the reader does not resolve external DTDs or
                // entities that the file refers to.
                var result = (AdHocOptions) serializer.Deserialize(new XmlTextReader(configPath) { XmlResolver = null });

                if (result.AdHocOption != null)
                {
                    // The option's Type serves as its name segment in the unique-name stack.
                    Context.UniqueName.Push(result.AdHocOption.Type);
                    result.AdHocOption.Context = Context.Model;
                    result.AdHocOption.Flatten(Context.UniqueName);
                    // This pop must pair with the push above; skipping it would leave the option's
                    // Type as an extra segment in every later unique name.
                    Context.UniqueName.Pop();

                    return result.AdHocOption;
                }

            }

            return null;
        }
    }
}
