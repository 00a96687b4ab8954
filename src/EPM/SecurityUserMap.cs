/*
 * Maps SecurityUser members to CsvHelper column headers, with one Map call per member. The single
 * id column feeds three members, UserId, Name and UniqueName, so reading a row sets all three to
 * the same text.
 */
using CsvHelper.Configuration;

namespace EPM
{
    public class SecurityUserMap : ClassMap<SecurityUser>
    {
        public SecurityUserMap() {
            Map(m => m.UserId).Name("id");
            Map(x => x.Name).Name("id");
            Map(x => x.UniqueName).Name("id");
            Map(m => m.Provider).Name("provider");
            Map(m => m.LoginName).Name("login_name");
            Map(m => m.FirstName).Name("first_name");
            Map(m => m.LastName).Name("last_name");
            Map(m => m.Description).Name("description");
            Map(m => m.Email).Name("email");
            Map(m => m.InternalId).Name("internal_id");
            Map(m => m.Password).Name("password");
            Map(m => m.Active).Name("active");
        }
    }
}
