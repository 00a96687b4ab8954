/*
 * Builds a PlanningApplication from an export folder. When Configuration/Properties/Application
 * Definition.xpad exists, that file is deserialized, and each plan type it lists gets forms and
 * standard dimensions from the matching subfolder under Plan Type. Otherwise, if a Plan Type
 * folder exists, an application is built with one plan type per subfolder, and only forms are
 * attached to those plan types. Each plan name is pushed onto the shared Context.UniqueName stack
 * while that plan's forms are mapped, then popped. Only the two-argument Map does any work.
 */
using System;
using System.IO;
using System.Linq;
using System.Xml;
using System.Xml.Serialization;
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using Hyperion.Mappers.Planning.Form;
using Hyperion.Mappers.Planning.Global_Artifacts;
using RalroRex;

namespace Hyperion.Mappers.Planning.Configuration
{
    using Hyperion.Helpers.Files;
    public class EpmApplicationDefinitionMapper : BaseMapper<FileReader, PlanningApplication>
    {
        public EpmApplicationDefinitionMapper(GenerationContext context) : base(context)
        {
        }

        /// <summary>
        /// Returns null when neither the definition file nor the Plan Type folder exists. Forms
        /// found for a plan go to that plan, while dimensions go to the server passed in.
        /// </summary>
        public PlanningApplication Map(FileReader from, PlanningServer server)
        {
            var path = Path.Combine(from.PathToProcess, "Configuration", "Properties", "Application Definition.xpad");
            var planTypePath = Path.Combine(from.PathToProcess, "Plan Type");
            var formMapper = new EpmPlanningFormsMapper(Context);

            if (Directory.Exists(Path.Combine(from.PathToProcess, "Configuration")) &&
                Directory.Exists(Path.Combine(from.PathToProcess, "Configuration", "Properties")) && System.IO.File.Exists(path))
            {
                var serializer = new XmlSerializer(typeof(PlanningApplication));
                // With XmlResolver set to null, the reader does not fetch external entities or
                // DTDs named in the definition file.
                var result = (PlanningApplication)serializer.Deserialize(new XmlTextReader(path) { XmlResolver = null });

                result.Context = Context.Model;
                // Flatten runs before any plan name is pushed, so it sees the stack as the caller
                // left it.
                result.Flatten(Context.UniqueName);

                if (Directory.Exists(planTypePath))
                {
                    foreach (var plan in result.PlanTypes.Plans)
                    {
                        // The plan name is pushed even when the plan has no subfolder; the Pop
                        // after the if keeps the stack balanced in both cases.
                        Context.UniqueName.Push(plan.Name);
                        if (Directory.Exists(Path.Combine(planTypePath, plan.Name)))
                        {
                            var forms = formMapper.Map(new FileReader(Path.Combine(planTypePath, plan.Name)));
                            forms.ForEach(x => GenerationHelper.Add(Context.Model, new DatabaseForm(), plan, x));

                            // Dimensions are attached to the server argument, not to the plan,
                            // even though they are read from the plan's own folder.
                            var dimMapper = new EpmStandardDimensionMapper(Context);
                            var dims = dimMapper.Map(new FileReader(Path.Combine(planTypePath, plan.Name)));

                            dims?.ForEach(x => GenerationHelper.Add(Context.Model, new PlanningServerDimension(),
                                server, x));
                        }

                        Context.UniqueName.Pop();
                    }

                }
                return result;

            }

            if (Directory.Exists(planTypePath))
            {
                var app = new PlanningApplication();
                app.UniqueName = Context.UniqueName.GetUniqueName();
                // Name is the unique name without its first and last character, so "[Budget]"
                // gives "Budget". A unique name shorter than two characters makes Substring throw.
                app.Name = app.UniqueName.Substring(1, Context.UniqueName.GetUniqueName().Length - 2);
                app.Context = Context.Model;

                var dirs = Directory.GetDirectories(planTypePath);

                foreach (var dir in dirs)
                {
                    var info = new DirectoryInfo(dir);

                    // The folder name serves as both the plan name and the cube name.
                    var plan = new PlanType {Name = info.Name, CubeName = info.Name};
                    Context.UniqueName.Push(plan.Name);
                    // The unique name is read after the push, so it ends with this folder's name.
                    plan.UniqueName = Context.UniqueName.GetUniqueName();
                    app.Add(new PlanningApplicationPlanType(), plan);
                    // In this branch only forms are mapped; standard dimensions are not read.
                    var forms = formMapper.Map(new FileReader(Path.Combine(planTypePath, plan.Name)));
                    forms.ForEach(x => GenerationHelper.Add(Context.Model, new DatabaseForm(), plan, x));
                    Context.UniqueName.Pop();

                }
                return app;
            }

            return null;
        }

        /// <summary>
        /// Throws every time, so callers must use the overload that also takes a PlanningServer.
        /// </summary>
        public override PlanningApplication Map(FileReader from)
        {
            throw new Exception();
        }
    }
}
