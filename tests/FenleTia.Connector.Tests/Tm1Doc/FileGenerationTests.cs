/*
 * Each test writes TM1 files into Dir, supplied by the TempFolderTest base class. It reads them
 * with DocumentationGenerator through a file connection. The model is then serialized with
 * xContextConverter and parsed back to JSON, so the checks see the uploaded form. Objects are
 * found by LogicalName and Name, and relationships by resolving their source and target IDs to
 * object names. Has and Linked are internal static so another test class can reuse them. The FTP
 * test only checks that generation is refused before any files are read.
 */
using System;
using System.IO;
using System.Linq;
using Fenletia.Connections;
using Hyperion.Helpers;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using RalroRex.Notifications;
using TM1.Generation;

namespace FenleTia.Connector.Tests.Tm1Doc
{
    /// <summary>
    /// The documentation job's file path: a TM1 data folder read by DocumentationGenerator, the
    /// model written with xContextConverter as the job uploads it.
    /// </summary>
    [TestFixture]
    public class FileGenerationTests : FenleTia.Connector.Tests.Core.TempFolderTest
    {
        private void Write(string relativePath, params string[] lines)
        {
            var path = Path.Combine(Dir, relativePath);
            Directory.CreateDirectory(Path.GetDirectoryName(path));
            // Lines are joined with CRLF and the file ends with one, as in the comparison tests.
            File.WriteAllText(path, string.Join("\r\n", lines) + "\r\n");
        }

        private void WriteDataFolder()
        {
            Write("Region.dim", "");
            Write("Month.dim", "");
            Write("Sales.cub", "");
            // The rule has SKIPCHECK and FEEDERS but no UNDEFVALS, which is what the keyword
            // assertion expects.
            Write("Sales.rux", "SKIPCHECK;", "['Total'] = N: ['Units'] * 2;", "FEEDERS;");
            Write(Path.Combine("Region}subs", "North.sub"),
                "283,2", "11,20230101000000", "274,", "18,0", "275,", "270,1", "North");
            Write(Path.Combine("Sales}vues", "Default.vue"),
                "375,", "376,0", "384,1", "385,1");
            // A second cube with its own view named Default, so that ViewCount counts views per
            // cube.
            Write("Cost.cub", "");
            Write(Path.Combine("Cost}vues", "Default.vue"),
                "375,", "376,0", "384,1", "385,1");
            // The readable entries name parameter pYear, variables vRegion, vMonth and vValue,
            // cube Sales and view Default. The process, data source and relationship assertions
            // below rely on these names.
            Write("LoadSales.pro",
                "601,100", "602,\"LoadSales\"", "562,\"VIEW\"", "586,\"Sales\"", "585,\"Sales\"", "564,",
                "566,0", "567,\",\"", "568,\"\"\"\"", "570,Default", "571,", "569,0", "592,0",
                "560,1", "pYear", "561,1", "2", "590,1", "pYear,\"2023\"", "637,1", "pYear,\"\"",
                "577,3", "vRegion", "vMonth", "vValue", "578,3", "2", "2", "1",
                "572,2", "#****Begin: Generated Statements***", "#****End: Generated Statements****",
                "573,0",
                "574,2", "sCube = 'Sales';", "CellPutN(vValue, sCube, vRegion, vMonth);",
                "575,0", "576,");
            // The chore runs LoadSales with the value "2024". The model pairs it with the process
            // parameter, which gives "pYear=2024".
            Write("Nightly.cho",
                "530,20230101010000", "531,000001000000", "532,1", "6,\"LoadSales\"", "560,1", "\"2024\"", "533,1");
        }

        private static Connection FileConnection(string folder)
        {
            // Database and configuration directories are the same folder, and the filter admits
            // all seven file kinds written here.
            return new Connection
            {
                ID = Guid.NewGuid(),
                Name = "Files",
                DataBaseDirectory = folder,
                ConfigurationDirectory = folder,
                FileFilteringExpression = "CUB|DIM|SUB|VUE|RUX|PRO|CHO"
            };
        }

        /// <summary>
        /// Checks on the model JSON, used by the REST test as well.
        /// </summary>
        internal static bool Has(JToken list, string logicalName, string name)
        {
            // A missing key casts to null and so never matches. An empty list gives false.
            return list.Any(o => (string)o["LogicalName"] == logicalName && (string)o["Name"] == name);
        }

        internal static bool Linked(JObject json, string logicalName, string source, string target)
        {
            // Maps object IDs to names. ToDictionary throws on a duplicate ID, and the lookups
            // throw if a relationship points to an ID that is not among the objects.
            var names = json["Objects"].ToDictionary(o => (string)o["ID"], o => (string)o["Name"]);
            return json["Relationships"].Any(r => (string)r["LogicalName"] == logicalName &&
                                                  names[(string)r["SourceID"]] == source && names[(string)r["TargetID"]] == target);
        }

