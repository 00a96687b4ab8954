/*
 * Session with a long ID and a context string, plus its users and threads as sequences; Thread in
 * turn lists its Session, so the two types refer to each other.
 */
using System.Collections.Generic;
using Integration.Services.Api.Threads;
using Integration.Services.Api.Users;

namespace Integration.Services.Api.Sessions
{
    public class Session : OData
    {
        public long ID { get; set; }

        public string Context { get; set; }

        public IEnumerable<User> User { get; set; }

        public IEnumerable<Thread> Threads { get; set; }
    }
}
