/*
 * Turns every XML file in the package's Substitution Variables folder into one
 * SubstitutionVariable and returns them in file enumeration order. A missing folder yields an
 * empty list, never null. For each file, the steps run in sequence: deserialize, convert, link to
 * the model, then flatten under the variable's name. The name is pushed onto the shared
 * unique-name stack and popped per file, so each variable is named from the same starting prefix.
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
    public class EpmSubstitutionVariableMapper : BaseMapper<FileReader, List<SubstitutionVariable>>
    {
        public EpmSubstitutionVariableMapper(GenerationContext context) : base(context)
        {
        }

        public override List<SubstitutionVariable> Map(FileReader from)
        {
            // Each XML file is first read as UnmappedSubstitutionVariable, then converted to a
            // SubstitutionVariable by MapToVariable before naming.
            var locationPath = Path.Combine(from.PathToProcess, "Substitution Variables");
            var vars = new List<SubstitutionVariable>();
            if (Directory.Exists(locationPath))
            {
                var filePaths = from.GetFilePathsForDirectoryWithType(locationPath, "xml");

                foreach (var path in filePaths)
                {
                    var serializer = new XmlSerializer(typeof(UnmappedSubstitutionVariable));
                    // No exception handling surrounds this call, so a file that fails to
                    // deserialize aborts the whole mapping and returns no partial list.
                    var result = (UnmappedSubstitutionVariable)serializer.Deserialize(new XmlTextReader(path) { XmlResolver = null });
                    var variable = result.MapToVariable();
                    // The variable's name is pushed for Flatten, then popped.
                    Context.UniqueName.Push(variable.Name);
                    variable.Context = Context.Model;
                    variable.Flatten(Context.UniqueName);
                    Context.UniqueName.Pop();
                    // The variable is added after the pop, once Flatten has already assigned its
                    // unique names.
                    vars.Add(variable);
                }
            }
            return vars;
        }
    }
}
