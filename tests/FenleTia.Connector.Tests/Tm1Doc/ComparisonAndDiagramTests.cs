/*
 * Each test writes small TM1 data folders under a temporary directory unique to that test. It
 * reads them with DocumentationGenerator into Model objects and passes those to TM1Compare,
 * FileComparer or EcosystemDiagram. Generate makes a baseline "Dev" and a revised "Prod" as
 * sibling folders under _dir, and TearDown removes _dir with everything in it. The last test needs
 * no files and builds a TM1Diagram only from objects created in memory, so it never creates _dir.
 */
using System;
using System.IO;
using System.Linq;
using DordaTix.Comparison;
using DordaTix.Deployment;
using DordaTix.Deployment.TM1.Comparison;
using DordaTix.Graphics;
using Fenletia.Connections;
using NUnit.Framework;
using RalroRex.Diagrams;
using RalroRex.Notifications;
using TM1;
using TM1.Environments.Diagrams;
using TM1.Generation;

namespace FenleTia.Connector.Tests.Tm1Doc
{
    /// <summary>
    /// Classes nothing in the program calls, run on two TM1 data folders made here: the snapshot
    /// comparison, the deployment file diff and the ecosystem diagram; and a TM1 diagram of
    /// objects made here.
    /// </summary>
    [TestFixture]
    public class ComparisonAndDiagramTests
    {
        private string _dir;

        [SetUp]
        public void SetUp()
        {
            // The Guid in "N" form, with no hyphens, keeps the folders of separate tests and runs
            // apart.
            _dir = Path.Combine(Path.GetTempPath(), "comparison-and-diagram-" + Guid.NewGuid().ToString("N"));
        }

        [TearDown]
        public void TearDown()
        {
            // The check is needed because the diagram-only test never creates _dir, and
            // Directory.Delete would throw on a missing folder.
            if (Directory.Exists(_dir))
                Directory.Delete(_dir, true);
        }

        private static void Write(string folder, string name, params string[] lines)
        {
            var path = Path.Combine(folder, name);
            // Creates parent folders, so a path such as "Sales}vues/Default.vue" can be written
            // before its folder exists.
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // The lines are joined with CRLF and the file also ends with a CRLF.
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
        }

        /// <summary>
        /// A data folder with cube Sales, its rule and a view; revised adds a view and changes the rule.
        /// </summary>
        private Model Generate(string name, bool revised)
        {
            var folder = Path.Combine(_dir, name);
            Write(folder, "Region.dim", "");
            Write(folder, "Sales.cub", "");
            // The two versions differ only in the multiplier, 2 against 3. This is the change the
            // rule file diff must report.
            Write(folder, "Sales.rux", "SKIPCHECK;", revised ? "['Total'] = N: ['Units'] * 3;" : "['Total'] = N: ['Units'] * 2;", "FEEDERS;");
            Write(folder, Path.Combine("Sales}vues", "Default.vue"), "375,", "376,0", "384,1", "385,1");
            // Only the revised model gets the second view, Budget, which the snapshot comparison
            // must find.
            if (revised)
                Write(folder, Path.Combine("Sales}vues", "Budget.vue"), "375,", "376,0", "384,1", "385,1");
            // Database and configuration directories both point at the one folder. The filter
            // lists just the file kinds written above.
            var connection = new Connection
            {
                ID = Guid.NewGuid(),
                Name = name,
                DataBaseDirectory = folder,
                ConfigurationDirectory = folder,
                FileFilteringExpression = "CUB|DIM|VUE|RUX"
            };
            // .Result blocks until generation finishes. Output goes under _dir, next to the model
            // folders.
            var model = new DocumentationGenerator(new ProgressReport()).Generate(null, connection, _dir, null).Result;
            // Stored snapshots carry their hash values (GenerationFactory.CalculateModelHashValues).
            model.UpdateHashValues();
            return model;
        }

        [Test]
        public void SnapshotCompareFindsAddedView()
        {
            var baseline = Generate("Dev", false);
            var revised = Generate("Prod", true);

            // Both models hold a single cube, Sales, so the two cubes are compared directly.
            var result = new TM1Compare().Compare(baseline.Cubes.Single(), revised.Cubes.Single(), true);

            // Views are matched by their unique names, cube@view.
            var views = result.Differences["Views"];
            // Default exists on both sides; Budget exists only in the revised cube.
            Assert.That(views.Keys, Is.EquivalentTo(new[] { "Sales@Default", "Sales@Budget" }));
            Assert.That(views["Sales@Default"].ResultStatus, Is.EqualTo(TM1Compare.ComparisonStatus.Equal));
            Assert.That(views["Sales@Budget"].ResultStatus, Is.EqualTo(TM1Compare.ComparisonStatus.Added));
            // One added view is enough to make the whole result unequal.
            Assert.That(result.AreEqual, Is.False);
        }

