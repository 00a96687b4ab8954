/*
 * Mapper from a FileReader to UserPreferences whose only member is a constructor passing the
 * context and no configuration.
 */
using EPM;
using Hyperion.Contracts;
using Hyperion.Exception;
using Hyperion.Helpers.Files;

namespace Hyperion.Mappers.Planning.Configuration
{
    public class EpmUserPreferenceMapper : BaseMapper<FileReader, UserPreferences>
    {
        public EpmUserPreferenceMapper(GenerationContext context) : base(context, null)
        {
        }
    }
}
