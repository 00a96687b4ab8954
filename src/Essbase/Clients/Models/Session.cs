/*
 * Reply from session creation and linked-object calls: a session id plus object ids.
 */
using System.Collections.Generic;

namespace Essbase.Clients.Models
{
    public class Session
    {
        public System.Guid SessionId            { get; set; }
        public List<System.Guid> Objects        { get; set; }
    }
}
