/*
 * Deserializes each XML file under the Data Forms folder into a PlanningForm and returns the forms
 * in the order the file paths are listed. While each form is bound to the model and flattened, its
 * name is pushed on Context.UniqueName, and it is popped once the form has been added. A missing
 * folder gives an empty list. An exception from any file is rethrown, so one bad file fails the
 * whole call.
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

namespace Hyperion.Mappers.Planning.Form
{
    using Hyperion.Helpers.Files;
    public class EpmPlanningFormsMapper : BaseMapper<FileReader, List<PlanningForm>>
    {
        public EpmPlanningFormsMapper(GenerationContext context) : base(context)
        {
        }

        public override List<PlanningForm> Map(FileReader from)
        {
            var forms = new List<PlanningForm>();
            var locationPath = Path.Combine(from.PathToProcess, "Data Forms");
            if (Directory.Exists(locationPath))
            {
                var filePaths = from.GetFilePathsForDirectoryWithType(locationPath, "xml", true);

                foreach (var path in filePaths)
                {
                    try
                    {
                        var serializer = new XmlSerializer(typeof (PlanningForm));
                        // On Windows the \\?\ prefix is added so that paths longer than the
                        // classic length limit can still be opened; on other platforms the path is
                        // used unchanged.
                        var reader = XmlReader.Create(new StreamReader((Path.DirectorySeparatorChar == '\\' ? "\\\\?\\" : "") + path));
                        var planningForm = (PlanningForm) serializer.Deserialize(reader);

                        Context.UniqueName.Push(planningForm.Name);
                        planningForm.Context = Context.Model;
                        planningForm.Flatten(Context.UniqueName);
                        forms.Add(planningForm);
                        Context.UniqueName.Pop();

                    }
                    catch (Exception ex)
                    {
                        throw ex;
                    }
                }
            }


            return forms;
        }
    }
}
