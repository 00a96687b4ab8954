/*
 * Names the directions of diagram flow around a focus node, and three layout names.
 */
using System;
namespace RalroRex.Diagrams
{
    public enum FlowCategory : int
    {
        ToFocusNode = 0,
        FromFocusNode = 1,
        Random = 3
    }

    public enum LayoutType
    {
        dot = 0,
		circo = 1,
        neato = 2
    }
}
