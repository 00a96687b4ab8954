/*
 * Each test writes a model as JSON text into its own folder, imports it into a fresh TestModel
 * with Json.JsonImport, and then checks the result. SmallModel is the common input, and
 * WithRelationship or string Replace calls make the variants. One round-trip test writes the
 * imported model with xContextConverter and reads it back with JsonContextConverter, expecting the
 * same IDs, names, values, hashes and links. The other tests query the imported graph, read the
 * same model from a delimited QSON file, and check SanitiseJson and XML serialization. ObjectNames
 * and Links turn a model into sorted strings, so the assertions don't depend on the order in which
 * objects or links were added.
 */
using System;
using System.IO;
using System.Linq;
using Hyperion.Helpers;
using Newtonsoft.Json;
using NUnit.Framework;
using RalroRex;
using RalroRex.Helpers;

namespace FenleTia.Connector.Tests.Core
{
    /// <summary>
    /// The documentation path: a model file read with Json.JsonImport, written out by Hyperion.Helpers'
    /// xContextConverter (the JSON that is uploaded), and read back with JsonContextConverter.
    /// </summary>
    [TestFixture]
    public class ModelJsonTests : TempFolderTest
    {
        /// <summary>
        /// Ns + a class name gives the LogicalName used in the model text; for example, Ns +
        /// "TestCube" gives "FenleTia.Connector.Tests.Core.TestCube", the TestCube class in
        /// CoreModel.cs.
        /// </summary>
        private const string Ns = "FenleTia.Connector.Tests.Core.";

        /// <summary>
        /// Every call writes the same file name, so a second call in one test replaces the first
        /// file; Dir is new for each test.
        /// </summary>
        private string WriteModelFile(string text)
        {
            string path = Path.Combine(Dir, "model.json");
            File.WriteAllText(path, text);
            return path;
        }

