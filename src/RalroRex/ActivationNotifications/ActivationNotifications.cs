/*
 * Defines an exception that carries an activation message as its text, plus two plain holders: one
 * for a failure reason and one for notification text.
 */
using System;

namespace RalroRex.ActivationNotifications
{
    public class ActivationException : Exception
    {
        public ActivationException(string activationNotification) : base(activationNotification) { }
    }

    public class ActivationError
    {
        public string Reason { get; set; }
    }

    public class ActivationNotification
    {
        public string Notification { get; set; }
    }
}
