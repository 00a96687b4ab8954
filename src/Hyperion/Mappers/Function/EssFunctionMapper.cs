/*
 * Turns a table of string rows into function objects, keeping only rows whose fourth column is
 * "cdf" in any letter case and filling name, spec and comment from the first three columns. Each
 * function's unique name comes from the context's shared name stack, with the function's name
 * pushed on top for the call and popped right after.
 */
using System.Collections.Generic;
using EPM;
using Hyperion.Contracts;

namespace Hyperion.Mappers.Function
{
    public class EssFunctionMapper : BaseMapper<string[][], List<EPM.Function>>
    {
        public EssFunctionMapper(GenerationContext context) : base(context)
        {
        }

        public override List<EPM.Function> Map(string[][] from)
        {
            var functions = new List<EPM.Function>();

            // Every row needs at least four columns, and a null fourth column throws, because it
            // is lowered before the compare.
            for (int i = 0; i < from.Length; i++)
            {
                // Rows whose fourth column is not "cdf" (ignoring case) are the functions' rows.
                if (!from[i][3].ToLower().Equals("cdf"))
                {
                    continue;
                }

                var function = new EPM.Function();
                function.Name = from[i][0];
                function.Spec = from[i][1];
                function.Comment = from[i][2];

                // Push and Pop stay paired, so the stack is back at its earlier depth for the next
                // row and for later mappers.
                Context.UniqueName.Push(function.Name);
                function.UniqueName = GenerationContectHelper.GetUniqueName(Context.UniqueName);
                Context.UniqueName.Pop();

                functions.Add(function);
            }
            return functions;
        }
    }
}
