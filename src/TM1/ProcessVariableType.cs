/*
 * Process variable kinds, String = 1 and Numeric = 2; zero matches neither.
 */
using System;

namespace TM1
{
    public enum ProcessVariableType
    {
        String = 1,
        Numeric = 2
    }
}
