using Integration.Services.Api.Users;
using System.Collections.Generic;

namespace Integration.Services.Api.Groups
{
    /// <summary>
    /// Represents a TM1 Security Group
    /// <see cref="http://www-01.ibm.com/support/knowledgecenter/SS9S6B_9.5.0/com.ibm.swg.ba.cognos.tm1_rest_api.9.5.0.doc/r_OData_rest_api_svc.html#r_OData_rest_api_svc__restv1groups"/>
    /// </summary>
    public class Group : OData
    {
        /// <summary>
        /// The Group Name.
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// Returns a reference to the Users assigned to this group. Best fetched via $expand.
        /// </summary>
        public IEnumerable<User> Users { get; set; }
    }
}
