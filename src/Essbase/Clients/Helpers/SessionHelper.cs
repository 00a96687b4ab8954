/*
 * Ties a remote session's lifetime to a using block. Open posts the stored login and remembers the
 * returned session id, and Dispose closes that session. Both wait synchronously on the async
 * client.
 */
using System;
using Essbase.Clients.Api;
using Essbase.Clients.Models;

namespace Essbase.Clients.Helpers
{
    public class SessionHelper : IDisposable
    {
        private readonly LoginRequest _loginRequest;
        private readonly SessionClient _sessionClient;
        private Guid _sessionId;

        private readonly string _qServiceUrl;

        public SessionHelper(string url, LoginRequest loginRequest)
        {
            _loginRequest = loginRequest;
            _qServiceUrl = url;
            _sessionClient = new SessionClient(url);
        }

        public string GetServerUrl()
        {
            return _qServiceUrl;
        }
        
        public Session Open()
        {
            var session = _sessionClient.CreateSession(_loginRequest).Result;
            _sessionId = session.SessionId;
            return session;
        }

        public void Dispose()
        {
            // Guid.Empty means Open never ran, so there is nothing to close.
            if (_sessionId != Guid.Empty)
                _sessionClient.CloseSession(_sessionId).Wait();
        }
    }
}
