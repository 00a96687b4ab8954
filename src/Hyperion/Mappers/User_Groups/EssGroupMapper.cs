/*
 * Builds a user group from a service-side object identified by a Guid. It reads access,
 * description and name through separate service calls, then copies the object's property-value
 * pairs onto the group. It then takes a unique name from the context's shared name stack with the
 * group's name on top.
 */
using System;
using EPM;
using Essbase.Clients.Helpers;
using Essbase.Clients.Models;
using Hyperion.Contracts;
using Hyperion.Helpers.Helpers;
using RalroRex;

namespace Hyperion.Mappers.User_Groups
{
    public class EssGroupMapper : BaseMapper<Guid, UserGroup>
    {
        public EssGroupMapper(GenerationContext context) : base(context)
        {
        }

        public override UserGroup Map(Guid from)
        {
            var helper = new ValueHelper(Context.ServiceUrl);
            var group = new UserGroup();

            // The name must be set before the push below, because the unique name is built with
            // it.
            group.Access = helper.CallMethod(Context.SessionId, from, "getAccess").GetValue<long>();
            group.Description = helper.CallMethod(Context.SessionId, from, "getDescription").GetValue<string>();
            group.Name = helper.CallMethod(Context.SessionId, from, "getName").GetValue<string>();
            
            var propertyHelper = new PropertyHelper(helper);
            var pairs = propertyHelper.GetPropertyValuePairs(Context.SessionId, from);

            // Applied after the direct calls, so a mapped pair may replace access, description or
            // name.
            foreach (var pair in pairs)
            {
                PropertiesDictionary.MapToObject(group, pair.Key, pair.Value);
            }

            // The Pop right after the lookup keeps the shared stack at its earlier depth for later
            // mappers.
            Context.UniqueName.Push(group.Name);
            group.UniqueName = GenerationContectHelper.GetUniqueName(Context.UniqueName);
            Context.UniqueName.Pop();


            return group;
        }
    }
}
