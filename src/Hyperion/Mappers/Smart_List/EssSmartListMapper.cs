/*
 * Queries a smart list on the service, identified by a Guid, through the service helper. It first
 * asks for the reference-member count, passes that count as the single String parameter of the
 * getReferenceMembers call, then requests the text. It returns a new SmartList.
 */
using System;
using System.Linq;
using EPM;
using Essbase.Clients.Helpers;
using Essbase.Clients.Models;
using Hyperion.Contracts;

namespace Hyperion.Mappers.Smart_List
{
    public class EssSmartListMapper : BaseMapper<Guid, SmartList>
    {
        public EssSmartListMapper(GenerationContext context) : base(context)
        {
        }

        public override SmartList Map(Guid from)
        {
            var helper = new ValueHelper(Context.ServiceUrl);
            var smartList = new SmartList();

            // The count is read as a string, and passed back unchanged, because the parameter
            // below is declared with type "String".
            var numberOfMembers = helper.CallMethod(Context.SessionId, from, "getReferenceMembersCount").GetValue<string>();

            var parameters = new[]
            {
                new EssbaseMethodParameter
                {
                    // Order 0 places this value as the first and only argument of the call.
                    Order = 0,
                    ParameterValue = numberOfMembers,
                    Type = "String"
                }
            };

            var members = helper.CallMethod(Context.SessionId, from, "getReferenceMembers", parameters).GetValue<string>();
            var text = helper.CallMethod(Context.SessionId, from, "getText").GetValue<string>();
            

            return smartList;
        }
    }
}
