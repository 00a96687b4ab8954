/*
 * Reply to ping and close-session calls, holding one result string.
 */
namespace Essbase.Clients.Models
{
    public class Ping
    {
        public string Result { get; set; }
    }
}
