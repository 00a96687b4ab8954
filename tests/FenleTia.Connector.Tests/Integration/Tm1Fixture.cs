// Starts the TM1 REST stand-in (stubs/StandIns/Tm1) with its sample model for the tests that call
// a TM1 server (the client tests'). The setting Tm1Url (NUnit test parameter, or environment variable TM1_URL)
// points them at another server instead; Tm1Password / TM1_PASSWORD is the Admin password there.
using System;
using System.IO;
using NUnit.Framework;
using StandIns;

[SetUpFixture]
public class Tm1Fixture
{
    private static Tm1Server _server;

    public static string ModelFile => Path.Combine(TestContext.CurrentContext.TestDirectory, "Tm1", "model.json");

    public static string Url { get; private set; }

    public static string Password { get; private set; }

    [OneTimeSetUp]
    public void Start()
    {
        Url = TestContext.Parameters.Get("Tm1Url", Environment.GetEnvironmentVariable("TM1_URL"));
        Password = TestContext.Parameters.Get("Tm1Password", Environment.GetEnvironmentVariable("TM1_PASSWORD") ?? "");
        if (string.IsNullOrEmpty(Url))
        {
            _server = Tm1Server.StartFromFile(ModelFile);
            Url = _server.Url;
        }
    }

    [OneTimeTearDown]
    public void Stop()
    {
        _server?.Dispose();
    }
}
