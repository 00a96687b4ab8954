/*
 * Maps a FileReader to an xObject, passing the context and a null configuration.
 */
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using RalroRex;

namespace Hyperion.Mappers.Planning.Security
{
    public class EpmAccessPermissionsMapper : BaseMapper<FileReader, xObject>
    {
        public EpmAccessPermissionsMapper(GenerationContext context) : base(context, null)
        {
        }
    }
}
