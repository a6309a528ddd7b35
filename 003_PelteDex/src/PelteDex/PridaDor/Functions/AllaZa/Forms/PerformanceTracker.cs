/*
 * Times named steps of an operation and appends the results to one log file per application
 * session. The static constructor picks a log directory once, creates a timestamped file and
 * writes its header. Each instance starts an overall stopwatch when built, Measure times each step
 * with its own stopwatch, and LogSummary stops the overall clock and writes every step sorted by
 * duration with its share of the total. All writes pass through LogToFile, which serialises
 * appends with a single lock shared by every instance. LogSummary belongs after the last step,
 * since it stops the total.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    public class PerformanceTracker
    {
        /// <summary>
        /// Keyed by step name: measuring the same name twice keeps only the later duration.
        /// </summary>
        private readonly Dictionary<string, long> _timings = new();
        private readonly Stopwatch _total = new();
        private readonly string _operationName;

        // Global log file path (resolved once per app session)
        private static string? _logFilePath = null;
        private static readonly object _logLock = new(); // Lock for thread-safe logging
        // Static constructor to initialize log file path

        static PerformanceTracker()
        {
            // Determine the base directory for logs
            string? localAppData = Environment.GetEnvironmentVariable("LOCALAPPDATA")
                ?? Environment.GetEnvironmentVariable("APPDATA")
                ?? Path.GetTempPath();

            // Sanitize the path
            localAppData = SanitizePath(localAppData);

            // Logs go into a fixed subfolder under the chosen base directory, created if absent.
            string logDirectory = Path.Combine(localAppData, "AXISCameraHolder");
            Directory.CreateDirectory(logDirectory);

            // The name has one-second resolution, and WriteAllText below replaces any file that
            // already has the same name.
            string sessionId = DateTime.Now.ToString("yyyyMMdd-HHmmss");
            _logFilePath = Path.Combine(logDirectory, $"PerformanceLog_{sessionId}.log");

            // Write header once at app start
            File.WriteAllText(_logFilePath,
                $"=== AXIS PERFORMANCE LOG SESSION START: {DateTime.Now:yyyy-MM-dd HH:mm:ss}{Environment.NewLine}");

            File.AppendAllText(_logFilePath, $"Log File: {_logFilePath}{Environment.NewLine}");

            File.AppendAllText(_logFilePath,
                $"{"".PadRight(80, '-')}{Environment.NewLine}");
        }

        public PerformanceTracker(string operationName)
        {
            _operationName = operationName;
            _total.Start();
            string headLine = "***** Starting Process : " + this._operationName;
            LogToFile(headLine);
        }

        /// <summary>
        /// If the action throws, the exception propagates before the timing is stored or logged, so
        /// a failed step leaves no entry.
        /// </summary>
        public void Measure(string stepName, Action action)
        {
            var sw = Stopwatch.StartNew();
            action();
            sw.Stop();
            _timings[stepName] = sw.ElapsedMilliseconds;

            string logLine = $"[AXIS]-[TIMER]-[{_operationName}]-[{stepName}] > {sw.ElapsedMilliseconds} ms";
            LogToFile(logLine);
        }

        /// <summary>
        /// Same as the Action overload, but passes the function's result back so a timed step can
        /// still produce a value.
        /// </summary>
        public T Measure<T>(string stepName, Func<T> func)
        {
            var sw = Stopwatch.StartNew();
            var result = func();
            sw.Stop();
            _timings[stepName] = sw.ElapsedMilliseconds;

            string logLine = $"[AXIS]-[TIMER]-[{_operationName}]-[{stepName}] > {sw.ElapsedMilliseconds} ms";
            LogToFile(logLine);

            return result;
        }

        public void LogSummary()
        {
            // The total is frozen here, so steps measured afterwards add lines to the log but do
            // not extend the total used for percentages.
            _total.Stop();

            var output = new StringBuilder();
            output.AppendLine($"{Environment.NewLine}{"".PadRight(80, '-')}");
            output.AppendLine($"Performance summary: {_operationName}");
            output.AppendLine($"{"".PadRight(80, '-')}");
            output.AppendLine($"TOTAL -<<<********************>>>- {_total.ElapsedMilliseconds} ms {_total.Elapsed:mm\\:ss\\.fff}{Environment.NewLine}");

            output.AppendLine("                           [PROcess completed successfully!] :: [see above the performance for each step..]");

            foreach (var kvp in _timings.OrderByDescending(t => t.Value))
            {
                // Each step's share is taken against the overall time, e.g. 250 ms of a 1000 ms
                // total prints 25.0%.
                double percent = ((double)_timings[kvp.Key] / _total.ElapsedMilliseconds) * 100;
                output.AppendLine($"   {kvp.Key,-50} {kvp.Value,6} ms {percent,5:F1}%");
            }

            output.AppendLine($"{"".PadRight(80, '-')}{Environment.NewLine}");

            // Write the summary to the log file
            string summaryText = output.ToString();
            LogToFile(summaryText);
        }

        /// <summary>
        /// Any failure, whether in the lock or the file append, is caught and dropped, so a logging
        /// problem never interrupts the measured work.
        /// </summary>
        private static void LogToFile(string text)
        {
            // Locking to ensure thread-safety
            object lockObject = _logLock;
            bool lockTaken = false;
            try
            {
                lockObject = _logLock;
                lockTaken = false;
                try
                {
                    Monitor.Enter(lockObject, ref lockTaken);
                    File.AppendAllText(_logFilePath!, text + Environment.NewLine);
                }
                finally
                {
                    if (lockTaken)
                        Monitor.Exit(lockObject);
                }
            }
            catch
            {
                // Silent fail to avoid impacting major processes
            }
        }

        public static string GetLogFilePath()
        {
            return _logFilePath;
        }
        /// <summary>
        /// Leaves a path untouched unless it contains one of the listed characters; otherwise it
        /// splits on both separator kinds, drops every segment containing one, and rejoins with the
        /// primary separator, e.g. a\b?c\d becomes a\d.
        /// </summary>
        private static string SanitizePath(string path)
        {
            // Define a regex pattern for removing all invalid characters for Windows paths
            const string invalidCharsPattern = @"[<>:""|?*]";

            // Remove path segments that contain invalid characters
            var sanitizedPath = string.IsNullOrEmpty(path) ? path : System.Text.RegularExpressions.Regex.IsMatch(path, invalidCharsPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase) ? string.Join(Path.DirectorySeparatorChar.ToString(), path.Split([Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar]).Where(part => !System.Text.RegularExpressions.Regex.IsMatch(part, invalidCharsPattern, System.Text.RegularExpressions.RegexOptions.IgnoreCase))) : path;

            return sanitizedPath;
        }
    }
}
