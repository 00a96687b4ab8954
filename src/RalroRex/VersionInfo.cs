/*
 * Returns the version of the assembly containing this code as dotted text.
 */
using System.Reflection;

namespace RalroRex
{
    public static class VersionInfo
    {

        public static string AssemblyVersion
        {

            get { return Assembly.GetExecutingAssembly().GetName().Version.ToString(); }

        }

    }
}
