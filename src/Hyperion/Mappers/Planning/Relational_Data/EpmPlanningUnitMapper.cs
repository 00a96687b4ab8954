/*
 * Maps a FileReader to an xObject; the constructor passes a null configuration.
 */
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using RalroRex;

namespace Hyperion.Mappers.Planning.Relational_Data
{
    public class EpmPlanningUnitMapper : BaseMapper<FileReader, xObject>
    {
        public EpmPlanningUnitMapper(GenerationContext context) : base(context, null)
        {
        }
    }
}
