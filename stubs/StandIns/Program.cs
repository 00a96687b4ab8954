// Starts one of the stand-in servers: StandIns.exe <Tm1|Vendor|Essbase> [arguments of that server]
using System;
using System.Linq;
using System.Threading;

namespace StandIns
{
    public static class Program
    {
        public static int Main(string[] args)
        {
            var type = args.Length == 0 ? null : Type.GetType("StandIns." + args[0] + "Server", false, true);
            if (type == null)
            {
                Console.Error.WriteLine("usage: StandIns.exe <Tm1|Vendor|Essbase> [arguments]");
                return 2;
            }
            using ((IDisposable)type.GetMethod("Run").Invoke(null, new object[] { args.Skip(1).ToArray() }))
            {
                Console.WriteLine(args[0] + " stand-in started; Ctrl+C stops it");
                Thread.Sleep(Timeout.Infinite);
            }
            return 0;
        }
    }
}
