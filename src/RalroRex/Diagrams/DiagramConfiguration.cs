/*
 * Declares a diagram configuration type whose only member is an empty constructor.
 */
using System.Reflection.Emit;


namespace RalroRex.Diagrams
{
    public class DiagramConfiguration
    {
        public DiagramConfiguration()
        {
            
        }
    }
}
