/*
 * Maps CSV columns onto SecurityGroup for CsvHelper. The single "id" column feeds both GroupId and
 * UniqueName, so the two start out equal. IsInvalid is not mapped to any column.
 */
using CsvHelper.Configuration;

namespace EPM
{
    public class SecurityGroupMap : ClassMap<SecurityGroup>
    {
        public SecurityGroupMap()
        {
            Map(x => x.GroupId, true).Name("id");
            Map(x => x.UniqueName, true).Name("id");
            Map(x => x.Provider, true).Name("provider");
            Map(x => x.Name, true).Name("name");
            Map(x => x.Description, true).Name("description");
            Map(x => x.InternalId, true).Name("internal_id");
        }
    }
}
