/*
 * Declares a mapper from a FileReader to a SmartList; its constructor only passes the context to
 * BaseMapper.
 */
using EPM;
using Hyperion.Contracts;
using Hyperion.Helpers.Files;

namespace Hyperion.Mappers.Planning.Relational_Data
{
    public class EpmTabletAccessMapper : BaseMapper<FileReader ,SmartList>
    {
        public EpmTabletAccessMapper(GenerationContext context) : base(context)
        {
        }
    }
}
