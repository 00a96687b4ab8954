/*
 * Calls named methods on a server-side object within a session. GetMethodValue returns the
 * method's result as an EssbaseMethodValue. GetLinkedObjects reads the reply as a Session, whose
 * Objects list holds the returned ids. Both post the EssbaseMethod as camel-cased JSON through a
 * Refit client built for each call.
 */
using System;
using System.Threading.Tasks;
using Essbase.Clients.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Refit;

namespace Essbase.Clients.Api;

public class ValueClient
{
    private readonly string _url;
    
    public ValueClient(string url)
    {
        _url = url;
    }
    
    public async Task<EssbaseMethodValue> GetMethodValue(Guid sessionId,
                                                         Guid objectId,
                                                         EssbaseMethod method)
    {
        // The camel-case resolver turns MethodName into methodName, and each parameter's Order,
        // ParameterValue and Type into order, parameterValue and type in the posted body.
        var api = RestService.For<IEssbaseApi>(_url,
            new RefitSettings
            {
                ContentSerializer = new NewtonsoftJsonContentSerializer(
                    new JsonSerializerSettings
                    {
                        ContractResolver = new CamelCasePropertyNamesContractResolver()
                    })
            }
        );

        return await api.GetMethodValue(sessionId, objectId, method);
    }
    
    public async Task<Session> GetLinkedObjects(Guid sessionId,
        Guid objectId,
        EssbaseMethod method)
    {
        var api = RestService.For<IEssbaseApi>(_url,
            new RefitSettings
            {
                ContentSerializer = new NewtonsoftJsonContentSerializer(
                    new JsonSerializerSettings
                    {
                        ContractResolver = new CamelCasePropertyNamesContractResolver()
                    })
            }
        );

        // Sends the same body as GetMethodValue, but to the linked route.
        return await api.GetLinkedObjects(sessionId, objectId, method);
    }
}
