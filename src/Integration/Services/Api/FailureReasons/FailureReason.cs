using System;

namespace Integration.Services.Api.FailureReasons
{
    /// <summary>
    /// Exception whose message is the name of the Failures value given.
    /// </summary>
    public class FailureException : Exception
    {
        /// <summary>
        /// The message is the enum ToString result, so an undefined value shows up as its number.
        /// </summary>
        public FailureException(Failures failure) : base(failure.ToString()) { }
    }

    /// <summary>
    /// Failure reason code together with its name and message.
    /// </summary>
    public class FailureReason
    {
        /// <summary>
        /// specifies the failure reason code
        /// </summary>
        public int ID { get; set; }

        /// <summary>
        /// specifies the failure reason name
        /// </summary>
        public string Name { get; set; }

        /// <summary>
        /// specifies the failure reason message
        /// </summary>
        public string ReasonMessage { get; set; }
    }
}
