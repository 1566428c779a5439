using System.Runtime.CompilerServices;
using System.Threading;
using Xunit;

// The engine stand-in is one static world: tests run one at a time.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

static class TestHost
{
    // Frames run far faster than real time, so the HTTP retry timers (5 s of game time) need the
    // stand-in servers' answers at once: enough pool threads that none waits for one to be added.
    [ModuleInitializer]
    internal static void Init()
    {
        ThreadPool.SetMinThreads(16, 16);
    }
}
