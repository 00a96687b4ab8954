using Integration.Services.Api;
using Integration.Services.Api.Members;

namespace Integration.Services.Clients.v1.Members
{
    /// <summary>
    ///     A query for Members
    ///     Add a `.Expand()` to the end of your query in order to expand all results
    ///     to their `MemberProperties` template.
    /// </summary>
    public class MemberQuery : OQuery<MemberQuery, MemberProperties>
    {
        public MemberQuery()
        {
            Name = "Members";
        }
    }
}
