/*
 * Keeps the latest status string and a list of observers, and pushes that string to each observer.
 * StatusUpdate stores the new text and then notifies. ProgressUpdate notifies without storing its
 * argument, so observers receive the previous status again.
 */
using System.Collections.Generic;
using RalroRex.Common.Notifications;

namespace RalroRex.Notifications
{
    public abstract class NotificationReportHub
    {
        private string update;
        /// <summary>
        /// Duplicates are allowed, so an observer attached twice is called twice for each
        /// notification.
        /// </summary>
        private List<INotificationUpdateProvider> observers = new List<INotificationUpdateProvider>();

        public string getStatusUpdate()
        {
            return update;
        }

        public virtual void StatusUpdate(string update)
        {
            this.update = update;
            notifyAllObservers();
        }

        public virtual void ProgressUpdate(string update)
        {
            notifyAllObservers();
        }

        public void attach(INotificationUpdateProvider observer)
        {
            observers.Add(observer);
        }

        public void notifyAllObservers()
        {
            foreach (INotificationUpdateProvider observer in observers)
            {
                observer.Update(getStatusUpdate());
            }
        }
    }
}
