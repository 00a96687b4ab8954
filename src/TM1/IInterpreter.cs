/*
 * Internal contract that builds a Model from a list of file details.
 */
using System.Collections.Generic;
using FileReader;
using System;

namespace TM1
{
    interface IInterpreter
    {
        Model Build(IList<IFileDetails> Files, bool pIncludeUserDefinedVariables = false, Guid? id = null);
    }
}
