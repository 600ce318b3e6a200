using System;
using System.Diagnostics;
using System.Threading;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>Drives the engine stand-in's frame loop, as the player does.</summary>
static class Frames
{
    public static void RunUntil(Func<bool> done, double seconds = 10)
    {
        var watch = Stopwatch.StartNew();
        var last = watch.Elapsed.TotalSeconds;
        while (!done())
        {
            Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out waiting in the frame loop");
            Thread.Sleep(10);
            // Game time follows real time, as in the player.
            var now = watch.Elapsed.TotalSeconds;
            Host.Frame((float)(now - last));
            last = now;
        }
    }
}
