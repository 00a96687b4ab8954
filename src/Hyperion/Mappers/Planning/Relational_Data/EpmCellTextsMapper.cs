/*
 * Maps a FileReader to an xObject, relying entirely on the base class.
 */
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using RalroRex;

namespace Hyperion.Mappers.Planning.Relational_Data
{
    public class EpmCellTextsMapper : BaseMapper<FileReader, xObject>
    {
        public EpmCellTextsMapper(GenerationContext context) : base(context, null)
        {
        }
    }
}
