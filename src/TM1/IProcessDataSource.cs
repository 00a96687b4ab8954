/*
 * Describes a process data source by its name, type, source query and user name.
 */
using RalroRex;

namespace TM1
{
    public interface IProcessDataSource
    {
        string Name { get; set; }
        string Type { get; set; }
        string SourceQuery { get; set; }
        string Username { get; set; }
    }
}
