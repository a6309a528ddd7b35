/*
 * Times named steps of one operation and appends the results to a single log file shared by all
 * instances in the process. The static constructor creates that file once under the temp folder.
 * Each instance starts a total stopwatch when built, and Measure records each step's elapsed
 * milliseconds. LogSummary stops the total and writes the steps slowest first, with each step's
 * share of that total. All writes go through WriteLog, which serializes them with a lock and
 * swallows IO errors.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms
{
    /// <summary>
    /// Lightweight performance tracker for diagnosing ASD bottlenecks.
    /// Logs to %TEMP%\ASD_Performance\ASD_Performance_yyyyMMdd_HHmmss.log
    /// </summary>
    public class PerformanceTracker
    {
        /// <summary>
        /// Maps step name to its last measured milliseconds; measuring the same name twice keeps
        /// only the later time.
        /// </summary>
        private readonly Dictionary<string, long> _timings = new Dictionary<string, long>();
        private readonly Stopwatch _totalStopwatch = new Stopwatch();
        private readonly string _operationName;
        /// <summary>
        /// Set once by the static constructor and only read afterwards.
        /// </summary>
        private static string _logFilePath = null;
        private static readonly object _lock = new object();

        /// <summary>
        /// Picks TEMP, then TMP, then the runtime temp path, and expands short-name segments. It
        /// then starts a new file named by the start time to the second.
        /// </summary>
        static PerformanceTracker()
        {
            // Initialize log file
            var tempFolder = System.Environment.GetEnvironmentVariable("TEMP") 
                          ?? System.Environment.GetEnvironmentVariable("TMP") 
                          ?? Path.GetTempPath();
            
            // Normalize path if it contains short (8.3) names
            tempFolder = GetLongPath(tempFolder);
            
            var asdFolder = Path.Combine(tempFolder, "ASD_Performance");
            Directory.CreateDirectory(asdFolder);
            
            var timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
            _logFilePath = Path.Combine(asdFolder, $"ASD_Performance_{timestamp}.log");
            
            // WriteAllText creates or overwrites the file, so the header always opens it; every
            // later line is appended.
            File.WriteAllText(_logFilePath, $"ASD Performance Log - Started {DateTime.Now:yyyy-MM-dd HH:mm:ss}\r\n");
            File.AppendAllText(_logFilePath, $"Log file: {_logFilePath}\r\n");
            File.AppendAllText(_logFilePath, $"{'=',70}\r\n\r\n");
        }

        public PerformanceTracker(string operationName)
        {
            _operationName = operationName;
            _totalStopwatch.Start();
            
            WriteLog($"[TIMER_START] {_operationName}");
        }

        /// <summary>
        /// Measure a specific operation.
        /// </summary>
        public void Measure(string stepName, Action action)
        {
            var stopwatch = Stopwatch.StartNew();
            // If action throws, the exception propagates and neither a timing nor a log line is
            // recorded.
            action();
            stopwatch.Stop();
            
            _timings[stepName] = stopwatch.ElapsedMilliseconds;
            
            WriteLog($"[TIMER] {_operationName} - {stepName}: {stopwatch.ElapsedMilliseconds}ms");
        }

        /// <summary>
        /// Measure a function and return its result.
        /// </summary>
        public T Measure<T>(string stepName, Func<T> func)
        {
            var stopwatch = Stopwatch.StartNew();
            var result = func();
            stopwatch.Stop();
            
            _timings[stepName] = stopwatch.ElapsedMilliseconds;
            
            WriteLog($"[TIMER] {_operationName} - {stepName}: {stopwatch.ElapsedMilliseconds}ms");
            
            return result;
        }

        /// <summary>
        /// Log summary of all measurements.
        /// </summary>
        public void LogSummary()
        {
            // Stopping makes the total final. Percentages divide each step by this total, e.g.
            // 250ms of 1000ms prints 25.0%. Nested Measure calls count time twice, so shares can
            // sum past 100%.
            _totalStopwatch.Stop();
            
            var summary = new StringBuilder();
            summary.AppendLine($"\r\n{'-',70}");
            summary.AppendLine($"[TIMER_SUMMARY] {_operationName}");
            summary.AppendLine($"{'-',70}");
            summary.AppendLine($" Total Time: {_totalStopwatch.ElapsedMilliseconds}ms ({_totalStopwatch.Elapsed})");
            summary.AppendLine($"\r\nBreakdown:");
            
            foreach (var kvp in _timings.OrderByDescending(x => x.Value))
            {
                var percentage = (double)kvp.Value / _totalStopwatch.ElapsedMilliseconds * 100;
                // The name is left-aligned in 40 columns, milliseconds right-aligned in 6, and the
                // percentage in 5 with one decimal.
                summary.AppendLine($" {kvp.Key,-40} {kvp.Value,6}ms ({percentage,5:F1}%)");
            }
            
            summary.AppendLine($"{'=',70}\r\n");
            
            WriteLog(summary.ToString());
        }

        private static void WriteLog( string message )
        {
            try
            {
                // The lock is static, so lines written from different instances and threads do not
                // interleave.
                lock (_lock)
                {
                    File.AppendAllText(_logFilePath, message + "\r\n");
                }
            }
            catch
            {
                // Silent fail - don't crash the app if logging fails
            }
        }

        /// <summary>
        /// Get the path to the current performance log file.
        /// </summary>
        public static string GetLogFilePath()
        {
            return _logFilePath;
        }

        /// <summary>
        /// Returns path unchanged when it is null, empty or has no segment containing a tilde.
        /// Otherwise it rebuilds the path segment by segment, looking up each tilde segment after
        /// the first inside its already rebuilt parent.
        /// </summary>
        private static string GetLongPath( string path )
        {
            if ( string.IsNullOrEmpty( path ) )
                return path;

            var shortNamePattern = new System.Text.RegularExpressions.Regex( @"[^\\]+[~][^\\]+", System.Text.RegularExpressions.RegexOptions.IgnoreCase );
            if ( !shortNamePattern.IsMatch( path ) )
                return path;

            // Expand the path segments that look like short names; keep a segment as is if it cannot be resolved
            var segments = path.Split( new[] { Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar } );
            var keptSegments = new List<string>();
            foreach ( var segment in segments )
            {
                var name = segment;
                // The parent is the rebuilt prefix plus a separator. For C:\Users\ABCDEF~1\Temp,
                // the segment ABCDEF~1 gets the parent C:\Users\. The drive segment is never
                // looked up, because keptSegments is still empty then.
                var parent = string.Join( Path.DirectorySeparatorChar.ToString(), keptSegments ) + Path.DirectorySeparatorChar;
                if ( keptSegments.Count > 0 && shortNamePattern.IsMatch( segment ) )
                {
                    try
                    {
                        // The first directory in parent that matches segment as a search pattern
                        // supplies the replacement name; no match or an exception keeps segment.
                        var match = new DirectoryInfo( parent ).GetDirectories( segment ).FirstOrDefault();
                        if ( match != null )
                            name = match.Name;
                    }
                    catch
                    {
                        // Keep the short segment; it still names the same folder
                    }
                }
                keptSegments.Add( name );
            }
            return string.Join( Path.DirectorySeparatorChar.ToString(), keptSegments );
        }
    }
}
