/*
 * Lists product kinds starting at 1, each with a Description attribute that gives its display
 * text.
 */
using System.ComponentModel;

namespace RalroRex.Enums
{
    public enum ProductType
    {
        [Description("TM1")]
        TM1 = 1,

        [Description("EPM")]
        EPM = 2
    }
}