        /// <summary>
        /// The model has one context named Finance, cubes Sales and Costs, dimensions Region and
        /// Month, and three links: Sales→Region, Sales→Month and Costs→Month. Sales has a
        /// description with escaped quotes and Order given as the text "2", and Region has a
        /// SourceFile. The tests below edit this text by exact match, so the spacing of
        /// "TargetName": "Region" and "Relationships": [ has to stay as it is.
        /// </summary>
        private static string SmallModel()
        {
            return @"{
  ""Contexts"": [ { ""LogicalName"": """ + Ns + @"TestModel"", ""QDOperation"": ""Update"", ""Name"": ""Finance"" } ],
  ""Objects"": [
    { ""LogicalName"": """ + Ns + @"TestCube"", ""Name"": ""Sales"", ""Description"": ""Sales by \""region\"""", ""Order"": ""2"" },
    { ""LogicalName"": """ + Ns + @"TestCube"", ""Name"": ""Costs"" },
    { ""LogicalName"": """ + Ns + @"TestDimension"", ""Name"": ""Region"", ""SourceFile"": ""Region.dim"" },
    { ""LogicalName"": """ + Ns + @"TestDimension"", ""Name"": ""Month"" }
  ],
  ""Relationships"": [
    { ""LogicalName"": """ + Ns + @"TestCubeDimension"", ""SourceName"": ""Sales"", ""SourceLogicalName"": """ + Ns + @"TestCube"", ""TargetName"": ""Region"", ""TargetLogicalName"": """ + Ns + @"TestDimension"" },
    { ""LogicalName"": """ + Ns + @"TestCubeDimension"", ""SourceName"": ""Sales"", ""SourceLogicalName"": """ + Ns + @"TestCube"", ""TargetName"": ""Month"", ""TargetLogicalName"": """ + Ns + @"TestDimension"" },
    { ""LogicalName"": """ + Ns + @"TestCubeDimension"", ""SourceName"": ""Costs"", ""SourceLogicalName"": """ + Ns + @"TestCube"", ""TargetName"": ""Month"", ""TargetLogicalName"": """ + Ns + @"TestDimension"" }
  ]
}";
        }

        /// <summary>
        /// Each link becomes "LogicalName:Source-&gt;Target", and sorting makes the arrays
        /// comparable across import, round trip and edited inputs.
        /// </summary>
        private static string[] Links(xContext model)
        {
            return model.Relationships.Select(r => r.LogicalName + ":" + r.Source.Name + "->" + r.Target.Name).OrderBy(s => s).ToArray();
        }

        private static string[] ObjectNames(xContext model)
        {
            return model.Objects.Select(o => o.LogicalName + ":" + o.Name).OrderBy(s => s).ToArray();
        }

        [Test]
        public void JsonImport_BuildsObjectsAndRelationships()
        {
            var model = new TestModel();
            // Here the data argument is null and only a path is given, and the objects still
            // appear, so the file is read from the path; the QSON test passes data it has already
            // read.
            var errors = Json.JsonImport(null, model, WriteModelFile(SmallModel()));

            Assert.That(errors, Is.Empty);
            Assert.That(model.Name, Is.EqualTo("Finance"));
            Assert.That(ObjectNames(model), Is.EqualTo(new[] { Ns + "TestCube:Costs", Ns + "TestCube:Sales", Ns + "TestDimension:Month", Ns + "TestDimension:Region" }));
            var sales = model.GetObject<TestCube>("Sales");
            Assert.That(sales.Description, Is.EqualTo("Sales by \"region\""));
            Assert.That(sales.Order, Is.EqualTo(2), "imported as text, read as int");
            Assert.That(sales.Context, Is.SameAs(model));
            // A non-zero hash after import is the value that the round-trip test later expects to
            // see again.
            Assert.That(sales.HashValue, Is.Not.EqualTo(0UL));
            Assert.That(Links(model), Is.EqualTo(new[] {
                Ns + "TestCubeDimension:Costs->Month", Ns + "TestCubeDimension:Sales->Month", Ns + "TestCubeDimension:Sales->Region" }));
            // Sales is the source of two links, so its targets of type TestDimension are Month and
            // Region.
            Assert.That(sales.GetRelationshipsTargetOfType<TestDimension>().Select(d => d.Name).OrderBy(n => n), Is.EqualTo(new[] { "Month", "Region" }));
        }

        [Test]
        public void JsonImport_ReportsWhatItCannotPlace()
        {
            // Two edits are made: Sales→Region now targets a missing "Nowhere", and Month's class
            // becomes one that doesn't exist. The expected 4 errors are: Month can't be built (1),
            // Sales→Nowhere (2), and Sales→Month and Costs→Month, whose target is now missing (3,
            // 4). That leaves 3 objects and 0 relationships.
            var text = SmallModel()
                .Replace(@"""TargetName"": ""Region""", @"""TargetName"": ""Nowhere""")
                .Replace(Ns + @"TestDimension"", ""Name"": ""Month""", Ns + @"NoSuchClass"", ""Name"": ""Month""");
            var model = new TestModel();
            var errors = Json.JsonImport(null, model, WriteModelFile(text));

            // The error messages are joined into the assertion message, so a wrong count shows
            // what was reported.
            Assert.That(errors.Count, Is.EqualTo(4), string.Join("\n", errors.Select(e => e.Message)));
            Assert.That(errors.All(e => e is JsonImportException));
            Assert.That(model.Objects.Count, Is.EqualTo(3));
            Assert.That(model.Relationships.Count, Is.EqualTo(0));
        }

        [Test]
        public void ImportedModel_WrittenByXContextConverter_KeepsObjectsAndRelationships()
        {
            var model = new TestModel();
            Assert.That(Json.JsonImport(null, model, WriteModelFile(SmallModel())), Is.Empty);

            string json = JsonConvert.SerializeObject(model, new xContextConverter());

            // This checks the written JSON itself: the top-level LogicalName is the full class
            // name, and both arrays are present with 4 and 3 entries.
            var written = Newtonsoft.Json.Linq.JObject.Parse(json);
            Assert.That((string)written["LogicalName"], Is.EqualTo(Ns + "TestModel"));
            Assert.That(written["Objects"].Count(), Is.EqualTo(4));
            Assert.That(written["Relationships"].Count(), Is.EqualTo(3));

            Assert.That((Guid)written["ID"], Is.EqualTo(model.ID));
            Assert.That((string)written["Name"], Is.EqualTo("Finance"));

            // The reader rebuilds the context's own values, its objects and its relationships.
            var back = new JsonContextConverter().JsonStringToContext<TestModel>(json);

            Assert.That((back.ID, back.Name), Is.EqualTo((model.ID, "Finance")));

            Assert.That(ObjectNames(back), Is.EqualTo(ObjectNames(model)));
            // The object IDs must be the same set before and after, so reading doesn't assign new
            // IDs.
            Assert.That(back.Objects.Select(o => o.ID).OrderBy(g => g), Is.EqualTo(model.Objects.Select(o => o.ID).OrderBy(g => g)));
            Assert.That(Links(back), Is.EqualTo(Links(model)));
            var sales = back.GetObject<TestCube>("Sales");
            Assert.That(sales.Description, Is.EqualTo("Sales by \"region\""));
            Assert.That(sales.Order, Is.EqualTo(2));
            // Equal hashes show that the restored values are the same as the imported ones.
            Assert.That(sales.HashValue, Is.EqualTo(model.GetObject<TestCube>("Sales").HashValue));
            // SourceFile is marked NonComparable in CoreModel.cs, but it is still expected to
            // survive the write and the read.
            Assert.That(back.GetObject<TestDimension>("Region").SourceFile, Is.EqualTo("Region.dim"));
        }

        /// <summary>
        /// Puts one extra TestCubeDimension entry at the front of the Relationships array; its
        /// trailing comma fits because the original entries follow. The link type stays
        /// TestCubeDimension even when the given classes are two cubes or two dimensions.
        /// </summary>
        private static string WithRelationship(string model, string sourceClass, string source, string targetClass, string target)
        {
            return model.Replace(@"""Relationships"": [", @"""Relationships"": [
    { ""LogicalName"": """ + Ns + @"TestCubeDimension"", ""SourceName"": """ + source + @""", ""SourceLogicalName"": """ + Ns + sourceClass + @""", ""TargetName"": """ + target + @""", ""TargetLogicalName"": """ + Ns + targetClass + @""" },");
        }

        [Test, Timeout(20000)]
        public void DfsGetChildren_EndsOnARelationshipBackToTheRoot()
        {
            var model = new TestModel();
            // The added Region→Sales link closes a cycle Sales→Region→Sales. The Timeout makes the
            // test fail, rather than hang, if the walk keeps going around that cycle.
            Assert.That(Json.JsonImport(null, model, WriteModelFile(WithRelationship(SmallModel(), "TestDimension", "Region", "TestCube", "Sales"))), Is.Empty);

            var children = model.GetObject<TestCube>("Sales").DfsGetChildren().Select(o => o.Name).OrderBy(n => n);

            // The root Sales is not expected among its own children, even though it can be reached
            // again through Region.
            Assert.That(children, Is.EqualTo(new[] { "Month", "Region" }));
        }

        [Test]
        public void GetRelationshipTarget_GivesATargetOfTheObjectsOwnRelationships()
        {
            var model = new TestModel();
            Assert.That(Json.JsonImport(null, model, WriteModelFile(SmallModel())), Is.Empty);

            // Costs is the source of exactly one link, to Month. Month is only ever a target, so
            // it has no link of its own and the call gives null.
            Assert.That(model.GetObject<TestCube>("Costs").GetRelationshipTarget<TestDimension>().Name, Is.EqualTo("Month"));
            Assert.That(model.GetObject<TestDimension>("Month").GetRelationshipTarget<TestDimension>(), Is.Null);
        }

        [Test]
        public void GetByTypes_KeepsLikeTypedRelationshipsOfDifferentTypesApart()
        {
            var model = new TestModel();
            // Adds Sales→Costs (cube to cube) and Region→Month (dimension to dimension), both with
            // the same relationship class as the cube→dimension links.
            var text = WithRelationship(WithRelationship(SmallModel(), "TestCube", "Sales", "TestCube", "Costs"), "TestDimension", "Region", "TestDimension", "Month");
            Assert.That(Json.JsonImport(null, model, WriteModelFile(text)), Is.Empty);

            // The filter is on the relationship type plus the source and target types; only
            // Sales→Costs matches all three.
            var cubeToCube = model.Relationships.GetByTypes(typeof(TestCubeDimension), typeof(TestCube), typeof(TestCube));

            Assert.That(cubeToCube.Select(r => r.Source.Name + "->" + r.Target.Name), Is.EqualTo(new[] { "Sales->Costs" }));
        }

        [Test]
        public void QsonFile_IsReadWithItsDelimiter()
        {
            // Definition.ProcessFile reads .QSON files with FromQSonToObject(file, "$$#@@") and then
            // imports them with Json.JsonImport.
            // Structure quotes written as the delimiter; quotes inside values stay plain.
            string qson = SmallModel().Replace("\\\"", "\u0001").Replace("\"", "$$#@@").Replace("\u0001", "\"");
            string path = Path.Combine(Dir, "model.qson");
            File.WriteAllText(path, qson);

            dynamic data = xTransport.FromQSonToObject(path, "$$#@@");
            Assert.That((string)data.Objects[0].Description, Is.EqualTo("Sales by \"region\""));

            var model = new TestModel();
            // This passes the object already read from the QSON file together with its path, which
            // is how the delimited format reaches the import.
            var errors = Json.JsonImport(data, model, path);
            Assert.That(errors, Is.Empty);
            Assert.That(model.Objects.Count, Is.EqualTo(4));
            Assert.That(model.Relationships.Count, Is.EqualTo(3));
            Assert.That(model.GetObject<TestCube>("Sales").Description, Is.EqualTo("Sales by \"region\""));
        }

        [Test]
        public void SanitiseJson_KeepsAMatchWithoutAColon()
        {
            Assert.That(Json.SanitiseJson("[\"a\", \"b\"]"), Is.EqualTo("[\"a\", \"b\"]"));
        }

        [Test]
        public void XmlSerializationOfAnUnsupportedTypeFails()
        {
            // XmlSerializer can't write a dictionary; the failure is not handed back as XML text.
            Assert.That(() => global::TM1.Serialization.SerializeToString(new System.Collections.Generic.Dictionary<string, string>()), Throws.Exception);
        }
    }
}
