/*
 * Builds a member model object from a remote member object identified by a Guid. It is filled
 * first from generic property pairs, then from remote calls for its unique name, format string and
 * formula.
 */
using Essbase.Clients.Helpers;
using Hyperion.Contracts;
using Hyperion.Helpers.Helpers;
using System;

namespace Hyperion.Mappers.Member
{
    public class EssMemberMapper : BaseMapper<Guid, EPM.Member>
    {
        public EssMemberMapper(GenerationContext context) : base(context, null)
        {
        }

        public override EPM.Member Map(Guid from)
        {
            var valueHelper = new ValueHelper(Context.ServiceUrl);
            var member = new EPM.Member();
            var propertyHelper = new PropertyHelper(valueHelper);

            var properties = propertyHelper.GetPropertyValuePairs(Context.SessionId, from);
            foreach (var kvp in properties)
            {
                PropertiesDictionary.MapToObject(member, kvp.Key, kvp.Value);
            }

            // Name is set after the property pairs, so it replaces any name they supplied, and it
            // comes from getUniqueName; the push and pop below only compute this member's unique
            // name.
            member.Name = valueHelper.CallMethod(Context.SessionId, from, "getUniqueName").GetValue<string>();
            member.AssociateFormatString = valueHelper.CallMethod(Context.SessionId, from, "getFormatString").GetValue<string>();
            member.Formula = valueHelper.CallMethod(Context.SessionId, from, "getFormula").GetValue<string>();
            Context.UniqueName.Push(member.Name);
            member.UniqueName = EPM.GenerationContectHelper.GetUniqueName(Context.UniqueName);
            Context.UniqueName.Pop();

            return member;

        }

    }
}
