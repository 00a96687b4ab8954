/*
 * Pushes status text to connected SignalR clients and lets each connection join or leave a group
 * named by a customer id. Broadcasts go through a hub context taken from GlobalHost, not through
 * the per-call hub, so they work outside client calls.
 */
namespace RalroRex.Notifications
{
    using Microsoft.AspNet.SignalR;
    using Microsoft.AspNet.SignalR.Hubs;
    using Newtonsoft.Json;
    using System;
    using RalroRex.Common.Notifications;


    [HubName("SignalrNotificationProvider")]
    public class SignalrNotificationProvider : Hub, INotificationUpdateProvider
    {
        private readonly Lazy<IHubContext> hub;

        public SignalrNotificationProvider()
        {
            // Resolved on first broadcast, so constructing the hub never touches GlobalHost.
            hub = new Lazy<IHubContext>(
                () => GlobalHost.ConnectionManager.GetHubContext<SignalrNotificationProvider>()
            );
        }

        protected IHubContext Hub
        {
            get { return hub.Value; }
        }

        public void Subscribe(String customerId)
        {
           // Context.ConnectionId exists only during a client-invoked call.
           Groups.Add(Context.ConnectionId, customerId);
        }
        public void Unsubscribe(String customerId)
        {
            Groups.Remove(Context.ConnectionId, customerId);
        }
        public void ReportProgress(string Progress)
        {
            Hub.Clients.All.reportProgress(Progress);
        }

        #region INotificationProvider Members

        public string Update(object obj)
        {
            // The object becomes JSON text, sent as INFO.
            return this.Update(JsonConvert.SerializeObject(obj), NotificationType.INFO);
        }

        public string Update(string statusUpdate, NotificationType type = NotificationType.INFO)
        {
            // The type argument is not read; every client receives the same text.
            this.Hub.Clients.All.reportProgress(statusUpdate);
            return statusUpdate;
        }

        #endregion
    }
}
