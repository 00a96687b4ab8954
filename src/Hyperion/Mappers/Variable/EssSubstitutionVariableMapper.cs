/*
 * Turns every row of a string table into a substitution variable, with no row filtering. Columns 0
 * to 4 give name, value, application, cube and server, and each unique name comes from the
 * context's shared name stack with the variable's name pushed on top.
 */
using System.Collections.Generic;
using EPM;
using Hyperion.Contracts;

namespace Hyperion.Mappers.Variable
{
    public class EssSubstitutionVariableMapper : BaseMapper<string[][], List<EPM.Variable>>
    {
        public EssSubstitutionVariableMapper(GenerationContext context) : base(context)
        {
        }

        public override List<EPM.Variable> Map(string[][] from)
        {
            var varbiles = new List<EPM.Variable>();

            // Every row must have at least five columns, or indexing throws; an empty table gives
            // an empty list.
            for (int i = 0; i < from.Length; i++)
            {
                var variable = new EPM.Variable();
                variable.Name = from[i][0];
                variable.VariableValue = from[i][1];
                variable.ApplicationName = from[i][2];
                variable.CubeName = from[i][3];
                variable.ServerName = from[i][4];

                // Push and Pop bracket the lookup so the shared stack is unchanged between rows.
                Context.UniqueName.Push(variable.Name);
                variable.UniqueName = GenerationContectHelper.GetUniqueName(Context.UniqueName);
                Context.UniqueName.Pop();
                varbiles.Add(variable);
            }

            return varbiles;
        }
    }
}
