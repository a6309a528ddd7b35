/*
 * Measures elapsed time and the change in managed memory around a delegate call. Both overloads
 * force a garbage collection before and after the call, time it with a Stopwatch, and format the
 * time as hh:mm:ss:mmm and the memory difference through FormatMemory. The Func overload returns
 * the delegate's result unchanged.
 */
using System;
using System.Diagnostics;

namespace PelteDex.CalviRix.Class.Extensions
{
    public static class BenchmarkExtensions
    {
        /// <summary>
        /// mesure le temps d'attente de la fonction 
        /// </summary>
        public static T Benchmark<T>(this Func<T> func , string description = "Benchmark")
        {
            GC.Collect();
            // Passing true collects again, so the baseline leaves out garbage created before the
            // call.
            long memoryBefore = GC.GetTotalMemory(true);

            Stopwatch sw = Stopwatch.StartNew();
            T result = func();
            sw.Stop();

            long memoryAfter = GC.GetTotalMemory(true);
            // The difference can be negative when the call frees more memory than it keeps.
            long memoryUsed = memoryAfter - memoryBefore;

            var elapsed = sw.Elapsed;
            // Only Hours are formatted, without Days, so the hour field wraps after 24 hours; for
            // example, 1.5 s gives "00:00:01:500".
            string timeStr = $"{elapsed.Hours:D2}:{elapsed.Minutes:D2}:{elapsed.Seconds:D2}:{elapsed.Milliseconds:D3}"; // hh:mm:ss:ms

            string memoryStr = FormatMemory(memoryUsed);

            return result;
        }
        /// <summary>
        /// mesure le temps d'attente de la fonction 
        /// </summary>
        public static void Benchmark(this Action action, string description = "Benchmark")
        {
            GC.Collect();
            long memoryBefore = GC.GetTotalMemory(true);

            Stopwatch sw = Stopwatch.StartNew();
            action();
            sw.Stop();

            long memoryAfter = GC.GetTotalMemory(true);
            long memoryUsed = memoryAfter - memoryBefore;

            var elapsed = sw.Elapsed;
            string timeStr = $"{elapsed.Hours:D2}:{elapsed.Minutes:D2}:{elapsed.Seconds:D2}:{elapsed.Milliseconds:D3}"; // hh:mm:ss:ms

            string memoryStr = FormatMemory(memoryUsed);
        }

        /// <summary>
        /// perefere la converison octet /megeoctet / etc
        /// </summary>
        private static string FormatMemory(long bytes)
        {
            string[] sizes = { "B", "KB", "MB", "GB", "TB" };
            double len = bytes;
            int order = 0;
            // Divides by 1024 until the value is below 1024 or TB is reached, so 1536 gives "1.5
            // KB"; a negative value never enters the loop and stays in B.
            while (len >= 1024 && order < sizes.Length - 1)
            {
                order++;
                len /= 1024;
            }
            return $"{len:0.##} {sizes[order]}";
        }
    }
}
