/*
 * Maps a FileReader to an xObject using only base behavior, with a null configuration.
 */
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using RalroRex;

namespace Hyperion.Mappers.Planning.Relational_Data
{
    public class EpmAccountAnnotationsMapper : BaseMapper<FileReader, xObject>
    {
        public EpmAccountAnnotationsMapper(GenerationContext context) : base(context, null)
        {
        }
    }
}
