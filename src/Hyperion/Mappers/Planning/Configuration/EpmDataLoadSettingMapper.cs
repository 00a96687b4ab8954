/*
 * Declares a mapper from a FileReader to DataLoadSettings; its constructor only passes the
 * generation context to BaseMapper.
 */
using System.Xml.Serialization;
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;
using RalroRex;

namespace Hyperion.Mappers.Planning.Configuration
{
    public class EpmDataLoadSettingMapper : BaseMapper<FileReader, DataLoadSettings>
    {
        public EpmDataLoadSettingMapper(GenerationContext context) : base(context)
        {
        }
    }
}
