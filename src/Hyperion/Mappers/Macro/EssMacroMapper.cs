/*
 * Turns a table of string rows into macro objects, keeping only rows whose fourth column is "cdm"
 * in any letter case and taking name, spec and comment from the first three columns. Each macro's
 * unique name is read from the context's shared name stack while the macro's name is pushed on
 * top.
 */
using System.Collections.Generic;
using EPM;
using Hyperion.Contracts;

namespace Hyperion.Mappers.Macro
{
    public class EssMacroMapper : BaseMapper<string[][], List<EPM.Macro>>
    {
        public EssMacroMapper(GenerationContext context) : base(context)
        {
        }

        public override List<EPM.Macro> Map(string[][] from)
        {
            var macros = new List<EPM.Macro>();

            // Each row needs at least four columns, and a null fourth column throws on the
            // lower-case call.
            for (int i = 0; i < from.Length; i++)
            {
                // Rows whose fourth column is not "cdm" (ignoring case) are the functions' rows.
                if (!from[i][3].ToLower().Equals("cdm"))
                {
                    continue;
                }

                var macro = new EPM.Macro();
                macro.Name = from[i][0];
                macro.Spec = from[i][1];
                macro.Comment = from[i][2];

                // Pop right after the lookup leaves the stack as it was, so this name does not
                // carry into the next row.
                Context.UniqueName.Push(macro.Name);
                macro.UniqueName = GenerationContectHelper.GetUniqueName(Context.UniqueName);
                Context.UniqueName.Pop();

                macros.Add(macro);
            }

            return macros;
        }
    }
}
