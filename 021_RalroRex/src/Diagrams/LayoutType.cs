/*
 * Lists the layout choices for a diagram: dot, circo and neato.
 */
namespace RalroRex.Diagrams
{
    public enum LayoutType
    {
        dot,
        circo,
        neato,
    };
}
