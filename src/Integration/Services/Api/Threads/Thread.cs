/*
 * Describes a thread: a long ID and a ThreadType, strings for name, context, state, function,
 * object type and name, elapsed and wait times and info, and RLocks, IXLocks and WLocks as integer
 * counts. Session is a sequence pointing back to the sessions that list this thread.
 */
using System.Collections.Generic;
using Integration.Services.Api.Sessions;

namespace Integration.Services.Api.Threads
{
    public class Thread : OData
    {
        public long ID { get; set; }

        public ThreadType Type { get; set; }

        public string Name { get; set; }

        public string Context { get; set; }

        public string State { get; set; }

        public string Function { get; set; }

        public string ObjectType { get; set; }

        public string ObjectName { get; set; }

        public int RLocks { get; set; }

        public int IXLocks { get; set; }

        public int WLocks { get; set; }

        public string ElapsedTime { get; set; }

        public string WaitTime { get; set; }

        public string Info { get; set; }

        public IEnumerable<Session> Session { get; set; }
    }
}
