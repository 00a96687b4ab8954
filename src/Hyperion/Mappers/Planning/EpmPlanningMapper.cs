/*
 * Builds one planning server record from one exported application folder. It runs a fixed sequence
 * of sub-mappers and links each non-null result to the server in Context.Model through
 * GenerationHelper.Add. The server name is pushed onto Context.UniqueName before any sub-mapper
 * runs, so the unique names they build nest under it, and it is popped just before returning.
 * Configuration mappers read the application folder itself. Artifact mappers run only when the
 * "Global Artifacts" folder, or its "Common Dimensions" subfolder, exists.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using Hyperion.Mappers.Planning.Configuration;
using Hyperion.Mappers.Planning.Global_Artifacts;
using Hyperion.Mappers.Planning.Relational_Data;

namespace Hyperion.Mappers.Planning
{
    using Hyperion.Helpers.Files;
    public class EpmPlanningMapper : BaseMapper<FileReader, List<EPM.PlanningServer>>
    {
        public EpmPlanningMapper(GenerationContext context) : base(context, null)
        {
        }

        /// <summary>
        /// Each call yields a list holding exactly one server, built from
        /// fileProcesser.PathToProcess.
        /// </summary>
        public override List<EPM.PlanningServer> Map(FileReader fileProcesser)
        {
            Context.Logger.Info($"Started Processing at {DateTime.Now}");
            var planningServers = new List<EPM.PlanningServer>();


            EPM.PlanningServer planningServer = new PlanningServer();
            var splitValues = fileProcesser.PathToProcess.Split(Path.DirectorySeparatorChar);
            // The server name is the second-to-last separator-separated segment of the path. For
            // C:\exp\Srv1\App it is "Srv1". A path with no separator throws here.
            planningServer.Name = splitValues[splitValues.Length-2];

            Context.Logger.Info("Started Processing " + planningServer.Name);

            

            // This push is paired with the pop at the end of the method. Nothing guards the pair,
            // so an exception from any sub-mapper leaves the name on the stack.
            Context.UniqueName.Push(planningServer.Name);
            // The unique name is built from the whole stack, so it also carries whatever names the
            // caller pushed before this one.
            planningServer.UniqueName = GenerationContectHelper.GetUniqueName(Context.UniqueName);

            var adhocOptionsMapper = new EpmAdhocOptionsMapper(Context);
            var adhocOptions = adhocOptionsMapper.Map(fileProcesser);
            if (adhocOptions != null)
            {
                // Each kind of artifact is linked through a fresh relationship object of its own
                // type, with the server as the owner.
                GenerationHelper.Add(Context.Model, new EPM.PlanningServerAdhocOption(), planningServer, adhocOptions);
            }

            var applicationMapper = new EpmApplicationDefinitionMapper(Context);
            // The application mapper is the only one that also receives the server itself.
            var application = applicationMapper.Map(fileProcesser, planningServer);
            if (application != null)
            {
                GenerationHelper.Add(Context.Model, new EPM.PlanningServerApplication(), planningServer, application);
            }

            var applicationSettingsMapper = new EpmApplicationSettingMapper(Context);
            var applicationSetting = applicationSettingsMapper.Map(fileProcesser);
            if (applicationSetting != null)
            {
                GenerationHelper.Add(Context.Model, new EPM.PlanningServerApplicationPreferences(), planningServer, applicationSetting);
            }

            var globalArtifactFilePath = Path.Combine(fileProcesser.PathToProcess, "Global Artifacts");
            var dimensionFilePath = Path.Combine(globalArtifactFilePath, "Common Dimensions");
            // This check is separate from the one below because the dimensions subfolder can be
            // absent even when "Global Artifacts" exists. When the parent folder is missing, this
            // check is false as well.
            if (Directory.Exists(dimensionFilePath))
            {
                var dimensionMapper = new EpmStandardDimensionMapper(Context);
                var commonDimensions = dimensionMapper.Map(new FileReader(dimensionFilePath));
                // The null-conditional call skips a null result, and an empty list adds no links.
                commonDimensions?.ForEach(x => GenerationHelper.Add(Context.Model, new EPM.PlanningServerDimension(), planningServer, x));
            }

            if (Directory.Exists(globalArtifactFilePath))
            {
                var substitutionVariablesMapper = new EpmSubstitutionVariableMapper(Context);
                var substitutionVariables = substitutionVariablesMapper.Map(new FileReader(globalArtifactFilePath));
                substitutionVariables?.ForEach(x => GenerationHelper.Add(Context.Model, new EPM.PlanningServerSubstitutionVariable(), planningServer, x));

                var spreadPatternMapper = new EpmSpreadPatternMapper(Context);
                var spreadPatterns = spreadPatternMapper.Map(new FileReader(globalArtifactFilePath));
                spreadPatterns?.ForEach(x => GenerationHelper.Add(Context.Model, new EPM.PlanningServerSpreadPattern(), planningServer, x));

                var exchangeRateMapper = new EpmExchangeRateMapper(Context);
                var exchangeRateFiles = exchangeRateMapper.Map(new FileReader(globalArtifactFilePath));
                exchangeRateFiles?.ForEach(x => GenerationHelper.Add(Context.Model, new EPM.PlanningServerExchangeRates(), planningServer, x));

                var smartListFileMapper = new EpmSmartListMapper(Context);
                var smartListFiles = smartListFileMapper.Map(new FileReader(globalArtifactFilePath));
                smartListFiles?.ForEach(x => GenerationHelper.Add(Context.Model, new EPM.PlanningServerSmartListFile(), planningServer, x));

                var menuMapper = new EpmCustomMenuMapper(Context);
                var menus = menuMapper.Map(new FileReader(globalArtifactFilePath));
                menus?.ForEach(x => GenerationHelper.Add(Context.Model, new EPM.PlanningServerMenu(), planningServer, x));

                var compositeFormMapper = new EpmCompositeFormMapper(Context);
                var compositeForms = compositeFormMapper.Map(new FileReader(globalArtifactFilePath));
                compositeForms?.ForEach(x => GenerationHelper.Add(Context.Model, new EPM.PlanningServerCompositeForm(), planningServer, x));

                var supportingDetailMapper = new EpmSupportingDetailMapper(Context);
                // Supporting details and text values read from the application folder, not from
                // "Global Artifacts", even though they run only when that folder exists.
                var supportingDetailsTable = supportingDetailMapper.Map(fileProcesser);	
                if(supportingDetailsTable!=null) GenerationHelper.Add(Context.Model, new EPM.PlanningServerSupportingDetails(), planningServer, supportingDetailsTable);

                var textValueMapper = new EpmTextValuesMapper(Context);
                var textValues = textValueMapper.Map(fileProcesser);
                textValues?.ForEach(x => GenerationHelper.Add(Context.Model, new EPM.PlanningServerMappedText(), planningServer, x));
            }

            // A "UniqueName" entry that is already in the data bag, under any casing, is kept.
            // Only when none matches is the computed unique name stored.
            if (planningServer.Data.Where(x => x.Key.Equals("UniqueName", StringComparison.InvariantCultureIgnoreCase)).Count() == 0)
            {
                planningServer.SetData("UniqueName", planningServer.UniqueName, typeof(string));
            }
            
            planningServers.Add(planningServer);
            // Popping restores the stack the caller passed in.
            Context.UniqueName.Pop();
            return planningServers;
        }
    }
}
