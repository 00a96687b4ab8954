/*
 * Data record for a named token value linked to a connection, with who created and expired it and
 * when.
 */
using System;

namespace RalroRex.Keys
{
    public class AuthorisationToken
    {
        public int AuthorisationTokenId { get; set; }
        public string AuthorisationTokenName { get; set; }
        public string AuthorisationTokenValue { get; set; }
        public DateTime CreatedDate { get; set; }
        public DateTime ExpiredDate { get; set; }
        public string CreatedBy { get; set; }
        public string ExpiredBy { get; set; }
        /// <summary>
        /// Kept separately from ExpiredDate and ExpiredBy; none of the three is derived from the
        /// others here.
        /// </summary>
        public bool Expired { get; set; }
        public Guid ConnectionId { get; set; }
    }
}
