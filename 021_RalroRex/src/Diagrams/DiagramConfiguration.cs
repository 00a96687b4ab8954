/*
 * An empty type that only has a parameterless constructor.
 */
using System.Xml.Serialization;

namespace RalroRex.Diagrams
{
    public class DiagramConfiguration
    {
        public DiagramConfiguration()
        {
        }
    }
}
