/*
 * Posts the stored login to create a remote session, and posts a session id to close one. Each
 * call builds a fresh Refit client for the stored base URL, using Newtonsoft serialization with
 * camel-case property names. A LoginRequest is therefore sent with keys such as userName and
 * password.
 */
using System;
using System.Threading.Tasks;
using Essbase.Clients.Models;
using Newtonsoft.Json;
using Newtonsoft.Json.Serialization;
using Refit;

namespace Essbase.Clients.Api;

public class SessionClient
{
    private readonly string _url;
    
    public SessionClient(string url)
    {
        _url = url;
    }
    
    public async Task<Session> CreateSession(LoginRequest request)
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
        return await api.CreateSession(request);
    }

    public async Task<Ping> CloseSession(Guid sessionId)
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
        // Closing sends only the session id, in the route, and the reply is read as a Ping.
        return await api.CloseSession(sessionId);
    }
}
