/*
 * Breakpoint with an integer ID, an enabled flag, a hit mode, a long hit count and an expression
 * string.
 */
namespace Integration.Services.Api.Processes
{
    public class ProcessDebugContextBreakpoint : OData
    {
        public int ID { get; set; }

        public bool Enabled { get; set; }

        public ProcessDebugContextHitMode HitMode { get; set; }

        public long HitCount { get; set; }

        public string Expression { get; set; }
    }
}
