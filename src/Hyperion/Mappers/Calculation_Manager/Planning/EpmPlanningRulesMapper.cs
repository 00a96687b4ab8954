/*
 * Reads every file in the "Rules" folder under the reader's path as XML into a
 * CalculationManagerBusinessRule. Each rule gets the model as its context and is flattened against
 * the name stack, with the file name pushed. Order values are then assigned to the rule's nested
 * objects. Scripts, components, variable references and variables take their order from
 * dictionaries on the rule keyed by id. Loops, statements and if objects are numbered 1, 2, 3 in
 * the order their names come out of queues on the rule. The rules are returned in the order
 * Directory.GetFiles lists the files.
 */
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using System.Collections.Generic;
using System.IO;
using System.Xml;
using System.Xml.Serialization;
using System.Linq;
using System;

namespace Hyperion.Mappers.Calculation_Manager.Planning
{
    using Hyperion.Helpers.Files;
    public class EpmPlanningRulesMapper : BaseMapper<FileReader, List<CalculationManagerBusinessRule>>
    {

        public EpmPlanningRulesMapper(GenerationContext context) : base(context, null)
        {
        }

        public override List<CalculationManagerBusinessRule> Map(FileReader from)
        {
            var businessRules = new List<CalculationManagerBusinessRule>();
            var directory = Path.Combine(from.PathToProcess, "Rules");

            if (Directory.Exists(directory))
            {
                var files = Directory.GetFiles(directory);
                foreach (var file in files)
                {
                    try
                    {
                        var serializer = new XmlSerializer(typeof(CalculationManagerBusinessRule));
                        // On Windows, where the separator is a backslash, the \\?\ prefix lets the
                        // full path exceed the usual path-length limit; on other platforms the
                        // path is used unchanged.
                        XmlReader reader = XmlReader.Create(new StreamReader((Path.DirectorySeparatorChar == '\\' ? @"\\?\" : "") + $"{file}"));
                        var businessRule = (CalculationManagerBusinessRule)serializer.Deserialize(reader);

                        // The file name without its extension stays on the name stack through
                        // every unique-name comparison below, and it is popped only after the rule
                        // has been added.
                        Context.UniqueName.Push(System.IO.Path.GetFileNameWithoutExtension(file));
                        businessRule.Context = Context.Model;
                        // This runs before every ordering step below, and those steps read the
                        // rule's UniqueName, its order dictionaries and queues, and its children's
                        // unique names.
                        businessRule.Flatten(Context.UniqueName);

                        var scriptsWithParentLoopingIdOrConditionalId = businessRule.DfsGetChildrenOfType<Script>().ToList();
                        foreach (var script in scriptsWithParentLoopingIdOrConditionalId)
                        {
                            // A script's order is looked up by its parent's id, and the parent's
                            // LogicalName decides which id: a component uses ComponentId and a
                            // Calculation Manager rule uses CalculationManagerRuleId. A script
                            // under any other parent, or whose id is missing from
                            // ScriptOrderByParentId, keeps its current Order.
                            if (script.Parent.LogicalName.Equals("EPM.Component"))
                            {
                                var component = (Component)script.Parent;
                                if (businessRule.ScriptOrderByParentId.ContainsKey(component.ComponentId))
                                    script.Order = businessRule.ScriptOrderByParentId[component.ComponentId];
                            }
                            else if (script.Parent.LogicalName.Equals("EPM.CalculationManagerRule"))
                            {
                                var calculationManagerRule = (CalculationManagerRule)script.Parent;
                                if (businessRule.ScriptOrderByParentId.ContainsKey(calculationManagerRule.CalculationManagerRuleId))
                                    script.Order = businessRule.ScriptOrderByParentId[calculationManagerRule.CalculationManagerRuleId];
                            }
                        }

                        //Apply Order as it was in the XML
                        var components = businessRule.DfsGetChildrenOfType<Component>().ToList();
                        foreach (var component in components)
                        {
                            // A component whose id is absent from ComponentOrderById keeps its
                            // existing Order; the same holds for the variable references and
                            // variables below.
                            if (businessRule.ComponentOrderById.ContainsKey(component.ComponentId))
                                component.Order = businessRule.ComponentOrderById[component.ComponentId];
                        }

                        var variableReferences = businessRule.DfsGetChildrenOfType<CalculationManagerVariableReference>().ToList();
                        foreach (var calculationManagerVariableReference in variableReferences)
                        {
                            if (businessRule.CalculationManagerVariableReferenceOrderById.ContainsKey(calculationManagerVariableReference.CalculationManagerVariableReferenceId))
                                calculationManagerVariableReference.Order = businessRule.CalculationManagerVariableReferenceOrderById[calculationManagerVariableReference.CalculationManagerVariableReferenceId];
                        }

                        var variables = businessRule.DfsGetChildrenOfType<CalculationManagerVariable>().ToList();
                        foreach (var calculationManagerVariable in variables)
                        {
                            if (businessRule.CalculationManagerVariableOrderById.ContainsKey(calculationManagerVariable.CalculationManagerVariableId))
                                calculationManagerVariable.Order = businessRule.CalculationManagerVariableOrderById[calculationManagerVariable.CalculationManagerVariableId];
                        }

                        // Get the looping objects
                        var loopObjs = businessRule.DfsGetChildrenOfType<Loop>(traverseChildrenOfSolution: true).ToList();
                        // Numbering starts at 1 and follows queue order; Dequeue empties
                        // LoopOrder, so a second pass over the same rule would find nothing left
                        // to number.
                        var count = 1;
                        while (businessRule.LoopOrder.Count > 0)
                        {
                            var thisLoopUniqueNameAfterRule = businessRule.LoopOrder.Dequeue();
                            // An entry is matched by the full unique name: the rule's unique name,
                            // a dot, then the queued name. Unlike the statement and if passes, an
                            // entry with no match makes First throw instead of being skipped.
                            var loop = loopObjs.Where(x => x.UniqueName.Equals($"{businessRule.UniqueName}.{thisLoopUniqueNameAfterRule}")).First();
                            loop.Order = count;
                            count = count + 1;
                        }

                        // Get the statement objects
                        var statementObjs = businessRule.DfsGetChildrenOfType<Statement>(traverseChildrenOfSolution: true).ToList();
                        count = 1;
                        while (businessRule.StatementOrder.Count > 0)
                        {
                            var thisStatementUniqueNameAfterRule = businessRule.StatementOrder.Dequeue();
                            // A name with no match is skipped without using up a number: for a
                            // queue of "A", "X", "B" where only X has no statement, A gets order 1
                            // and B gets order 2.
                            if (statementObjs.Where(x => x.UniqueName.Equals($"{businessRule.UniqueName}.{thisStatementUniqueNameAfterRule}")).Any())
                            {
                                var statement = statementObjs.Where(x => x.UniqueName.Equals($"{businessRule.UniqueName}.{thisStatementUniqueNameAfterRule}")).First();
                                statement.Order = count;
                                count = count + 1;
                            }
                        }

                        // Get the if statement objects
                        var ifObj = businessRule.DfsGetChildrenOfType<If>(traverseChildrenOfSolution: true).ToList();
                        // Numbering restarts at 1 and works as for statements, driven by IfOrder.
                        count = 1;
                        while (businessRule.IfOrder.Count > 0)
                        {
                            var thisIfUniqueNameAfterRule = businessRule.IfOrder.Dequeue();
                            if (ifObj.Where(x => x.UniqueName.Equals($"{businessRule.UniqueName}.{thisIfUniqueNameAfterRule}")).Any())
                            {
                                var ifObject = ifObj.Where(x => x.UniqueName.Equals($"{businessRule.UniqueName}.{thisIfUniqueNameAfterRule}")).First();
                                ifObject.Order = count;
                                count = count + 1;
                            }
                        }

                        businessRules.Add(businessRule);
                        Context.UniqueName.Pop();

                    }
                    catch(System.Exception ex)
                    {
                        throw ex;
                    }
                }

            }
            return businessRules;
        }


    }
}
