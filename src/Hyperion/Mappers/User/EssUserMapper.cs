/*
 * Builds a user from a service-side object identified by a Guid. It makes one service call per
 * field through the helper, then copies the object's property-value pairs onto the user. Finally
 * it sets a unique name from the context's shared name stack, with the user's name pushed on top
 * for that call.
 */
using System;
using EPM;
using Essbase.Clients.Helpers;
using Essbase.Clients.Models;
using Hyperion.Contracts;
using Hyperion.Helpers.Helpers;
using RalroRex;

namespace Hyperion.Mappers.User
{
    public class EssUserMapper : BaseMapper<Guid, EPM.User>
    {
        public EssUserMapper(GenerationContext context) : base(context)
        {
        }

        public override EPM.User Map(Guid from)
        {
            var helper = new ValueHelper(Context.ServiceUrl);
            var user = new EPM.User();

            // Each call is a separate round trip with the same session and object ID; the generic
            // argument sets the type the result is read as.
            user.Name = helper.CallMethod(Context.SessionId, from, "getName").GetValue<string>();
            user.Description = helper.CallMethod(Context.SessionId, from, "getDescription").GetValue<string>();
            user.Access = helper.CallMethod(Context.SessionId, from, "getAccess").GetValue<long>();
            user.ApplicationName = helper.CallMethod(Context.SessionId, from, "getApplicationName").GetValue<string>();
            user.AuthenticationConnectionParam = helper.CallMethod(Context.SessionId, from, "getAuthenticationConnectionParam").GetValue<string>();
            user.AuthenticationProtocol = helper.CallMethod(Context.SessionId, from, "getAuthenticationProtocol").GetValue<string>();
            // new DateTime(long) treats the value as ticks, which are 100-nanosecond units since
            // 0001-01-01, so 0 gives DateTime.MinValue and a negative value throws
            // ArgumentOutOfRangeException; the same holds for the other two dates.
            user.CubeConnectionTime = new DateTime(helper.CallMethod(Context.SessionId, from, "getCubeConnectionTime").GetValue<long>());
            user.CubeName = helper.CallMethod(Context.SessionId, from, "getCubeName").GetValue<string>();
            user.FailedLoginCount = helper.CallMethod(Context.SessionId, from, "getFailedLoginCount").GetValue<int>();
            user.EmailId = helper.CallMethod(Context.SessionId, from, "getEmailID").GetValue<string>();
            user.LastLoginDate = new DateTime(helper.CallMethod(Context.SessionId, from, "getLastLoginDate").GetValue<long>());
            user.LockedOut = helper.CallMethod(Context.SessionId, from, "isLockedOut").GetValue<bool>();
            user.MaxAccess = helper.CallMethod(Context.SessionId, from, "getMaxAccess").GetValue<long>();
            user.PasswordChangeNeededNow = helper.CallMethod(Context.SessionId, from, "isPasswordChangeNeededNow").GetValue<bool>();
            user.PasswordExpirationDate = new DateTime(helper.CallMethod(Context.SessionId, from, "getPasswordExpirationDate").GetValue<long>());
            user.UserType = helper.CallMethod(Context.SessionId, from, "getUserType").GetValue<short>();

            var propertyHelper = new PropertyHelper(helper);
            // Property pairs are applied after the direct calls, so a pair that maps onto a field
            // already set may replace its value.
            var pairs = propertyHelper.GetPropertyValuePairs(Context.SessionId, from);

            foreach (var pair in pairs)
            {
                PropertiesDictionary.MapToObject(user, pair.Key, pair.Value);
            }


            // Push and Pop stay paired, so the shared stack is back at its earlier depth once this
            // user is done.
            Context.UniqueName.Push(user.Name);
            user.UniqueName = GenerationContectHelper.GetUniqueName(Context.UniqueName);
            Context.UniqueName.Pop();

            return user;
        }
    }
}
