/*
 * Integration check that the server's active configuration can be read: it builds Windows
 * authentication from the shared fixture's password and URL, runs ActiveConfigurationQuery through
 * a ServerClient built from those details, and passes only when the result is not null.
 */
using Integration.Services.Api;
using Integration.Services.Clients;
using Integration.Services.Clients.v1.Configuration;
using NUnit.Framework;
using System;

namespace Integration.Services.Tests.Configuration
{
    public class ConfigurationTest
    {
        [Test]
        public void GetData()
        {
            var authentication = new AuthenticationDetails()
            {
                Username = "Admin",
                Password = Tm1Fixture.Password,
                Type = AuthenticationType.Windows,
                Url = Tm1Fixture.Url
            };
            var config = new ActiveConfigurationQuery().Execute(new ServerClient(authentication));

            // An exception thrown by Execute fails the test before this check is reached.
            if (config != null)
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
