/*
 * Builds the documentation model over the REST path against an in-process TM1 server, then checks
 * what that model contains. Each test starts a fresh server from the ServerModel JSON, so tests
 * share no server state. SetUp also forces PABatchSize to 2 in the program's SQLite config before
 * Build runs. Build runs a new RestInterpreter with the Settings codes, and its Model is
 * serialized with xContextConverter and parsed back into a JObject. The assertions query that JSON
 * through Has and Linked, which are imported statically from FileGenerationTests. Bad credentials
 * are expected to surface as a FailureException rather than an empty model.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Linq;
using Fenletia.Connections;
using Hyperion.Helpers;
using Integration.Services.Api;
using Integration.Services.Api.FailureReasons;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;
using NUnit.Framework;
using RalroRex.Notifications;
using StandIns;
using TM1;
using RestInterpreter = DordaTix.Interpreters.Api.Interpreter;
using static FenleTia.Connector.Tests.Tm1Doc.FileGenerationTests;

namespace FenleTia.Connector.Tests.Tm1Doc
{
    /// <summary>
    /// The documentation job's REST path (connection type 3): Interpreter.Build against the TM1
    /// stand-in serving the small model of the file test, written with xContextConverter as the job
    /// uploads it.
    /// </summary>
    [TestFixture]
    public class RestGenerationTests
    {
        // The model the stand-in serves: two dimensions, a cube with a rule, a subset and a view, a
        // process reading that view and writing to the cube, a chore running it; beside them the
        // vendor's refresh process, the control dimensions counted for security, and the control
        // cubes the user and cube property queries read.
        private const string ServerModel = @"{
  'Logins': [ { 'Name': 'Admin', 'Password': 'apple' } ],
  'Dimensions': [
    { 'Name': 'Region', 'UniqueName': '[Region]', 'Attributes': { 'Caption': 'Sales region' }, 'Hierarchies': [ { 'Name': 'Region', 'UniqueName': '[Region].[Region]',
      'Elements': [ { 'Name': 'Total', 'UniqueName': '[Region].[Region].[Total]', 'Type': 'Consolidated', 'Attributes': {}, 'Components': [ { 'Name': 'North' }, { 'Name': 'South' } ] },
                    { 'Name': 'North', 'UniqueName': '[Region].[Region].[North]', 'Type': 'Numeric', 'Attributes': {} },
                    { 'Name': 'South', 'UniqueName': '[Region].[Region].[South]', 'Type': 'Numeric', 'Attributes': {} } ],
      'Subsets': [ { 'Name': 'North', 'UniqueName': '[Region].[Region].[North]', 'Expression': '', 'Elements': [ { 'Name': 'North' } ] } ] } ] },
    { 'Name': 'Month', 'UniqueName': '[Month]', 'Hierarchies': [ { 'Name': 'Month', 'UniqueName': '[Month].[Month]',
      'Elements': [ { 'Name': 'Jan', 'UniqueName': '[Month].[Month].[Jan]', 'Type': 'Numeric', 'Attributes': {} },
                    { 'Name': 'Feb', 'UniqueName': '[Month].[Month].[Feb]', 'Type': 'Numeric', 'Attributes': {} } ],
      'Subsets': [] } ] },
    { 'Name': '}Groups', 'UniqueName': '[}Groups]', 'Hierarchies': [ { 'Name': '}Groups', 'UniqueName': '[}Groups].[}Groups]', 'Elements': [ { 'Name': 'ADMIN', 'UniqueName': '[}Groups].[}Groups].[ADMIN]', 'Type': 'String', 'Attributes': {} } ] } ] },
    { 'Name': '}Clients', 'UniqueName': '[}Clients]', 'Hierarchies': [ { 'Name': '}Clients', 'UniqueName': '[}Clients].[}Clients]', 'Elements': [ { 'Name': 'Admin', 'UniqueName': '[}Clients].[}Clients].[Admin]', 'Type': 'String', 'Attributes': {} } ] } ] },
    { 'Name': 'member_unique_name', 'UniqueName': '[member_unique_name]', 'Hierarchies': [ { 'Name': 'member_unique_name', 'UniqueName': '[member_unique_name].[member_unique_name]', 'Elements': [ { 'Name': 'Admin', 'UniqueName': '[member_unique_name].[member_unique_name].[Admin]', 'Type': 'String', 'Attributes': {} } ] } ] },
    { 'Name': 'member_alias', 'UniqueName': '[member_alias]', 'Hierarchies': [ { 'Name': 'member_alias', 'UniqueName': '[member_alias].[member_alias]', 'Elements': [ { 'Name': 'Alias', 'UniqueName': '[member_alias].[member_alias].[Alias]', 'Type': 'String', 'Attributes': {} } ] } ] },
    { 'Name': 'Property Name', 'UniqueName': '[Property Name]', 'Hierarchies': [ { 'Name': 'Property Name', 'UniqueName': '[Property Name].[Property Name]', 'Elements': [ { 'Name': 'Owner', 'UniqueName': '[Property Name].[Property Name].[Owner]', 'Type': 'String', 'Attributes': {} },
                    { 'Name': 'Description', 'UniqueName': '[Property Name].[Property Name].[Description]', 'Type': 'String', 'Attributes': {} } ] } ] },
    { 'Name': 'Property Value', 'UniqueName': '[Property Value]', 'Hierarchies': [ { 'Name': 'Property Value', 'UniqueName': '[Property Value].[Property Value]', 'Elements': [ { 'Name': 'Sales', 'UniqueName': '[Property Value].[Property Value].[Sales]', 'Type': 'String', 'Attributes': {} } ] } ] }
  ],
  'Cubes': [
    { 'Name': 'Sales', 'Rules': 'SKIPCHECK;\r\n[\'Total\'] = N: [\'North\'] * 2;\r\nFEEDERS;\r\n', 'LastSchemaUpdate': '2026-11-02T10:15:00Z',
      'Dimensions': [ { 'Name': 'Region' }, { 'Name': 'Month' } ],
      'Views': [ { '@odata.type': '#ibm.tm1.api.v1.NativeView', 'Name': 'Default', 'SuppressEmptyColumns': false, 'SuppressEmptyRows': true,
        'Columns': [ { 'Subset': { 'Name': '', 'UniqueName': '', 'Expression': '{TM1SUBSETALL([Month])}', 'Hierarchy': { 'Name': 'Month', 'UniqueName': '[Month].[Month]' } } } ],
        'Rows': [ { 'Subset': { 'Name': 'North', 'UniqueName': '[Region].[Region].[North]', 'Expression': '', 'Hierarchy': { 'Name': 'Region', 'UniqueName': '[Region].[Region]' } } } ],
        'Titles': [] } ],
      'Cells': [ { 'Tuple': [ 'North', 'Jan' ], 'Value': 10 } ] },
    { 'Name': '}ClientsDisplayNames', 'Dimensions': [ { 'Name': 'member_unique_name' }, { 'Name': 'member_alias' } ], 'Views': [],
      'Cells': [ { 'Tuple': [ 'Admin', 'Alias' ], 'Value': 'Administrator' } ] },
    { 'Name': 'Cube Properties', 'Dimensions': [ { 'Name': 'Property Name' }, { 'Name': 'Property Value' } ], 'Views': [],
      'Cells': [ { 'Tuple': [ 'Owner', 'Sales' ], 'Value': 'Finance' }, { 'Tuple': [ 'Description', 'Sales' ], 'Value': 'Sales plan' } ] }
  ],
  'Processes': [
    { 'Name': 'FenleTia Refresh', 'PrologProcedure': '', 'MetadataProcedure': '', 'DataProcedure': '', 'EpilogProcedure': '',
      'DataSource': { 'Type': 'None' }, 'Parameters': [], 'Variables': [] },
    { 'Name': 'LoadSales', 'PrologProcedure': '', 'MetadataProcedure': '',
      'DataProcedure': 'sCube = \'Sales\';\r\nCellPutN(vValue, sCube, vRegion, vMonth);', 'EpilogProcedure': '',
      'DataSource': { 'Type': 'TM1CubeView', 'dataSourceNameForServer': 'Sales', 'view': 'Default' },
      'Parameters': [ { 'Name': 'pYear', 'Prompt': '', 'Value': '2023', 'Type': 'String' } ], 'Variables': [] }
  ],
  'Chores': [
    { 'Name': 'Nightly', 'StartTime': '2023-01-01T01:00:00Z', 'DSTSensitive': false, 'Active': true, 'ExecutionMode': 'SingleCommit',
      'Frequency': 'P00DT01H00M00S', 'Tasks': [ { 'Step': 0, 'Process': { 'Name': 'LoadSales' }, 'Parameters': [] } ] }
  ],
  'ActiveConfiguration': { 'ServerName': 'Sales Planning',
    'Access': { 'Network': { 'IPVersion': 'ipv4' }, 'Authentication': { 'IntegratedSecurityMode': '1', 'MaximumLoginAttempts': 3 }, 'SSL': { 'Enable': false },
      'HTTP': { 'Port': 8010 }, 'CAPI': { 'ClientMessagePort': 5000 }, 'CAM': { 'ServerURIs': [] }, 'LDAP': { 'Port': 636 } },
    'Administration': { 'DataBaseDirectory': 'data', 'StartupChores': [ 'Nightly' ], 'Clients': { 'PasswordMinimumLength': 8 },
      'DebugLog': { 'LoggingDirectory': 'logs' }, 'ServerLog': { 'Enable': true }, 'AuditLog': { 'Enable': false } },
    'Modelling': { 'Rules': { 'AllowSeparateNandCRules': true }, 'Startup': { 'MaximumCubeLoadThreads': 4 } },
    'Performance': { 'MTQ': { 'UseAllThreads': true }, 'Memory': { 'MaximumViewSizeMB': 500 }, 'Stargate': { 'UseStargateForRules': true },
      'ViewCalculation': { 'ViewConsolidationOptimization': true }, 'JobQueuing': { 'ThreadPoolSize': 4 } } }
}";

        /// <summary>
        /// The object-kind codes handed to Build as its settings array; splitting on '|' gives
        /// eleven codes.
        /// </summary>
        private static readonly string[] Settings = "CUB|DIM|HIE|ELE|SUB|VUE|RUX|PRO|CHO|CFG|QSON".Split('|');

        /// <summary>
        /// Replaced in each SetUp and again inside the MDX test, so TearDown always disposes
        /// whichever server was started last.
        /// </summary>
        private Tm1Server _server;

        [SetUp]
        public void SetUp()
        {
            // Parsing the constant on each run gives every test its own unmodified copy of the
            // model.
            _server = Tm1Server.Start(JObject.Parse(ServerModel));

            // PABatchSize is read from the program's database; 2 makes every listing come in
            // several pages.
            using (var connection = new SQLiteConnection("Data Source=" + NorraNix.Helpers.DataAccess.ConfigRepository.DatabaseLocation))
            {
                // The database path comes from ConfigRepository.DatabaseLocation, so this writes
                // to the same file the interpreter reads its batch size from.
                connection.Open();
                var command = connection.CreateCommand();
                // The table is created if it is missing, and any existing PABatchSize rows are
                // deleted before the insert, so exactly one row holding '2' remains. A second row
                // left by an earlier run could otherwise make the value read ambiguous.
                command.CommandText = "create table if not exists ServerConfig (name text, value text); delete from ServerConfig where name = 'PABatchSize'; insert into ServerConfig (name, value) values ('PABatchSize', '2');";
                command.ExecuteNonQuery();
            }
        }

        [TearDown]
        public void TearDown()
        {
            // Disposing stops the server; if the MDX test restarted it, this disposes the
            // restarted instance.
            _server.Dispose();
        }

        private AuthenticationDetails Details(string password)
        {
            // The password is the only varying part, so the same helper serves both the good-login
            // tests and the wrong-password test.
            return new AuthenticationDetails { Url = _server.Url, Username = "Admin", Password = password, Type = AuthenticationType.Basic };
        }

        private static Model Build(AuthenticationDetails details)
        {
            // A new interpreter and a Connection with a fresh Guid are made on every call, so one
            // Build cannot reuse another's interpreter.
            return new RestInterpreter(new Loggers.NLogger(), true).Build(details, new Connection { ID = Guid.NewGuid(), Name = "Rest" },
                Settings, false, new List<GlobalVarMappingRule>(), false, new ProgressReport(), null, "");
        }

        [Test]
        public void ServerGivesModelWithObjectsAndRelationships()
        {
            // Serializing with xContextConverter and parsing back lets the assertions read the
            // same JSON shape the job uploads, rather than the Model's .NET types.
            var json = JObject.Parse(JsonConvert.SerializeObject(Build(Details("apple")), new xContextConverter()));
            var objects = json["Objects"];

            // The whole model is passed as the failure message, so a missing dimension prints
            // everything that was built.
            Assert.That(Has(objects, "TM1.Dimension", "Region") && Has(objects, "TM1.Dimension", "Month"), json.ToString());
            Assert.That(Has(objects, "TM1.Cube", "Sales"));
            // The rule object carries the cube's name, and comes from the Rules text of Sales.
            Assert.That(Has(objects, "TM1.Rule", "Sales"));
            Assert.That(Has(objects, "TM1.Subset", "North"));
            Assert.That(Has(objects, "TM1.NativeView", "Default"));
            Assert.That(Has(objects, "TM1.Process", "LoadSales"));
            // pYear is the only parameter of LoadSales in the model.
            Assert.That(Has(objects, "TM1.ProcessParameter", "pYear"));
            // The view data source takes the process's name because LoadSales reads a TM1CubeView.
            Assert.That(Has(objects, "TM1.ViewDataSource", "LoadSales"));
            Assert.That(Has(objects, "TM1.Chore", "Nightly"));
            // Only the logical name is checked, since no name is asserted for the object built
            // from ActiveConfiguration.
            Assert.That(objects.Any(o => (string)o["LogicalName"] == "TM1.Configuration"));
            // Admin is the single element of the }Clients dimension.
            Assert.That(Has(objects, "TM1.SecurityUser", "Admin"));

            Assert.That(Linked(json, "TM1.CubeDimension", "Sales", "Region"));
            Assert.That(Linked(json, "TM1.DimensionSubset", "Region", "North"));
            Assert.That(Linked(json, "TM1.CubeView", "Sales", "Default"));
            // The link runs from Sales to Owner, matching the Owner/Sales cell in the Cube
            // Properties cube.
            Assert.That(Linked(json, "TM1.CubeProperty", "Sales", "Owner"));
            // Unique names are dimension@attribute and cube@property.
            Assert.That(objects.Where(o => (string)o["LogicalName"] == "TM1.Attribute").Select(o => (string)o["UniqueName"]), Does.Contain("Region@Caption"));
            // Distinct drops repeated property objects, and the equivalence then requires exactly
            // these two names, one per Cube Properties cell keyed on Sales.
            Assert.That(objects.Where(o => (string)o["LogicalName"] == "TM1.Property").Select(o => (string)o["UniqueName"]).Distinct(),
                Is.EquivalentTo(new[] { "Sales@Owner", "Sales@Description" }));
            // Both ends carry the process name: the data source object was asserted above under
            // the name LoadSales.
            Assert.That(Linked(json, "TM1.ProcessDataSourceRelationship", "LoadSales", "LoadSales"));
            // Default is the view named in LoadSales's DataSource.
            Assert.That(Linked(json, "TM1.ProcessDataSourceLocationRelationship", "LoadSales", "Default"));
            // Sales appears in LoadSales both as the view's source cube and, through the variable
            // sCube, as the cube CellPutN writes to.
            Assert.That(Linked(json, "TM1.CubeSourceProcess", "LoadSales", "Sales"));
            // The chore Nightly has one task, step 0, which runs LoadSales; both ends of the
            // asserted link are named LoadSales.
            Assert.That(Linked(json, "TM1.ChoreProcessesProcess", "LoadSales", "LoadSales"));
        }

        [Test]
        public void MdxViewWithLowercaseAxisKeywordsKeepsItsRows()
        {
            // MDX keywords are not case-sensitive, so "on rows" starts the row axis as "ON ROWS" does.
            var model = JObject.Parse(ServerModel);
            ((JArray)model["Cubes"][0]["Views"]).Add(JObject.Parse(@"{ '@odata.type': '#ibm.tm1.api.v1.MDXView', 'Name': 'Plan',
                'MDX': 'select {[Month].[Jan]} on columns, {[Region].[North]} on rows from [Sales]' }"));
            // The server from SetUp is disposed first; reassigning _server then leaves the new one
            // for TearDown.
            _server.Dispose();
            _server = Tm1Server.Start(model);

            var json = JObject.Parse(JsonConvert.SerializeObject(Build(Details("apple")), new xContextConverter()));

            // The model JSON is the failure message here too, so a missing axis link shows the
            // whole model.
            Assert.That(Linked(json, "TM1.ViewRowElement", "Plan", "Region"), json.ToString());
            Assert.That(Linked(json, "TM1.ViewColumnElement", "Plan", "Month"));
            // Region comes only after 'on rows', so finding it on the column axis would mean the
            // lowercase keyword had not ended the column axis.
            Assert.That(Linked(json, "TM1.ViewColumnElement", "Plan", "Region"), Is.False);
        }

        [Test]
        public void WrongPasswordIsReportedAsAccessDenied()
        {
            // The login in the model does not accept this password, so Build must throw instead of
            // returning a model.
            var e = Assert.Throws<FailureException>(() => Build(Details("pear")));

            // The message is compared with the enum value's ToString name, not with any readable
            // text.
            Assert.That(e.Message, Is.EqualTo(Failures.UNAUTHORISED_OR_ACCESSDENIED.ToString()));
        }
    }
}
