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
            var macros = new List<EPM.Function>();

            for (int i = 0; i < from.Length; i++)
            {
                // Rows whose fourth column is not "cdf" (ignoring case) are the macros' rows.
                if (!from[i][3].ToLower().Equals("cdf"))
                {
                    continue;
                }

                var macro = new EPM.Function();
                macro.Name = from[i][0];
                macro.Spec = from[i][1];
                macro.Comment = from[i][2];

                // Push and pop keep the shared name stack balanced around each function.
                Context.UniqueName.Push(macro.Name);
                macro.UniqueName = GenerationContectHelper.GetUniqueName(Context.UniqueName);
                Context.UniqueName.Pop();

                macros.Add(macro);
            }
            return macros;
        }
    }
}
