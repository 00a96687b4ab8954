/*
 * Sends status updates to a SignalR hub named "SnapshotsHub" through one connection and proxy held
 * in static fields, so every instance shares them. The constructor builds that connection once
 * under a lock and attaches a Closed handler that waits a second, builds a new connection and
 * proxy and starts it. Update starts the connection if it is disconnected, then invokes
 * ForwardUpdate with the text and a secret read through the cache, and returns the text it was
 * given.
 */
namespace RalroRex.Notifications
{
    using System;
    using RalroRex.Cache;
    using RalroRex.Common.Notifications;
    using NorraNix.Helpers.DataAccess;
    using Microsoft.AspNet.SignalR;
    using Microsoft.AspNet.SignalR.Client;
    using Newtonsoft.Json;
    using System.Threading;

    public class CloudNotificationProvider : Hub, INotificationUpdateProvider
    {

        private static HubConnection _hubConnection = null;
        private static IHubProxy _proxy;

        private static readonly object Lock = new object();

        private static HubConnection _handledConnection;

        public CloudNotificationProvider(string url)
        {
            if (_hubConnection == null)
            {
                lock (Lock)
                {
                    if (_hubConnection == null)
                        _hubConnection = new HubConnection(url);
                }
            }

            lock (Lock)
            {
                // _handledConnection records which connection already has the Closed handler, so
                // constructing more providers does not attach it twice to the same connection.
                if (_handledConnection != _hubConnection)
                {
                    _handledConnection = _hubConnection;
                    _hubConnection.Closed += () =>
                    {
                        Thread.Sleep(1000);
                        _hubConnection = new HubConnection(url);
                        _proxy = _hubConnection.CreateHubProxy("SnapshotsHub");
                        _hubConnection.Start().Wait();
                    };
                }
            }
        }

        public static string GetSignalRSecret()
        {
            var repo = new ConfigRepository();
            return CacheExtensions.GetFromCache<string>("SignalRSecret", () => repo.GetServerConfigValue<string>("SignalRSecret"));
        }

        public string Update(object obj)
        {
            // Only the text and the secret reach the hub; the notification type is never sent.
            return this.Update(JsonConvert.SerializeObject(obj), NotificationType.INFO);
        }

        public string Update(string statusUpdate, NotificationType type = NotificationType.INFO)
        {
            // The state is checked again inside the lock so two callers do not both create a proxy
            // and start the connection.
            if (_hubConnection.State == ConnectionState.Disconnected)
            {
                lock (Lock)
                {
                    if (_hubConnection.State == ConnectionState.Disconnected)
                    {
                        _proxy = _hubConnection.CreateHubProxy("SnapshotsHub");
                        // This start sits outside the try, so a failure here reaches the caller.
                        _hubConnection.Start().Wait();
                    }
                }
            }
            try
            {
                // The wait lasts at most 500 ms, and any exception from the invoke or the wait is
                // discarded, so the text is returned whether or not it was delivered.
                _proxy.Invoke("ForwardUpdate", statusUpdate, GetSignalRSecret()).Wait(TimeSpan.FromMilliseconds(500.0));
            }
            catch (Exception)
            {
            }

            return statusUpdate;
        }
    }
}
