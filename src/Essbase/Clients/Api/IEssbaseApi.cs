/*
 * Refit contract for the remote service: each method maps to one HTTP route. The {sessionId} and
 * {objectId} placeholders are filled from the Guid arguments of the same name, and [Body] objects
 * are serialized as the request content. The clients build implementations through
 * RestService.For.
 */
using System;
using System.Net.Http;
using System.Threading.Tasks;
using Essbase.Clients.Models;
using Refit;

namespace Essbase.Clients.Api;

public interface IEssbaseApi
{
    [Post("/q/essbase/session/create")]
    Task<Models.Session> CreateSession([Body] LoginRequest request);
    
    [Post("/q/essbase/session/{sessionId}/close")]
    Task<Ping> CloseSession(Guid sessionId);
        
    [Get("/q/essbase/ping")]
    Task<Ping> CheckConnection();
    
    [Post("/q/essbase/session/{sessionId}/value/{objectId}")]
    Task<EssbaseMethodValue> GetMethodValue(Guid sessionId, Guid objectId, [Body]EssbaseMethod method);

    [Post("/q/essbase/session/{sessionId}/linked/{objectId}")]
    Task<Models.Session> GetLinkedObjects(Guid sessionId, Guid objectId, [Body] EssbaseMethod method);
}
