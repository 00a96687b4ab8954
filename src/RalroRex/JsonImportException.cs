/*
 * Declares an empty partial Json class and an exception type that adds nothing to Exception beyond
 * the usual constructors.
 */
using System;
using System.Web.Script.Serialization;
using System.Web;
using Newtonsoft.Json;
using NLog;
using Newtonsoft.Json.Linq;

namespace RalroRex
{
    public static partial class Json
    {
    }

    [Serializable]
    public class JsonImportException : Exception
    {
        public JsonImportException() { }

        public JsonImportException(string message) : base(message) { }

        public JsonImportException(string message, Exception innerException) : base (message, innerException) { }

        /// <summary>
        /// Lets the runtime rebuild the exception from serialized data, as the Serializable
        /// attribute expects.
        /// </summary>
        protected JsonImportException(System.Runtime.Serialization.SerializationInfo info,
                System.Runtime.Serialization.StreamingContext context) : base(info, context) { }
    }
}
