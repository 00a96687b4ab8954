/*
 * Binds GroupChild's five properties to CSV header names for CsvHelper. The row's "id" column is
 * read into GroupChildId.
 */
using CsvHelper.Configuration;

namespace EPM
{
    public class GroupChildMap : ClassMap<GroupChild>
    {
        public GroupChildMap()
        {
            Map(m => m.GroupChildId, true).Name("id");
            Map(m => m.GroupId, true).Name("group_id");
            Map(m => m.GroupProvider, true).Name("group_provider");
            Map(m => m.UserId, true).Name("user_id");
            Map(m => m.UserProvider, true).Name("user_provider");
        }
    }
}
