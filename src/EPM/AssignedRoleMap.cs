/*
 * Tells CsvHelper how to fill an AssignedRole from a CSV row. Each of its eight string properties
 * is bound to a snake_case header name, so columns are matched by header and not by their
 * position.
 */
using CsvHelper.Configuration;

namespace EPM
{
    public class AssignedRoleMap : ClassMap<AssignedRole>
    {
        public AssignedRoleMap()
        {
            //My Class               //.CSV FILE
            Map(x => x.ProjectName, true).Name("project_name");
            Map(x => x.ApplicationName, true).Name("application_name");
            Map(x => x.RoleId, true).Name("role_id");
            Map(x => x.ProductType, true).Name("product_type");
            Map(x => x.UserId, true).Name("user_id");
            Map(x => x.UserProvider, true).Name("user_provider");
            Map(x => x.GroupId, true).Name("group_id");
            Map(x => x.GroupProvider, true).Name("group_provider");

        }
    }
}
