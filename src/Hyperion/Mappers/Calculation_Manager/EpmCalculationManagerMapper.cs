/*
 * Attaches Calculation Manager business rules to plan types that are already in the model.
 * Top-level folders under the reader's path are matched to planning servers, and their subfolders
 * to plan types of the matching planning application. Each matched plan-type folder goes to
 * EpmPlanningRulesMapper, and every rule it returns is linked to that plan type. The method itself
 * returns an empty list, so the results can only be reached through the model.
 */
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using System.Collections.Generic;
using System.Linq;
using System.IO;
using Hyperion.Mappers.Calculation_Manager.Planning;
using System;

namespace Hyperion.Mappers.Calculation_Manager
{
    using Hyperion.Helpers.Files;

    public class EpmCalculationManagerMapper : BaseMapper<FileReader, List<CalculationManagerBusinessRule>>
    {
    
        public EpmCalculationManagerMapper(GenerationContext context) : base(context, null)
        {
        }

        public override List<CalculationManagerBusinessRule> Map(FileReader from)
        {

            // Each subfolder name must match a planning server named "HP-" plus that name,
            // ignoring case; a folder with no match is passed over.
            var directories = Directory.GetDirectories(from.PathToProcess);
            foreach (var directory in directories)
            {
                var info = new DirectoryInfo(directory).Name;
                var planningServer = Context.Model.GetObjects<PlanningServer>().FirstOrDefault(x => x.Name.Equals($"HP-{info}", System.StringComparison.InvariantCultureIgnoreCase));
                if (planningServer == null)
                {
                    continue;
                }
                var planningApplications = planningServer.GetRelationshipsTargetOfType<PlanningApplication>();
                // The application must carry the server's full name, with square brackets ignored:
                // for folder "Fin", server "HP-Fin" matches an application named "[HP-Fin]" or
                // "hp-fin".
                var planningApplication = planningApplications.FirstOrDefault(x => x.Name.Replace("[", "").Replace("]", "").Equals(planningServer.Name, System.StringComparison.InvariantCultureIgnoreCase));

                if (planningApplication != null)
                {
                    Context.UniqueName.Push(planningServer.Name);

                    var path = Path.Combine(from.PathToProcess, info);
                    var planTypesToProcess = Directory.GetDirectories(path);
                    var map = new EpmPlanningRulesMapper(Context);
                    foreach (var planTypeFolder in planTypesToProcess)
                    {
                        var planInfo = new DirectoryInfo(planTypeFolder).Name;
                        // Plan-type subfolders with no plan type of the same name, ignoring case,
                        // are skipped.
                        var plans = planningApplication.GetRelationshipsTargetOfType<PlanType>();
                        var currentPlan = plans.FirstOrDefault(x => x.Name.Equals(planInfo, System.StringComparison.InvariantCultureIgnoreCase));
                        if (currentPlan != null)
                        {
                            // Rules are mapped before the plan type name is pushed, so their
                            // unique names are built while the server name, not the plan type, is
                            // on the stack.
                            var rules = map.Map(new FileReader(Path.Combine(path, planInfo)));
                            Context.UniqueName.Push(currentPlan.Name);

                            rules.ForEach(x => ObjectHelper.Add(currentPlan, new PlanTypeCalculationManagerBusinessRule(), x));

                            Context.UniqueName.Pop();

                        }
                    }
                    Context.UniqueName.Pop();
                }
               
            }

            return new List<CalculationManagerBusinessRule>();
           
        }
    }
}
