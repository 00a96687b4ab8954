/*
 * Deserializes each XML file under Composite Forms into a CompositeForm and returns the forms as
 * xObject values. Each form is bound to the model and flattened while its name is pushed on
 * Context.UniqueName. Unlike the data form mapper, a file that fails to open or deserialize is
 * passed over, so the list holds only the files that parsed.
 */
using System;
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
    public class EpmCompositeFormMapper : BaseMapper<FileReader, List<xObject>>
    {
        public EpmCompositeFormMapper(GenerationContext context) : base(context)
        {
        }

        public override List<xObject> Map(FileReader from)
        {
            var objects = new List<xObject>();
            var locationPath = Path.Combine(from.PathToProcess, "Composite Forms");
            if (Directory.Exists(locationPath))
            {
                var filePaths = from.GetFilePathsForDirectoryWithType(locationPath, "xml", true);

                foreach (var path in filePaths)
                {
                    try
                    {
                        var serializer = new XmlSerializer(typeof (CompositeForm));
                        // The \\?\ extended-length prefix is added on Windows only.
                        var reader = System.Xml.XmlReader.Create(new StreamReader((Path.DirectorySeparatorChar == '\\' ? "\\\\?\\" : "") + path));
                        var compositeForm = (CompositeForm) serializer.Deserialize(reader);

                        Context.UniqueName.Push(compositeForm.Name);
                        compositeForm.Context = Context.Model;
                        compositeForm.Flatten(Context.UniqueName);
                        Context.UniqueName.Pop();

                        // The form is added only after Flatten succeeds, so a file that throws
                        // part way through never enters the list.
                        objects.Add(compositeForm);

                    }
                    catch (Exception)
                    {
                    }
                }
            }


            return objects;
        }
    }
}
