/*
 * Each test starts its own Tm1Server from Tm1Fixture.ModelFile in SetUp and disposes it in
 * TearDown, so messages written or processes run in one test never reach another. Tm1Fixture.Url
 * is not used here. Each test builds a query object and runs it through a client made from
 * AuthenticationDetails, then checks either the typed result or the HttpException raised. On a
 * rejected request the HttpException's inner message is a Failures name, which separates bad
 * credentials from other errors.
 */
using System.Collections.Generic;
using System.Linq;
using System.Web;
using Integration.Services.Api;
using Integration.Services.Api.Cubes;
using Integration.Services.Api.Dimensions;
using Integration.Services.Api.FailureReasons;
using Integration.Services.Api.Hierachies;
using Integration.Services.Api.MDXViews;
using Integration.Services.Api.Subsets;
using Integration.Services.Clients;
using Integration.Services.Clients.Cellsets;
using Integration.Services.Clients.v1.Cubes;
using Integration.Services.Clients.v1.Logs;
using Integration.Services.Clients.v1.Processes;
using Integration.Services.Helpers;
using NUnit.Framework;
using StandIns;

namespace FenleTia.Connector.Tests.Integration
{
    /// <summary>The REST clients as the jobs use them, against the TM1 stand-in with its sample model.</summary>
    public class Tm1ClientsTest
    {
        /// <summary>
        /// Set fresh for each test by Start and disposed by Stop.
        /// </summary>
        private Tm1Server _server;

        [SetUp]
        public void Start() => _server = Tm1Server.StartFromFile(Tm1Fixture.ModelFile);

        [TearDown]
        public void Stop() => _server.Dispose();

        /// <summary>
        /// Built anew on every call, so a test can change the password, as the wrong-password test
        /// does, without affecting other tests.
        /// </summary>
        private AuthenticationDetails Admin() => new AuthenticationDetails { Username = "Admin", Password = "", Type = AuthenticationType.Basic, Url = _server.Url };

        [Test]
        public void CubesAreReadInBatchesWithCamLoginThenLogout()
        {
            // CAM login through the LDAP namespace, unlike the Basic login that Admin() builds.
            var details = new AuthenticationDetails { Username = "Planner", Password = "plan", CamNamespace = "LDAP", Type = AuthenticationType.Cam, Url = _server.Url };
            var client = new CubesClient(details);
            // The total is read first because BatchExecute needs it to plan how many batch
            // requests to send.
            var count = client.Count(new CubeQuery().Count().Build(true));

            // As DordaTix asks: batches of one, so the last of count/1 + 1 requests gets no cubes.
            var cubes = new CubeQuery().Select("LastSchemaUpdate")
                .ExpandViews(y => y.ExpandColumns(u => u.Select(SubsetProperties.MdxSetExpression, SubsetProperties.Filter)
                    .ExpandHierarchy(i => i.Select(HierarchyProperties.UniqueName, HierarchyProperties.Name))))
                .ExpandDimensions(y => y.Select(DimensionProperties.UniqueName, DimensionProperties.Name))
                .BatchExecute(client, count, 1).ToList();

            Assert.AreEqual(3, count);
            // CollectionAssert.AreEqual also checks order, so the cubes must come back in this
            // order across the three batches.
            CollectionAssert.AreEqual(new[] { "Sales", "FenleTia Definitions", "Plan" }, cubes.Select(x => x.Name));
            CollectionAssert.AreEqual(new[] { "Region", "Month" }, cubes[0].Dimensions.Select(x => x.Name));
            // Shows that the nested expansion was filled in along the whole path from view to
            // columns to subset to hierarchy.
            Assert.AreEqual("Month", cubes[0].Views.Single().Columns.Single().Subset.Hierarchy.Name);

            // After logout, a new client with the same CAM details is refused with
            // Credential_Failures.
            Assert.IsTrue(client.Logout());
            var e = Assert.Throws<HttpException>(() => new CubeQuery().Execute(new CubesClient(details)));
            Assert.AreEqual(Failures.Credential_Failures.ToString(), e.InnerException.Message);
        }

        [Test]
        public void MdxCellsetIsWalkedByCellsetHelper()
        {
            var view = new MDXView { MDX = "SELECT {[Month].[Jan], [Month].[Feb]} ON COLUMNS, NON EMPTY {[Region].[Region].Members} ON ROWS FROM [Sales]" };
            var helper = new CellsetHelper(new CellsetQuery().ExecuteView(view, new MDXClient(Admin())));

            var cells = new List<string>();
            // A do-while loop because the helper already sits on the first cell; MoveNext returns
            // false after the last cell. With 3 rows and 2 columns this gives 6 entries in
            // row-major order.
            do
            {
                cells.Add(helper.CurrentRow.Single().Name + "/" + helper.CurrentColumn.Single().Name + "=" + helper.Current.Value);
            } while (helper.MoveNext());

            // Total/Jan is 17, from North 10 plus South 7. South/Feb has no value and prints as an
            // empty string, yet the row stays because North has a value in Feb.
            CollectionAssert.AreEqual(new[] { "Total/Jan=17", "Total/Feb=12", "North/Jan=10", "North/Feb=12", "South/Jan=7", "South/Feb=" }, cells);
            // Col and Row give the dimension names on each axis.
            CollectionAssert.AreEqual(new[] { "Month" }, helper.Col);
            CollectionAssert.AreEqual(new[] { "Region" }, helper.Row);
        }

        [Test]
        public void ProcessRunsAndAMissingOneFails()
        {
            var client = new ProcessClient(Admin());
            // The process key is passed with its single quotes, as an OData key string.
            new ProcessQuery().Single("'Load Sales'").RunCommand(client);

            var log = new MessageLogEntryQuery().Execute(new MessageLogClient(Admin()));
            // The run's result is read back through the message log, where the newest entry is the
            // last one.
            StringAssert.Contains("\"Load Sales\" executed", log.Last().Message);
            var e = Assert.Throws<HttpException>(() => new ProcessQuery().Single("'No Such Process'").RunCommand(client));
            // A missing process fails with Other_Failures, not with the credential failure.
            Assert.AreEqual(Failures.Other_Failures.ToString(), e.InnerException.Message);
        }

        [Test]
        public void WrongPasswordIsTheClientsCredentialFailure()
        {
            var details = Admin();
            details.Password = "wrong";
            // Top 1 keeps the request small. The wrong password alone makes it fail.
            var e = Assert.Throws<HttpException>(() => new CubeQuery().Select(CubeProperties.Name).AddParameter(ODataParameter.Top, "1").Execute(new CubesClient(details)));
            Assert.AreEqual(Failures.Credential_Failures.ToString(), e.InnerException.Message);
        }
    }
}
