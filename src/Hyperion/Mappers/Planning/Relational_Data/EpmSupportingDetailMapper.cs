/*
 * Reads Relational Data/Supporting Detail.xml as ColumnDetails and returns the plan type it holds.
 * The plan type is bound to the model and flattened while its PlanName is pushed on
 * Context.UniqueName. Null is returned when the folder or file is missing, or when the document
 * holds no plan type.
 */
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
    public class EpmSupportingDetailMapper : BaseMapper<FileReader, xObject>
    {
        public EpmSupportingDetailMapper(GenerationContext context) : base(context)
        {
        }

        public override xObject Map(FileReader from)
        {
            var locationPath = Path.Combine(from.PathToProcess, "Relational Data");
            var path = Path.Combine(locationPath, "Supporting Detail.xml");

            if (Directory.Exists(locationPath) && System.IO.File.Exists(path))
            {
                var serializer = new XmlSerializer(typeof (ColumnDetails));
                var result = (ColumnDetails) serializer.Deserialize(new XmlTextReader(path) { XmlResolver = null });
                var planType = result.GetPlanType();

                // When GetPlanType gives null, that null is returned without touching the stack.
                if (planType != null)
                {
                    Context.UniqueName.Push(planType.PlanName);
                    planType.Context = Context.Model;
                    planType.Flatten(Context.UniqueName);
                    Context.UniqueName.Pop();
                }

                return planType;
            }

            return null;
        }
    }
}
