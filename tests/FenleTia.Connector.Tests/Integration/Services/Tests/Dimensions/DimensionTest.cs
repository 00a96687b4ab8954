/*
 * Integration test that fetches dimensions through DimensionClient. The query selects only names
 * and hierarchies and expands each hierarchy with its subsets. The test passes when at least one
 * dimension comes back.
 */
using Integration.Services.Api;
using Integration.Services.Api.Dimensions;
using Integration.Services.Clients.v1.Dimensions;
using Integration.Services.Clients.v1.Hierarchies;
using Integration.Services.Clients.v1.Subsets;
using NUnit.Framework;
using System;
using System.Linq;

namespace Integration.Services.Tests.Dimensions
{
    public class DimensionTest
    {
        [Test]
        public void GetDimensions()
        {
            var client = new DimensionClient(new AuthenticationDetails()
            {
                Username = "Admin",
                Password = Tm1Fixture.Password,
                Type = AuthenticationType.Windows,
                Url = Tm1Fixture.Url
            });

            var dimensions =
                new DimensionQuery()
                    .Select(DimensionProperties.Name, DimensionProperties.Hierarchies)
                    .ExpandHierarchies(x => x
                        .ExpandSubsets(y => y))
                    .Execute(client);

            if (dimensions.Any())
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
