/*
 * Builds a server record from a remote object id. Each named method is called through ValueHelper
 * against Context.ServiceUrl, with Context.SessionId. A list of property-value pairs is then
 * applied to the same record. With the server name pushed onto Context.UniqueName, it maps users,
 * groups and applications from related-object ids. Functions and macros come from one shared
 * matrix, and substitution variables come from another. Each item is linked to the server in
 * Context.Model, and the name is popped before returning.
 */
using System;
using EPM;
using Essbase.Clients.Helpers;
using Essbase.Clients.Models;
using Hyperion.Contracts;
using Hyperion.Helpers.Helpers;
using Hyperion.Mappers.Application;
using Hyperion.Mappers.Function;
using Hyperion.Mappers.Macro;
using Hyperion.Mappers.User;
using Hyperion.Mappers.User_Groups;
using Hyperion.Mappers.Variable;

namespace Hyperion.Mappers.Server
{
    public class EssServerMapper : BaseMapper<Guid, EPM.Server>
    {
        public EssServerMapper(GenerationContext context, PlanningConfiguration config) : base(context, config)
        {
        }

        public override EPM.Server Map(Guid from)
        {
            var valueHelper = new ValueHelper(Context.ServiceUrl);

            var server = new EPM.Server();
            // Each property costs one remote call, converted to the type requested by GetValue.
            server.Name = valueHelper.CallMethod(Context.SessionId, from, "getName").GetValue<string>();
            server.Description = valueHelper.CallMethod(Context.SessionId, from, "getDescription").GetValue<string>();
            server.Locale = valueHelper.CallMethod(Context.SessionId, from, "getLocale").GetValue<string>();
            server.Connected = valueHelper.CallMethod(Context.SessionId, from, "isConnected").GetValue<bool>();
            server.LoginId = valueHelper.CallMethod(Context.SessionId, from, "getLoginId").GetValue<long>();
            server.OlapSecurityMode = valueHelper.CallMethod(Context.SessionId, from, "getOlapSecurityMode").GetValue<double>();
            server.OlapServerVersion = valueHelper.CallMethod(Context.SessionId, from, "getOlapServerVersion").GetValue<string>();
             
            var propertyHelper = new PropertyHelper(valueHelper);
            var propertiesDictionary = propertyHelper.GetPropertyValuePairs(Context.SessionId, from);
            foreach (var item in propertiesDictionary)
            {
                // The pairs are applied one at a time, after the direct calls above.
                PropertiesDictionary.MapToObject<EPM.Server>(server, item.Key, item.Value);
            }

            // The push waits until the name is known, so every child's unique name includes it;
            // the pop is at the end of the method.
            Context.UniqueName.Push(server.Name);
            server.UniqueName = GenerationContectHelper.GetUniqueName(Context.UniqueName);

            var userMapper = new EssUserMapper(Context);
            // The related-object call takes four ordered parameters: three String values left null
            // and one Bool passed as "false".
            var users = valueHelper.GetRelatedObjects(Context.SessionId, from, "getOlapUsers",
                new EssbaseMethodParameter { Order = 0, Type = "String", ParameterValue = null },
                new EssbaseMethodParameter { Order = 1, Type = "String", ParameterValue = null },
                new EssbaseMethodParameter { Order = 2, Type = "String", ParameterValue = null },
                new EssbaseMethodParameter { Order = 3, Type = "Bool", ParameterValue = "false" });
            foreach (var userId in users.Objects)
            { 
                var user = userMapper.Map(userId);
                GenerationHelper.Add(Context.Model, new EPM.ServerUser(), server, user);
            }

            var userGroupMapper = new EssGroupMapper(Context);
            // Two String parameters are sent without values.
            var groups = valueHelper.GetRelatedObjects(Context.SessionId, from, "getOlapGroups",
                new EssbaseMethodParameter { Order = 0, Type = "String" },
                new EssbaseMethodParameter { Order = 1, Type = "String" });
            foreach (var groupId in groups.Objects)
            {
                var group = userGroupMapper.Map(groupId);
                GenerationHelper.Add(Context.Model, new EPM.ServerGroup(), server, group);
            }

            var applicationMapper = new EssApplicationMapper(Context, Config);
            var applications = valueHelper.GetRelatedObjects(Context.SessionId, from, "getApplications");
            // Order counts from 0 in the sequence the server returns, so the third application
            // gets Order 2.
            var order = 0;
            foreach (var applicationId in applications.Objects)
            {
                var application = applicationMapper.Map(applicationId);
                application.Order = order;

                GenerationHelper.Add(Context.Model, new EPM.ServerApplication(), server, application);
                order++;
            }

            // One remote call fetches the matrix, which is read twice: once by the function mapper
            // and once by the macro mapper.
            var functionsAndMacros = valueHelper.CallMethod(Context.SessionId, from, "getCDM_CDF");
            var functionMapper = new EssFunctionMapper(Context);
            var functions = functionMapper.Map(functionsAndMacros.GetValueAsMatrix<string>());
            functions.ForEach(x => GenerationHelper.Add(Context.Model, new EPM.ServerFunction(), server, x));

            var macroMapper = new EssMacroMapper(Context);
            var macros = macroMapper.Map(functionsAndMacros.GetValueAsMatrix<string>());
            macros.ForEach(x => GenerationHelper.Add(Context.Model, new EPM.ServerMacro(), server, x));

            var variables = valueHelper.CallMethod(Context.SessionId, from, "getSubstitutionVariables");
            var variableMapper = new EssSubstitutionVariableMapper(Context);
            var variableList = variableMapper.Map(variables.GetValueAsMatrix<string>());
            variableList.ForEach(x => GenerationHelper.Add(Context.Model, new EPM.ServerVariable(), server, x));

            // Popping restores the stack for the caller.
            Context.UniqueName.Pop();
            return server;
        }
    }
}
