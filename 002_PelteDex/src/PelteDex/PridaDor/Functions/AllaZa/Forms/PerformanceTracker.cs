using System.Diagnostics;
using System.IO;
using System.Text;
using System.Text.RegularExpressions;

namespace PelteDex.PridaDor.Functions.AllaZa.Forms;

/// <summary>
///     Performance tracking utility for AllaZa.
/// </summary>
public class PerformanceTracker
{
    private readonly string _operationName;
    private static string _logFilePath = null;
    private static readonly object _logLock = new();

    private static string ShortenPath(string path)
    {
        if (string.IsNullOrEmpty(path)) return path;

        // Matches a path segment like "\V1.2.3", i.e. a three-part version folder.
        var regex = new Regex(@"\\V\d+\.\d+\.\d+", RegexOptions.IgnoreCase);
        if (regex.IsMatch(path))
        {
            // Splitting on both separators lets mixed-slash paths match too; every segment that
            // itself matches is dropped, not just the first.
            var tokens = path.Split(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar);
            var filtered = tokens.Where(t => !regex.IsMatch(t)).ToList();
            return string.Join(Path.DirectorySeparatorChar.ToString(), filtered);
        }

        return path;
    }

    /// <summary>
    ///     The static constructor ensures the log file path is initialized before any instance methods are used.
    /// </summary>
    static PerformanceTracker()
    {
        // Determine log path (prefer user temp directory)
        var tempRoot = Environment.GetEnvironmentVariable("TEMP")
                       ?? Environment.GetEnvironmentVariable("TMP")
                       ?? Path.GetTempPath();
        tempRoot = ShortenPath(tempRoot);
        var logDir = Path.Combine(tempRoot, "AllaZaLogs");
        // Creates the folder if absent; no effect if it already exists.
        Directory.CreateDirectory(logDir);
        // Second-resolution stamp: each process load gets its own file, and all trackers in that
        // process share it.
        var timestamp = DateTime.Now.ToString("yyyyMMdd_HHmmss");
        _logFilePath = Path.Combine(logDir, $"AllaZa_PERF_{timestamp}.log");

        // WriteAllText starts the file fresh before the header lines are appended.
        File.WriteAllText(_logFilePath, $"=== AllaZa Performance Log - {DateTime.Now:yyyy-MM-dd HH:mm:ss} ==={Environment.NewLine}");
        File.AppendAllText(_logFilePath, $"Log file: {_logFilePath}{Environment.NewLine}");
        File.AppendAllText(_logFilePath, $"{new string('=', 80),-80}{Environment.NewLine}");
    }

    private readonly Dictionary<string, long> _measurements = new();
    private readonly Stopwatch _totalStopwatch = new();

    public PerformanceTracker(string operationName)
    {
        _operationName = operationName;
        // Total time runs from construction until LogSummary, so it includes time between steps.
        _totalStopwatch.Start();
        var logMessage = "Started: " + _operationName;
        LogToFile(logMessage);
    }

    /// <summary>
    ///     Measure time with an action.
    /// </summary>
    /// <param name="stepName">The name of the action step.</param>
    /// <param name="action">The action body.</param>
    public void Measure(string stepName, Action action)
    {
        var sw = Stopwatch.StartNew();
        // If the action throws, no timing is recorded or logged for the step.
        action();
        sw.Stop();

        // Reusing a step name overwrites its earlier timing in the summary, though every run is
        // still logged.
        _measurements[stepName] = sw.ElapsedMilliseconds;
        var logMessage = $"[{_operationName}] {stepName}: {sw.ElapsedMilliseconds}ms";
        LogToFile(logMessage);
    }

    /// <summary>
    ///     Measure time with an action that returns a value.
    /// </summary>
    /// <typeparam name="T">The value to return.</typeparam>
    /// <param name="stepName">The name of the action step.</param>
    /// <param name="func">The function body with a return statement.</param>
    /// <returns>T</returns>
    public T Measure<T>(string stepName, Func<T> func)
    {
        var sw = Stopwatch.StartNew();
        var result = func();
        sw.Stop();

        _measurements[stepName] = sw.ElapsedMilliseconds;
        var logMessage = $"[{_operationName}] {stepName}: {sw.ElapsedMilliseconds}ms";
        LogToFile(logMessage);

        return result;
    }

    /// <summary>Log a summary of all measurements</summary>
    public void LogSummary()
    {
        // Stops the total clock, so a second call reports the same total.
        _totalStopwatch.Stop();

        var summary = new StringBuilder();
        summary.AppendLine($"{Environment.NewLine}{new string('=', 80),-80}");
        summary.AppendLine($"PERFORMANCE SUMMARY: {_operationName}");
        summary.AppendLine($"{new string('=', 80),-80}");
        summary.AppendLine($"Total: {_totalStopwatch.ElapsedMilliseconds}ms ({_totalStopwatch.Elapsed:g})");
        summary.AppendLine($"{new string('-', 80)}");

        foreach (var kvp in _measurements.OrderByDescending(a => a.Value))
        {
            // Guards against division by zero for sub-millisecond totals. Example: a 250 ms step
            // in a 1000 ms total shows 25.0%.
            var percentage = _totalStopwatch.ElapsedMilliseconds > 0
                ? (double)_measurements[kvp.Key] / _totalStopwatch.ElapsedMilliseconds * 100
                : 0;
            summary.AppendLine($"  {kvp.Key,-50} {kvp.Value,6}ms ({percentage,5:F1}%)");
        }

        summary.AppendLine($"{new string('=', 80),-80}{Environment.NewLine}");
        var logMessage = summary.ToString();
        LogToFile(logMessage);
    }

    /// <summary>
    ///     Log to file
    /// </summary>
    /// <param name="message">The message to log.</param>
    private static void LogToFile(string message)
    {
        try
        {
            // The lock serialises appends from concurrent trackers writing to the same file.
            lock (_logLock)
            {
                File.AppendAllText(_logFilePath, message + Environment.NewLine);
            }
        }
        catch
        {
            // Ignore logging errors
        }
    }

    /// <summary>
    ///     Get the log file path for reference
    /// </summary>
    public static string GetLogFilePath()
    {
        return _logFilePath;
    }
}