        [Test]
        public void FileDiffOfRuleShowsChangedText()
        {
            var baseline = Generate("Dev", false);
            var revised = Generate("Prod", true);

            var result = new FileComparer(null).SingleObjectCompare(baseline.Objects.OfType<Rule>().Single(), revised.Objects.OfType<Rule>().Single());

            // Results are grouped by logical name, and the rule falls under "TM1.Rule".
            var pair = result["TM1.Rule"].First();
            Assert.That(pair.Status, Is.EqualTo(CompareStatus.ValueChanged));
            // The raw diff marks removed and inserted text with del and ins tags, here for the
            // changed multiplier.
            Assert.That(pair.RawResult, Does.Contain("<del").And.Contain("<ins"));
        }

        [Test]
        public void EcosystemDiagramDrawsMappedModels()
        {
            var dev = Generate("Dev", false);
            var prod = Generate("Prod", true);
            var diagram = new EcosystemDiagram { Name = "Estate", Configuration = new EcosystemDiagramConfiguration() };
            // Each connection is registered before GetConnectionConfigByID looks up its
            // configuration.
            diagram.Configuration.AddConnection(dev.ConnectionID);
            diagram.Configuration.AddConnection(prod.ConnectionID);

            diagram.AddApplicationDiagram(dev, diagram.Configuration.GetConnectionConfigByID(dev.ConnectionID), "Dev");
            diagram.AddApplicationDiagram(prod, diagram.Configuration.GetConnectionConfigByID(prod.ConnectionID), "Prod");
            // The manual Dev-to-Prod mapping is what produces the "->" edge checked below.
            diagram.AddEnvironmentMappingsByApp(new[] { new EnvironmentByAppMapping { sConnectionID = dev.ConnectionID, tConnectionID = prod.ConnectionID, MappingType = "Manual" } });
            // The diagram is computed here, before Diagram is read for its DOT text.
            diagram.CalculateDiagram();
            var dot = diagram.Diagram.ToDot();

            // The DOT text is also passed as the assertion message, so a failure shows what was
            // drawn.
            Assert.That(dot, Does.StartWith("digraph").And.Contain("Dev").And.Contain("Prod").And.Contain("->"), dot);
        }

        [Test]
        public void Tm1DiagramSharesOneConnectorPerServerAndHidesControlObjects()
        {
            var diagram = new TM1Diagram { ControlObjectsON = false };
            var clients = new Cube { Name = "}Clients" };
            // The focus node is set first, so the flow added to }Clients is classed as leaving the
            // focus node.
            diagram.SetFocusNode(new DiagramNode(new Cube { Name = "Sales" }));
            diagram.AddFlowNodeToList(new[] { clients });
            Assert.That(diagram.Flows.Single().FlowCategory, Is.EqualTo(FlowCategory.FromFocusNode));

            var files = new[] { new TextDataSource { Name = "a.csv" }, new TextDataSource { Name = "b.csv" } };
            foreach (var file in files)
                diagram.AddNode(new DiagramNode(file));
            var remote = Guid.NewGuid();
            // Both file sources map to the same remote connection ID, each with a fresh source
            // connection ID.
            diagram.AddExternalMappingToDiagram(files.Select(x => new EnvironmentByAppMapping { MappingType = "Automatic", sConnectionID = Guid.NewGuid(), sDataSourceID = x.ID, tConnectionID = remote, tConnectionName = "Prod" }).ToList());
            // Both file flows must end at the one node returned for the remote connection, not at
            // one node per file.
            Assert.That(diagram.Flows.Where(x => x.SourceNode.Node is TextDataSource).Select(x => x.TargetNode), Is.All.SameAs(diagram.GetNode(remote)));

            var dot = diagram.ToDot();
            // The }Clients flow exists, yet with ControlObjectsON false the cube's ID must not
            // appear in the DOT output.
            Assert.That(dot, Does.Not.Contain(clients.ID.ToString()), dot);
        }
    }
}
