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
        while (!done())
        {
            Assert.True(watch.Elapsed.TotalSeconds < seconds, "timed out waiting in the frame loop");
            Host.Frame(0.05f);
            Thread.Sleep(5);
        }
    }
}
