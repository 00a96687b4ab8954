/*
 * Builds RuleSets of two SearchRules on Name, compiles them with RuleEngine against TestCube, and
 * filters cubes with them, joining the rules with OR and then with AND. A typed set is also
 * checked. Another test turns a set into a DataSet.
 */
using System.Collections.Generic;
using System.Linq;
using NUnit.Framework;
using RALVIFEN.Search;

namespace FenleTia.Connector.Tests.Core
{
    /// <summary>
    /// Search rules compiled by RuleEngine for a model type and applied by a RuleSet.
    /// </summary>
    [TestFixture]
    public class SearchTests
    {
        [Test]
        public void RuleSetJoinedWithOrKeepsValuesThatPassAnyRule()
        {
            var ruleSet = new RuleSet { RulesOperator = "OR" };
            ruleSet.AddRule(new SearchRule("Name", "Equal", "Sales"));
            ruleSet.AddRule(new SearchRule("Name", "StartsWith", "Co"));
            // Each rule is compiled against TestCube, and the same compiled list is reused after
            // the operator changes.
            var compiled = ruleSet.Rules.Select(r => RuleEngine.CompileRule(r, typeof(TestCube))).ToList();
            var cubes = new List<TestCube> { new TestCube { Name = "Sales" }, new TestCube { Name = "Costs" }, new TestCube { Name = "Plan" } };

            var kept = ruleSet.ValidateRules(compiled, cubes).Cast<TestCube>().Select(c => c.Name);

            // Sales passes Equal "Sales" and Costs passes StartsWith "Co", while Plan passes
            // neither rule, so OR keeps two of the three cubes.
            Assert.That(kept, Is.EquivalentTo(new[] { "Sales", "Costs" }));
            ruleSet.RulesOperator = "AND";
            // No name both equals "Sales" and starts with "Co", so joining the same rules with AND
            // keeps nothing.
            Assert.That(ruleSet.ValidateRules(compiled, cubes), Is.Empty);

            // The typed set compiles its own rules and joins them the same way.
            var typed = new RuleSet<TestCube> { RulesOperator = "OR", Rules = ruleSet.Rules };
            Assert.That(typed.ValidateRules(cubes).Select(c => c.Name), Is.EquivalentTo(new[] { "Sales", "Costs" }));
        }

        [Test]
        public void RuleSetWithTwoRulesGivesOneRuleTableOfTwoRows()
        {
            var ruleSet = new RuleSet { Name = "Cubes", DataType = "TestCube" };
            ruleSet.AddRule(new SearchRule("Name", "Equal", "Sales"));
            ruleSet.AddRule(new SearchRule("Name", "StartsWith", "Co"));

            var dataSet = ruleSet.ToDataSet();

            // The two rules are expected as two rows of the SearchRules table, in the order they
            // were added, with their target values.
            Assert.That(dataSet.Tables["SearchRules"].Rows.Cast<System.Data.DataRow>().Select(r => (string)r["TargetValue"]), Is.EqualTo(new[] { "Sales", "Co" }));
        }
    }
}
