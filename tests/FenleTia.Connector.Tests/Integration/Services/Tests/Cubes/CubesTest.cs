/*
 * Declares a test class with no members, so NUnit finds no tests in it.
 */
namespace Integration.Services.Tests.Cubes
{
    public class CubesTest
    {
    }
}
