/*
 * Integration test that runs a fixed MDX view through MDXClient and wraps the returned cellset in
 * CellsetHelper. It steps the helper and passes only when the number of positions visited equals
 * the number of cells in the cellset.
 */
using Integration.Services.Api;
using Integration.Services.Api.MDXViews;
using Integration.Services.Clients;
using Integration.Services.Clients.Cellsets;
using Integration.Services.Helpers;
using NUnit.Framework;
using System;
using System.Linq;

namespace Integration.Services.Tests.Data
{
    public class MdxTest
    {
        [Test]
        public void GetData()
        {
            var authentication = new AuthenticationDetails()
            {
                Username = "Admin",
                Password = Tm1Fixture.Password,
                Type = AuthenticationType.Windows,
                Url = Tm1Fixture.Url.TrimEnd('/')
            };

            // Columns take the measure subset's members. Rows take the definition subset expanded
            // recursively to all descendants, keeping only rows that are non-empty for those
            // measures. The slicer is the Entire Model application member.
            var mdxview = new MDXView()
            {
                MDX =
                    "SELECT NON EMPTY TM1SubsetToSet( [FenleTia Measure].[FenleTia Measure], \"FenleTia.Desc\" ) DIMENSION PROPERTIES MEMBER_UNIQUE_NAME, MEMBER_NAME, MEMBER_CAPTION, LEVEL_NUMBER, CHILDREN_CARDINALITY ON 0, NONEMPTY( TM1TOGGLEDRILLSTATE( TM1SubsetToSet( [FenleTia Definition].[FenleTia Definition], \"FenleTia.Summary\" ), [FenleTia Definition].[FenleTia Definition].ALLMEMBERS, EXPAND_BELOW, RECURSIVE ), {TM1SubsetToSet( [FenleTia Measure].[FenleTia Measure], \"FenleTia.Desc\" ) } ) DIMENSION PROPERTIES MEMBER_UNIQUE_NAME, MEMBER_NAME, MEMBER_CAPTION, LEVEL_NUMBER, CHILDREN_CARDINALITY ON 1 FROM [FenleTia Definitions] WHERE [FenleTia Application].[Entire Model] DIMENSION PROPERTIES MEMBER_UNIQUE_NAME, MEMBER_NAME, MEMBER_CAPTION, LEVEL_NUMBER, CHILDREN_CARDINALITY"
            };
            var client = new MDXClient(authentication);

            var cellset = new CellsetQuery().ExecuteView(mdxview, client);

            var helper = new CellsetHelper(cellset);

            var sum = 0;
            // The do-while counts the starting position before the first MoveNext call. With 3
            // cells, MoveNext returns true twice and then false, so sum ends at 3.
            do
            {
                sum++;
            } while (helper.MoveNext());

            if (sum == cellset.Cells.Count())
            {
                Assert.Pass();
            }
            else
            {
                Assert.Fail();
            }
        }
    }
}
