/*
 * Writes export folders into the test's folder, loads them with GenerationManager, and checks the
 * objects and links in the resulting Model. Load takes export names and turns each into a
 * PlanningConfiguration pointing at Dir, with no servers. Linked tests for a relationship of a
 * given type in a given direction. The folder name (HP-, CALC-, HSS- or RnA-) decides what is
 * read, as the last folder test shows. One test also compares two loads of a plan type. The last
 * test loads no folders and points ServiceUrl at an EssbaseServer from StandIns, filled with a
 * described server tree.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using EPM;
using Hyperion.Contracts;
using Hyperion.Lib.Generate;
using NUnit.Framework;
using StandIns;

namespace FenleTia.Connector.Tests.Epm
{
    /// <summary>
    /// GenerationManager.Load on lifecycle export folders written here, and on an Essbase server
    /// served by the Q service stand-in.
    /// </summary>
    [TestFixture]
    public class GenerationManagerTests : FenleTia.Connector.Tests.Core.TempFolderTest
    {
        /// <summary>
        /// Trimming removes the leading line break of the verbatim strings, so each XML declaration
        /// starts the file; the parent folders are created first because the paths are deep.
        /// </summary>
        private void Write(string path, string text)
        {
            var full = Path.Combine(Dir, path);
            Directory.CreateDirectory(Path.GetDirectoryName(full));
            File.WriteAllText(full, text.Trim() + "\n");
        }

        private static GenerationContext Context(GenerationManagerConfiguration configuration) =>
            new GenerationContext { Logger = new Loggers.NLogger(), Configuration = configuration };

        /// <summary>
        /// Every export name is looked up in Dir, and the empty server list keeps this load to
        /// files only.
        /// </summary>
        private Model Load(params string[] exportNames) =>
            new GenerationManager(Context(new GenerationManagerConfiguration
            {
                PlanningApplications = exportNames.Select(x => new PlanningConfiguration { ExportLocation = Dir, ExportName = x }).ToList(),
                EssbaseServers = new List<EssbaseServerConfiguration>()
            })).Load();

        /// <summary>
        /// Matches both the relationship type and the direction; source and target IDs must be
        /// exactly as given.
        /// </summary>
        private static bool Linked<TRel>(Model model, RalroRex.xObject source, RalroRex.xObject target) =>
            model.Relationships.Any(r => r is TRel && r.SourceID == source.ID && r.TargetID == target.ID);

        /// <summary>
        /// One form, Revenue, in plan type Plan1: Period on columns, Account on rows, one precision
        /// setting and two formattings.
        /// </summary>
        private void WritePlanType() =>
            Write("HP-Plan/resource/Plan Type/Plan1/Data Forms/Forms/Revenue.xml", @"
<?xml version=""1.0"" encoding=""UTF-8""?>
<form name=""Revenue"" dir=""Forms"" planType=""Plan1"">
  <query>
    <columns><segment><dimension name=""Period""/></segment></columns>
    <rows><segment><dimension name=""Account""/></segment></rows>
  </query>
  <displayOptions><precision currencyMin=""0"" currencyMax=""2""/></displayOptions>
  <formFormattings><formFormatting userName=""alice""/><formFormatting userName=""bob""/></formFormattings>
</form>");

        [Test]
        public void PlanningApplicationExportGivesItsArtifacts()
        {
            WritePlanType();
            const string artifacts = "HP-Plan/resource/Global Artifacts/";
            // The block between the header markers describes the Account dimension. The CSV rows
            // below it give two members: Revenue under Account, and Sales under Revenue.
            Write(artifacts + "Common Dimensions/Standard Dimensions/Account.csv", @"
#!-- HEADERBLOCK DIMENSION XML
<?xml version=""1.0"" encoding=""UTF-8""?>
<DIMENSIONS><Dimension name=""Account"" dimensionType=""Account""><Plan1Density>Sparse</Plan1Density><ValidForPlan1>true</ValidForPlan1><PlanTypes/></Dimension></DIMENSIONS>
#--!
Account, Parent, Alias: Default, Data Storage (Plan1)
Revenue,Account,Total Revenue,store
Sales,Revenue,,store");
            Write(artifacts + "Substitution Variables/CurYear.xml", @"
<?xml version=""1.0"" encoding=""UTF-8""?>
<java version=""1.6.0"" class=""java.beans.XMLDecoder"">
 <object class=""com.hyperion.planning.SubstitutionVariable"">
  <void property=""varName""><string>CurYear</string></void>
  <void property=""varValue""><string>FY26</string></void>
 </object>
</java>");
            Write(artifacts + "Smart Lists/Smart Lists.csv", @"
SmartList Name,Operation,Label,Display Order,Missing Label,Use Form Missing Label,Entry ID,Entry Name,Entry Label
Status,addsmartlist,Status,ID,LABEL_NONE,true,,,");
            Write(artifacts + "Exchange Rates/Rates.csv", @"
Table, Description, From Currency, To Currency, Method, Historical, Beg Balance, Year, Period, Average, Ending
Rates, Main, EUR, USD, Multiply, 1, 1, FY26, Jan, 1.1, 1.2");

            // The server takes the name of the export folder, HP-Plan.
            var model = Load("HP-Plan");

            var server = model.GetObjects<PlanningServer>().Single();
            Assert.AreEqual("HP-Plan", server.Name);
            var application = model.GetObjects<PlanningApplication>().Single();
            var plan = model.GetObjects<PlanType>().Single();
            Assert.AreEqual("Plan1", plan.Name);
            Assert.IsTrue(Linked<PlanningServerApplication>(model, server, application));
            Assert.IsTrue(Linked<PlanningApplicationPlanType>(model, application, plan));

            // The form, with its display options flattened onto it (a wrapper that is no object)
            var form = model.GetObjects<PlanningForm>().Single();
            Assert.AreEqual("Revenue", form.Name);
            Assert.IsTrue(Linked<DatabaseForm>(model, plan, form));
            Assert.IsTrue(Linked<PlanningFormPrecision>(model, form, model.GetObjects<Precision>().Single()));
            // Both query axes contribute a FormDimension: Period from the columns and Account from
            // the rows.
            CollectionAssert.AreEquivalent(new[] { "Period", "Account" }, model.GetObjects<FormDimension>().Select(x => x.Name));

            var dimension = model.GetObjects<PlanningDimension>().Single();
            Assert.AreEqual("Account", dimension.Name);
            var revenue = model.GetObjects<StandardDimension>().Single(x => x.Name == "Revenue");
            var sales = model.GetObjects<StandardDimension>().Single(x => x.Name == "Sales");
            // The parent column builds the chain: the dimension is linked to Revenue, and Revenue
            // to Sales.
            Assert.IsTrue(Linked<StandardDimensionChild>(model, dimension, revenue));
            Assert.IsTrue(Linked<StandardDimensionChild>(model, revenue, sales));
            // Indexed formattings take their position; the form leaves the name stack as it found it
            CollectionAssert.AreEquivalent(new[] { "[HP-Plan].[Plan1].[Revenue].[0].[alice]", "[HP-Plan].[Plan1].[Revenue].[1].[bob]" },
                model.GetObjects<FormFormatting>().Select(x => x.UniqueName));
            // The member's unique name has the export, its parent and itself, with no plan type or
            // form parts.
            Assert.AreEqual("[HP-Plan].[Revenue].[Sales]", sales.ValueString("UniqueName"));

            Assert.AreEqual("FY26", model.GetObjects<SubstitutionVariable>().Single(x => x.Name == "CurYear").VariableValue);
            Assert.AreEqual("Status", model.GetObjects<SmartList>().Single().Name);
            var rate = model.GetObjects<ExchangeRate>().Single();
            // The from and to currencies come from the third and fourth CSV columns of the single
            // rate row.
            Assert.AreEqual(("EUR", "USD"), (rate.FromCurrency, rate.ToCurrency));
        }

        [Test]
        public void ApplicationDefinitionGivesItsPlanTypesAndTheElementsAfterThem()
        {
            // ValidForPlan1 together with Plan1Name and Plan1CubeName give one plan type, named
            // Revenue with the cube name Rev.
            Write("HP-Plan/resource/Configuration/Properties/Application Definition.xpad", @"
<?xml version=""1.0"" encoding=""UTF-8""?>
<application name=""Plan"">
  <PlanTypes>
    <ValidForPlan1>true</ValidForPlan1>
    <Plan1Name>Revenue</Plan1Name>
    <Plan1CubeName>Rev</Plan1CubeName>
  </PlanTypes>
  <PlanningAppType>Workforce</PlanningAppType>
</application>");

            var model = Load("HP-Plan");

            var plan = model.GetObjects<PlanType>().Single();
            Assert.AreEqual(("Revenue", "Rev"), (plan.Name, plan.CubeName));
            Assert.AreEqual("Workforce", model.GetObjects<PlanningApplication>().Single().PlanningAppType);
        }

        /// <summary>
        /// Rule AggAll for plan type Plan1 with two components, Clear and Aggregate; two tests
        /// share it.
        /// </summary>
        private const string AggAllRule = @"
<?xml version=""1.0"" encoding=""UTF-8""?>
<HBRRepo version=""1.0"">
  <variables/>
  <rulesets/>
  <rules>
    <rule id=""101"" name=""AggAll"" product=""Planning"">
      <property name=""plantype"">Plan1</property>
    </rule>
  </rules>
  <components>
    <component id=""11"" name=""Clear"" product=""Planning""/>
    <component id=""12"" name=""Aggregate"" product=""Planning""/>
  </components>
</HBRRepo>";

        [Test]
        public void CalculationManagerRuleGoesToItsPlanType()
        {
            WritePlanType();
            // The rule sits under the folder of application Plan and plan type Plan1, which the
            // HP-Plan export also defines.
            Write("CALC-Rules/resource/Planning/Plan/Plan1/Rules/AggAll.xml", AggAllRule);
            // Folders of applications that were not loaded are passed over (nine, so the file system very likely lists one before "Plan")
            foreach (var other in "ABCDEFGHI")
                Directory.CreateDirectory(Path.Combine(Dir, "CALC-Rules/resource/Planning/Other" + other));

            // Both exports are loaded together, so the rule can be linked to the Plan1 plan type
            // built from HP-Plan.
            var model = Load("CALC-Rules", "HP-Plan");

            var rule = model.GetObjects<CalculationManagerBusinessRule>().Single();
            Assert.IsTrue(Linked<PlanTypeCalculationManagerBusinessRule>(model, model.GetObjects<PlanType>().Single(), rule));
            Assert.AreEqual("AggAll", model.GetObjects<CalculationManagerRule>().Single().Name);
            Assert.That(model.GetObjects<Component>().Select(x => x.Name), Is.EquivalentTo(new[] { "Clear", "Aggregate" }));
        }

        [Test]
        public void RuleFlattenedWithoutANameStackGivesItsComponents()
        {
            // The rule is read with XmlSerializer directly, without GenerationManager; trimming is
            // needed because the XML declaration must open the text.
            var rule = (CalculationManagerBusinessRule)new System.Xml.Serialization.XmlSerializer(typeof(CalculationManagerBusinessRule)).Deserialize(new StringReader(AggAllRule.Trim()));
            // Flatten adds what it finds to the rule's Context, so a fresh Model is set first.
            rule.Context = new Model();

            rule.Flatten();

            // Both components are expected even though no name stack was built.
            Assert.That(rule.Context.GetObjects<Component>().Select(x => x.Name), Is.EquivalentTo(new[] { "Clear", "Aggregate" }));
        }

        [Test]
        public void ComparisonOfPlanTypesGivesRemovedAndAddedForms()
        {
            WritePlanType();
            var baseline = Load("HP-Plan").GetObjects<PlanType>().Single();
            var revenue = Path.Combine(Dir, "HP-Plan/resource/Plan Type/Plan1/Data Forms/Forms/Revenue.xml");
            // The copy replaces every "Revenue" in the path and in the content, so the revised
            // load has a form Costs and no form Revenue.
            File.WriteAllText(revenue.Replace("Revenue", "Costs"), File.ReadAllText(revenue).Replace("Revenue", "Costs"));
            File.Delete(revenue);
            var revised = Load("HP-Plan").GetObjects<PlanType>().Single();

            // The comparison result groups differences in lists under Children, and these are
            // flattened to their Properties.
            var forms = new EPMLib.Comparison.EPMCompare().Compare(baseline, revised).Children.Values.SelectMany(x => x).Select(x => x.Properties).ToList();

            // The ?. is needed because an added form has no SourceObject and a removed one has no
            // TargetObject. Revenue exists only in the baseline (Removed), and Costs only in the
            // revision (Added).
            Assert.That(forms.Single(x => x.SourceObject?.Name == "Revenue").ComparisonStatus, Is.EqualTo(RalroRex.xCompareStatusObject.Removed));
            Assert.That(forms.Single(x => x.TargetObject?.Name == "Costs").ComparisonStatus, Is.EqualTo(RalroRex.xCompareStatusObject.Added));
        }

        [Test]
        [Timeout(60000)]
        public void DimensionHeaderWithoutChildElementsGivesTheDimension()
        {
            // The self-closing Dimension element has no Density, ValidFor or PlanTypes children.
            // The Timeout makes a load that doesn't finish fail the test instead of holding it.
            Write("HP-Plan/resource/Global Artifacts/Common Dimensions/Standard Dimensions/Account.csv", @"
#!-- HEADERBLOCK DIMENSION XML
<?xml version=""1.0"" encoding=""UTF-8""?>
<DIMENSIONS><Dimension name=""Account"" dimensionType=""Account""/></DIMENSIONS>
#--!
Account, Parent
Revenue,Account");

            Assert.AreEqual("Account", Load("HP-Plan").GetObjects<PlanningDimension>().Single().Name);
        }

        [Test]
        public void SharedServicesExportGivesUsersGroupsAndRoles()
        {
            const string native = "HSS-Users/resource/Native Directory/";
            // Each CSV file starts with a section marker line such as #user; Groups.csv has a
            // second section that adds the user to the group planners.
            Write(native + "Users.csv", @"
#user
id,provider,login_name,first_name,last_name,description,email,internal_id,password,active
alice,Native Directory,alice,Alice,Smith,Planner,alice@example.com,1,,true");
            Write(native + "Groups.csv", @"
#group
id,provider,name,description,internal_id
planners,Native Directory,planners,Planners,10
#group_children
id,group_id,group_provider,user_id,user_provider
planners,,,alice,Native Directory");
            // The role_id contains commas, so it is quoted; the test expects the matching
            // SecurityRole to have the RoleId BIEE:0001 from inside that value.
            Write(native + "Assigned Roles/Shared Services/Roles.csv", @"
#role
project_name,application_name,role_id,product_type,user_id,user_provider,group_id,group_provider
Foundation,,""native://DN=cn=BIEE:0001,ou=BIEE,ou=Roles,dc=css,dc=hyperion,dc=com?ROLE"",BIEE,alice,Native Directory,,");

            var model = Load("HSS-Users");

            var user = model.GetObjects<SecurityUser>().Single();
            Assert.AreEqual("alice", user.Name);
            var group = model.GetObjects<SecurityGroup>().Single();
            // The membership link points from the user to the group.
            Assert.IsTrue(Linked<SecurityGroupChild>(model, user, group));
            var role = model.GetObjects<AssignedRole>().Single();
            Assert.IsTrue(Linked<SecurityUserRole>(model, user, role));
            Assert.IsTrue(Linked<AssignedRoleSecurityRole>(model, role, model.GetObjects<SecurityRole>().Single(x => x.RoleId == "BIEE:0001")));
        }

        [Test]
        public void ReportingAndAnalysisListingGivesFinancialReports()
        {
            // The listing entry's id R1 and name match the file name "R1 (Income Statement).xml"
            // under the resource path /Reports.
            Write("RnA-Reports/info/listing.xml", @"
<listing>
  <resource name=""Income Statement"" id=""R1"" path=""/Reports"" type=""application/hyperion-reports-report""/>
</listing>");
            Write("RnA-Reports/resource/Reports/R1 (Income Statement).xml", @"
<common-container-with-external-metadata>
  <name>Income Statement</name>
  <author><name>alice</name></author>
  <versions>
    <value version-number=""1""><version-name>v1</version-name></value>
    <value version-number=""2""><version-name>v2</version-name></value>
  </versions>
</common-container-with-external-metadata>");

            var report = Load("RnA-Reports").GetObjects<FinancialReport>().Single();

            // The author comes from author/name. VersionName is v2, from the entry with
            // version-number 2.
            Assert.AreEqual(("Income Statement", "alice", "v2"), (report.Name, report.Author, report.VersionName));
        }

        [Test]
        public void ReportingAndAnalysisEntryWithoutItsFileIsPassedOver()
        {
            // R0 is listed but has no file; the load is expected to skip it and still build R1.
            Write("RnA-Reports/info/listing.xml", @"
<listing>
  <resource name=""Balance Sheet"" id=""R0"" path=""/Reports"" type=""application/hyperion-reports-report""/>
  <resource name=""Income Statement"" id=""R1"" path=""/Reports"" type=""application/hyperion-reports-report""/>
</listing>");
            Write("RnA-Reports/resource/Reports/R1 (Income Statement).xml", @"
<common-container-with-external-metadata>
  <name>Income Statement</name>
</common-container-with-external-metadata>");

            Assert.AreEqual("Income Statement", Load("RnA-Reports").GetObjects<FinancialReport>().Single().Name);
        }

        [Test]
        public void ExportNameOfNoPackageKindGivesNoObjects()
        {
            WritePlanType();
            // The files are the same as in the plan-type tests and only the folder name changes.
            // The empty result shows that the kind of export comes from the name, and "Other-" is
            // not one of the prefixes used here.
            Directory.Move(Path.Combine(Dir, "HP-Plan"), Path.Combine(Dir, "Other-Plan"));

            Assert.IsEmpty(Load("Other-Plan").Objects);
        }

        [Test]
        public void EssbaseServerThroughTheQService()
        {
            // The tree is built from the bottom up: a member, a dimension with it as root member,
            // an outline holding the dimension, a database with the outline, and an application
            // with the database. The server at the top also holds a user and a group.
            var member = new EssbaseObject().Value("getUniqueName", "Sales").Value("getFormatString", null).Value("getFormula", null);
            var dimension = new EssbaseObject()
                .Property("Name", "Account").Property("Dimension type", "Sparse")
                .Value("getDimensionNameUniqueness", true)
                .Link("getAttributeDimensionDataType", new EssbaseObject().Value("stringValue", "None"))
                .Link("getCategory", new EssbaseObject().Value("stringValue", "Currency partition"))
                .Link("getStorageType", new EssbaseObject().Value("stringValue", "Dense"))
                .Link("getDimensionRootMember", member);
            var outline = new EssbaseObject().Property("Case-sensitive", "false").Value("open", null).Value("close", null).Link("getDimensions", dimension);
            var database = new EssbaseObject()
                .Value("getName", "Plan1").Value("getDescription", "").Value("getApplicationName", "Sample").Value("clearActive", null)
                .Link("getCubeType", new EssbaseObject().Value("toString", "Normal"))
                .Link("getOutline", outline);
            var application = new EssbaseObject()
                .Value("getName", "Sample").Value("getDescription", "Sample app")
                .Link("getDataStorageType", new EssbaseObject().Value("intValue", 1))
                .Link("getCubes", database);
            var user = new EssbaseObject()
                .Value("getName", "admin").Value("getDescription", "").Value("getAccess", 4L).Value("getApplicationName", null)
                .Value("getAuthenticationConnectionParam", null).Value("getAuthenticationProtocol", "native")
                .Value("getCubeConnectionTime", 0L).Value("getCubeName", null).Value("getFailedLoginCount", 0)
                .Value("getEmailID", null).Value("getLastLoginDate", 0L).Value("isLockedOut", false).Value("getMaxAccess", 4L)
                .Value("isPasswordChangeNeededNow", false).Value("getPasswordExpirationDate", 0L).Value("getUserType", 1);
            var server = new EssbaseObject()
                .Value("getName", "essbase01").Value("getDescription", "").Value("getLocale", "English_UnitedStates.Latin1@Binary")
                .Value("isConnected", true).Value("getLoginId", 7L).Value("getOlapSecurityMode", 2).Value("getOlapServerVersion", "11.1.2.4")
                .Value("getCDM_CDF", new[] { new[] { "@JMIN", "@JMIN(a,b)", "minimum", "cdf" }, new[] { "@SUMUP", "@SUMUP(a)", "sum", "cdm" } })
                .Value("getSubstitutionVariables", new[] { new[] { "CurYear", "FY26", "Sample", "Plan1", "essbase01" } })
                .Link("getOlapUsers", user)
                .Link("getOlapGroups", new EssbaseObject().Value("getAccess", 1L).Value("getDescription", "").Value("getName", "planners"))
                .Link("getApplications", application);

            // The credentials match the configured server, and the using block disposes the
            // listener after the assertions.
            using (var qService = new EssbaseServer { UserName = "admin", Password = "secret" })
            {
                qService.Servers.Add(server);
                var context = Context(new GenerationManagerConfiguration
                {
                    PlanningApplications = new List<PlanningConfiguration>(),
                    EssbaseServers = new List<EssbaseServerConfiguration> { new EssbaseServerConfiguration { UserName = "admin", Password = "secret", JApiUrl = "http://essbase01:13080/aps/JAPI" } }
                });
                // ServiceUrl sends the load's server calls to qService instead of a real service.
                context.ServiceUrl = qService.Url;

                var model = new GenerationManager(context).Load();

                var essServer = model.GetObjects<Server>().Single();
                Assert.AreEqual(("essbase01", 7L), (essServer.Name, essServer.LoginId));
                Assert.AreEqual("admin", model.GetObjects<User>().Single().Name);
                Assert.AreEqual("planners", model.GetObjects<UserGroup>().Single().Name);
                Assert.AreEqual("Sample", model.GetObjects<EPM.Application>().Single().Name);
                Assert.AreEqual("Normal", model.GetObjects<Database>().Single().CubeType);
                var dim = model.GetObjects<Dimension>().Single();
                // The category text "Currency partition" and the storage text "Dense" are expected
                // as the enum values CURRENCY_PARTITION and DENSE.
                Assert.AreEqual((EPM.Enums.DimensionCategory.CURRENCY_PARTITION, EPM.Enums.StorageType.DENSE), (dim.Category, dim.StorageType));
                Assert.AreEqual("Sales", model.GetObjects<Member>().Single().Name);
                // Functions and macros come in one list; each mapper takes its own rows
                Assert.AreEqual("@JMIN", model.GetObjects<Function>().Single().Name);
                Assert.AreEqual("@SUMUP", model.GetObjects<Macro>().Single().Name);
                Assert.AreEqual("FY26", model.GetObjects<Variable>().Single().VariableValue);
                // The login carried the JApiUrl from the configuration.
                Assert.AreEqual("http://essbase01:13080/aps/JAPI", (string)qService.Logins.Single()["jApiUrl"]);
                // No session is still open after the load, so each one that was opened has been
                // closed.
                Assert.AreEqual(0, qService.OpenSessions);
            }
        }
    }
}
