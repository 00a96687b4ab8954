/*
 * Synchronous wrapper over ValueClient for calling methods on remote objects. CallMethod and
 * GetRelatedObjects build an EssbaseMethod from a method name and optional parameters. They hand
 * it to GetMethodValue or GetLinkedObjects, which block on the client's task through Result.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Essbase.Clients.Api;
using Essbase.Clients.Models;

namespace Essbase.Clients.Helpers
{
    public class ValueHelper
    {
        private readonly ValueClient _valueClient;
        public ValueHelper(string serviceUrl)
        {
            _valueClient = new ValueClient(serviceUrl);
        }
        
        public EssbaseMethodValue GetMethodValue(Guid sessionId,
            Guid objectId,
            EssbaseMethod method)
        {
            // Blocking with Result wraps any request failure in an AggregateException.
            return _valueClient.GetMethodValue(sessionId, objectId, method).Result;
        }

        public Session GetLinkedObjects(Guid sessionId,
            Guid objectId,
            EssbaseMethod method)
        {

            return _valueClient.GetLinkedObjects(sessionId, objectId, method).Result;
        }
        
        public EssbaseMethodValue CallMethod(Guid sessionId,
            Guid objectId,
            string method,
            params EssbaseMethodParameter[] parameters)
        {
            // A caller who passes null explicitly gets an empty list, so the body always carries a
            // parameter list. For example, CallMethod(s, o, "getPropertyNames") posts methodName
            // getPropertyNames with an empty methodParameters.
            return GetMethodValue(sessionId, objectId, 
                new EssbaseMethod
                {
                    MethodName = method,
                    MethodParameters = parameters?.ToList() ?? new List<EssbaseMethodParameter>()
                }
            );
        }

        public Session GetRelatedObjects(Guid sessionId,
            Guid objectId,
            string method,
            params EssbaseMethodParameter[] parameters)
        {
            return GetLinkedObjects(sessionId, objectId, 
                new EssbaseMethod
                {
                    MethodName = method,
                    MethodParameters = parameters?.ToList() ?? new List<EssbaseMethodParameter>()
                });
        }
    }
}
