/*
 * Snapshot of a debug context: an ID, the last activity duration and one object lock. The current
 * breakpoint, process, call stack, breakpoints and thread are held as sequences, including the
 * singular-named CurrentBreakpoint, Process and Thread.
 */
using System.Collections.Generic;

namespace Integration.Services.Api.Processes
{
    public class ProcessDebugContext : OData
    {
        public string ID { get; set; }

        public long LastActivityDuration { get; set; }

        public ProcessDebugContextObjectLock ObjectLocks { get; set; }

        public IEnumerable<ProcessDebugContextBreakpoint> CurrentBreakpoint { get; set; }

        public IEnumerable<Process> Process { get; set; }

        public IEnumerable<ProcessDebugContextStackFrame> CallStack { get; set; }

        public IEnumerable<ProcessDebugContextBreakpoint> Breakpoints { get; set; }

        public IEnumerable<Threads.Thread> Thread { get; set; }
    }
}
