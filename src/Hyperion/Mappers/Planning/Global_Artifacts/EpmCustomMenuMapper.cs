/*
 * Loads each XML file under Custom Menus as a Menu and returns the menus that are not null. Each
 * menu is bound to the model and flattened while its name sits on Context.UniqueName. A missing
 * folder gives an empty list. Exceptions from a bad file are not caught here, so they reach the
 * caller.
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
    public class EpmCustomMenuMapper : BaseMapper<FileReader, List<Menu>>
    {
        public EpmCustomMenuMapper(GenerationContext context) : base(context)
        {
        }

        public override List<Menu> Map(FileReader from)
        {
            var locationPath = Path.Combine(from.PathToProcess, "Custom Menus");
            var menus = new List<Menu>();
            if (Directory.Exists(locationPath))
            {
                var filePaths = from.GetFilePathsForDirectoryWithType(locationPath, "xml");

                foreach (var path in filePaths)
                {
                    var serializer = new XmlSerializer(typeof (Menu));
                    // With the resolver set to null, the reader does not fetch external entities
                    // named in a menu file.
                    var result = (Menu) serializer.Deserialize(new XmlTextReader(path) { XmlResolver = null });

                    if (result != null)
                    {
                        Context.UniqueName.Push(result.Name);
                        result.Context = Context.Model;
                        result.Flatten(Context.UniqueName);
                        menus.Add(result);
                        Context.UniqueName.Pop();
                    }
                }
            }
            return menus;
        }
    }
}
