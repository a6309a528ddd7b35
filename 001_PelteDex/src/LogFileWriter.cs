/*
 * Appends error entries to Error.log in a TalnoTra\AxisRevit folder under local application data.
 * The core WriteLog builds a multi-line entry from a tag, reflection details of a type and an
 * optional message. The two Revit overloads add the host version number to the message and forward
 * to it. Each helper catches its own exceptions and returns a placeholder, so logging never throws
 * to the caller.
 */
using log4net;
using System;
using System.IO;
using System.Reflection;
using static System.Net.Mime.MediaTypeNames;

internal static class LogFileWriter
{
    /// <summary>
    /// Only one thread at a time creates the folder and appends, so entries from parallel calls do
    /// not interleave.
    /// </summary>
    private static readonly object _lock = new object();

    private static readonly string _logDirectory =
        Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
            "TalnoTra",
            "AxisRevit");

    private static readonly string _errorLogPath =
        Path.Combine(_logDirectory, "Error.log");

    public static string GetLogFilePath() => _errorLogPath;

    /// <summary>
    /// Appends a formatted error entry to Error.log (best-effort).
    /// Safe to call from any thread; file I/O is serialized by an internal lock.
    /// </summary>
    public static void WriteLog(
        string tag,
        Type reflectedType,
        string message)
    {
        try
        {
            var reflectedAssembly = reflectedType.Assembly;
            var assemblyLocation = GetReflectedAssemblyLocation(reflectedAssembly);
            var moduleName = GetReflectedModuleName(reflectedType.Module);

            // Entry layout: a timestamped tag line, then Type, Assembly, Location and Module
            // lines, an empty Details header, Handled: True and a --- divider. The Message line
            // follows the divider, and only when message is not blank.
            var text = $"[{DateTime.Now}] {tag}{Environment.NewLine}"
        + $"Type: {reflectedType.FullName}{Environment.NewLine}"
        + $"Assembly: {reflectedAssembly.FullName}{Environment.NewLine}"
        + $"Location: {assemblyLocation}{Environment.NewLine}"
        + $"Module: {moduleName}{Environment.NewLine}"
        + $"Details:{Environment.NewLine}"
        + $"Handled: {true}{Environment.NewLine}"
        + $"---{Environment.NewLine}";


            if (!string.IsNullOrWhiteSpace(message))
                text += $"Message: {message}{Environment.NewLine}";

            text += Environment.NewLine;

            lock (_lock)
            {
                // The directory is created before each append, so logging still works if the
                // folder is deleted while the program runs.
                Directory.CreateDirectory(_logDirectory);
                File.AppendAllText(_errorLogPath, text);
            }
        }
        catch { /* Logging must never throw */ }
    }

    public static void WriteLog(string tag, Type reflectedType, Autodesk.Revit.UI.UIControlledApplication uiControlledApplication, string message)
    {
        WriteLog(tag, reflectedType, CombineLogMessages(message, $"Version: {GetApplicationVersion(uiControlledApplication)}"));
    }

    public static void WriteLog(string tag, Type reflectedType, Autodesk.Revit.UI.UIApplication uiApplication,  string message)
    {
        WriteLog(tag, reflectedType, CombineLogMessages(message, $"Version: {GetApplicationVersion(uiApplication)}"));
    }

    /// <summary>
    /// Example: message "Startup failed" gives "Startup failed \r\n Version: V", while a blank
    /// message yields only "Version: V", so the Revit overloads always produce a Message line.
    /// </summary>
    private static string CombineLogMessages(string message, string secondMessage)
    {
        return string.IsNullOrWhiteSpace(message) ? secondMessage : $"{message} \r\n {secondMessage}";
    }

    private static string GetApplicationVersion(Autodesk.Revit.UI.UIControlledApplication uiControlledApplication)
    {
        try
        {
            return uiControlledApplication.ControlledApplication.VersionNumber;
        }
        catch 
        {
            return "unknown";
        }
    }

    private static string GetApplicationVersion(Autodesk.Revit.UI.UIApplication uiApplication)
    {
        try
        {
            return uiApplication.Application.VersionNumber;
        }
        catch
        {
            return "unknown";
        }
    }

    private static string GetReflectedAssemblyLocation(Assembly assembly)
    {
        try
        {
            // Assemblies loaded from bytes report an empty Location, which is written as dynamic;
            // an exception is written as unknown.
            return string.IsNullOrWhiteSpace(assembly.Location) ? "dynamic" : assembly.Location;
        }
        catch { return "unknown"; }
    }

    private static string GetReflectedModuleName(Module module)
    {           
        try
        {
           return string.IsNullOrWhiteSpace(module.FullyQualifiedName) ? "dynamic" : module.FullyQualifiedName;
        }
        catch { return "unknown"; }
    }
}
