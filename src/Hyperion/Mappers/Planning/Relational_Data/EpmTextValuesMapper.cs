/*
 * Reads Relational Data/Text Values.xml as Texts and returns its Text entries. Each entry is bound
 * to the model and flattened while its TextId is pushed on Context.UniqueName. A missing folder or
 * file, or a document with no Text elements, yields a new empty list rather than null.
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

namespace Hyperion.Mappers.Planning.Relational_Data
{
    using Hyperion.Helpers.Files;
    public class EpmTextValuesMapper : BaseMapper<FileReader, List<Text>>
    {
        public EpmTextValuesMapper(GenerationContext context) : base(context)
        {
        }

        public override List<Text> Map(FileReader from)
        {

            var locationPath = Path.Combine(from.PathToProcess, "Relational Data");
            var path = Path.Combine(locationPath, "Text Values.xml");

            if (Directory.Exists(locationPath) && System.IO.File.Exists(path))
            {
                var serializer = new XmlSerializer(typeof(Texts));
                var result = (Texts)serializer.Deserialize(new XmlTextReader(path) { XmlResolver = null });

                if (result.Text != null)
                {
                    foreach (var text in result.Text)
                    {
                        Context.UniqueName.Push(text.TextId);
                        text.Context = Context.Model;
                        text.Flatten(Context.UniqueName);
                        Context.UniqueName.Pop();
                    }

                    // This is the deserialized object's own list, so it holds the entries that
                    // were just flattened.
                    return result.Text;
                }
            }

            return new List<Text>();
        }
    }
}
