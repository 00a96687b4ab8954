/*
 * Class path, JVM path and JVM arguments, each held as a string.
 */
namespace Integration.Services.Api.Servers
{
    public class JavaSettings
    {
        public string ClassPath { get; set; }

        public string JVMPath { get; set; }

        public string JVMArgs { get; set; }
    }
}
