/*
 * IXComparer whose two Compare overloads both throw NotImplementedException, so an xCompare built
 * with it throws on every Compare call.
 */
using System;

namespace RalroRex
{
    public class FuzzyCompare: IXComparer
    {
        public xComparisonResult Compare(xTransport Source, xTransport Target)
        {
            throw new NotImplementedException("Fuzzy Comparison not implemented");
        }

        public xComparisonResultContext Compare(xContext SourceContext, xContext TargetContext)
        {
            throw new NotImplementedException("Fuzzy Comparison for contexts not implemented");
        }
    }
}
