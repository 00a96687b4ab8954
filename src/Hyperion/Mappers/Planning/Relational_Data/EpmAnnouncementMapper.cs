/*
 * Maps a FileReader to an xObject and adds no behavior beyond its base class.
 */
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using RalroRex;

namespace Hyperion.Mappers.Planning.Relational_Data
{
    public class EpmAnnouncementMapper : BaseMapper<FileReader, xObject>
    {
        public EpmAnnouncementMapper(GenerationContext context) : base(context, null)
        {
        }
    }
}
