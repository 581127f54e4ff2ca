/*
 * Polls the condition every 100 ms until it holds or the given seconds have passed, then checks it
 * once more, so with seconds 0 the condition still runs once.
 */
using System;
using System.Diagnostics;
using System.Threading;

namespace Toolkit.Tests
{
    static class Wait
    {
        public static bool Until(Func<bool> condition, int seconds)
        {
            Stopwatch watch = Stopwatch.StartNew();
            while (watch.Elapsed.TotalSeconds < seconds)
            {
                if (condition())
                {
                    return true;
                }
                Thread.Sleep(100);
            }
            return condition();
        }
    }
}