        [Test]
        public void DataFolderGivesModelWithObjectsAndRelationships()
        {
            WriteDataFolder();

            var model = new DocumentationGenerator(new ProgressReport())
                .Generate(null, FileConnection(Dir), @"C:\Temp", null).Result;
            // The model is serialized and parsed back, so the assertions see the JSON as the job
            // uploads it.
            var json = JObject.Parse(JsonConvert.SerializeObject(model, new xContextConverter()));
            var objects = json["Objects"];

            // The full JSON is the failure message, so a missing object can be found by reading
            // it.
            Assert.That(Has(objects, "TM1.Dimension", "Region") && Has(objects, "TM1.Dimension", "Month"), json.ToString());
            Assert.That(Has(objects, "TM1.Cube", "Sales"));
            Assert.That(Has(objects, "TM1.Rule", "Sales"));
            // The rule file's keywords are read into the rule.
            var rule = objects.Single(o => (string)o["LogicalName"] == "TM1.Rule");
            // A missing key would make the bool cast throw, so the rule must carry all three
            // flags.
            Assert.That((bool)rule["SkipCheck"] && (bool)rule["Feeders"] && !(bool)rule["Undefvals"], rule.ToString());
            Assert.That(Has(objects, "TM1.Subset", "North"));
            Assert.That(Has(objects, "TM1.NativeView", "Default"));
            // Views of the same name in two cubes both count.
            Assert.That((int)json["ViewCount"], Is.EqualTo(2));
            Assert.That(Has(objects, "TM1.Process", "LoadSales"));
            Assert.That(Has(objects, "TM1.ProcessParameter", "pYear"));
            Assert.That(Has(objects, "TM1.ProcessVariable", "vValue"));
            Assert.That(Has(objects, "TM1.ViewDataSource", "LoadSales"));
            Assert.That(Has(objects, "TM1.Chore", "Nightly"));
            // "ParemeterValues" is the property name exactly as it appears in the JSON.
            Assert.That(objects.Any(o => (string)o["LogicalName"] == "TM1.ChoreProcess" && (string)o["ParemeterValues"] == "pYear=2024"));

            Assert.That(Linked(json, "TM1.CubeRule", "Sales", "Sales"));
            Assert.That(Linked(json, "TM1.DimensionSubset", "Region", "North"));
            Assert.That(Linked(json, "TM1.CubeView", "Sales", "Default"));
            // The view data source is named after its process, so source and target are both
            // LoadSales.
            Assert.That(Linked(json, "TM1.ProcessDataSourceRelationship", "LoadSales", "LoadSales"));
            Assert.That(Linked(json, "TM1.ProcessDataSourceLocationRelationship", "LoadSales", "Default"));
            Assert.That(Linked(json, "TM1.CubeSourceProcess", "LoadSales", "Sales"));
            Assert.That(Linked(json, "TM1.ProcessChore", "LoadSales", "Nightly"));
            Assert.That(Linked(json, "TM1.ChoreProcessesProcess", "LoadSales", "LoadSales"));
        }

        [Test]
        public void NestedRuleRegionsKeepTheirOwnText()
        {
            Write("Sales.cub", "");
            // Inner sits inside Outer: A comes before Inner, B is inside it and C comes after it.
            Write("Sales.rux", "SKIPCHECK;", "#Region Outer", "['A'] = N: 1;", "#Region Inner", "['B'] = N: 2;", "#EndRegion",
                "['C'] = N: 3;", "#EndRegion", "FEEDERS;");

            var model = new DocumentationGenerator(new ProgressReport())
                .Generate(null, FileConnection(Dir), @"C:\Temp", null).Result;
            var json = JObject.Parse(JsonConvert.SerializeObject(model, new xContextConverter()));
            // Keyed by name. The expected keys are upper case even though the file writes Outer
            // and Inner.
            var regions = json["Objects"].Where(o => (string)o["LogicalName"] == "TM1.TM1Region")
                .ToDictionary(o => (string)o["Name"], o => (string)o["SourceCode"]);

            // The inner region holds only its own line; the outer region takes in all three,
            // including the inner text.
            Assert.That(regions["INNER"], Does.Contain("['B']").And.Not.Contain("['A']"), json.ToString());
            Assert.That(regions["OUTER"], Does.Contain("['A']").And.Contain("['B']").And.Contain("['C']"));
        }

        [Test]
        public void FtpConnectionIsRefused()
        {
            var connection = FileConnection("ftp://localhost/tm1/data");

            // Wait wraps the task's failure in an AggregateException, so the check reads its
            // InnerException.
            var e = Assert.Throws<AggregateException>(() =>
                new DocumentationGenerator(new ProgressReport()).Generate(null, connection, Dir, null).Wait());

            Assert.That(e.InnerException.Message, Is.EqualTo("Documentation generation is not allowed for FTP connections."));
        }
    }
}
