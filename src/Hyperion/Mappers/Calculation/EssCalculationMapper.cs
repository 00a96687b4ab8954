/*
 * Collects calculation scripts from the "Calc scripts" folder under the reader's path. Each file
 * that is not xml becomes a Calculation holding its file name and text, with a unique name taken
 * from the shared name stack.
 */
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using System.Collections.Generic;
using System.IO;

namespace Hyperion.Mappers.Calculation
{
    using Hyperion.Helpers.Files;
    public class EssCalculationMapper : BaseMapper<FileReader, List<EPM.Calculation>>
    {

        public EssCalculationMapper(GenerationContext context) : base(context, null)
        {
        }

        public override List<EPM.Calculation> Map(FileReader from)
        {
            var calculations = new List<EPM.Calculation>();

            // If there is no such folder, the result is an empty list.
            if (Directory.Exists(Path.Combine(from.PathToProcess, "Calc scripts")))
            {
                var files = from.GetFilePathsForDirectoryExceptType(Path.Combine(from.PathToProcess, "Calc scripts"), "xml");
                foreach (var filepath in files)
                {
                    var calculation = new EPM.Calculation();

                    calculation.Name = Path.GetFileName(filepath);
                    calculation.Contents = from.GetFileContentsAsString(filepath);
                    // The name is pushed only to compute this script's unique name and is popped
                    // straight after, which leaves the stack as it was for the next file.
                    Context.UniqueName.Push(calculation.Name);
                    calculation.UniqueName = EPM.GenerationContectHelper.GetUniqueName(Context.UniqueName);

                    Context.UniqueName.Pop();
                    calculations.Add(calculation);
                   
                }
            }
            return calculations;
        }   
    }
}
