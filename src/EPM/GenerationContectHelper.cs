using System;
using System.Collections.Generic;
using System.Linq;

namespace EPM
{
    /// <summary>
    /// Provides extension methods for the name stack used during generation.
    /// </summary>
    public static class GenerationContectHelper
    {
        /// <summary>
        /// Gets the unique name built from the stack, outermost name first, each part in brackets.
        /// </summary>
        /// <param name="current">The current.</param>
        /// <returns>System.String.</returns>
        public static string GetUniqueName(this Stack<string> current) => string.Join(".", current.Reverse().Select(x => string.Format("[{0}]", x)));
    }
}
