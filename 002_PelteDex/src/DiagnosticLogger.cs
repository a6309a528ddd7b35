/*
 * Appends error entries to one text file under the local application data folder. Each entry
 * carries a timestamp, the failing type, and that type's assembly identity, file location, module
 * path and load-context names. The two Revit overloads only add the host version to the extra text
 * and forward to the core WriteLog. The core method builds the whole entry first and holds the
 * lock only for creating the directory and appending to the file. Each lookup that can throw falls
 * back to a placeholder, and any failure inside the core method is swallowed.
 */
using Autodesk.Revit.UI;
using System;
using System.Reflection;
using System.Runtime.Loader;
using System.IO;

/// <summary>
/// 错误日志记录器
/// 特点：
/// - 日志追加写入 %LocalAppData% 下的固定单一日志文件
/// - 记录程序集 FullName、位置、模块及加载上下文信息
/// </summary>
internal static class DiagnosticLogger
{
    /// <summary>
    /// Shared lock object, so concurrent callers on different threads do not interleave their
    /// appends to the same file.
    /// </summary>
    private static readonly object _sync = new object();
    private static readonly string _logDir = Path.Combine(
        Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData),
        "PelteDex",
        "logs"
    );
    /// <summary>
    /// The path is computed once per process, and GetLogFilePath returns this same value.
    /// </summary>
    private static readonly string _logFilePath = Path.Combine(_logDir, "error.txt");

    /// <summary>
    /// 获取固定日志文件路径
    /// </summary>
    public static string GetLogFilePath()
    {
        return _logFilePath;
    }

	/// <summary>
	/// 追加错误信息到固定的单一日志文件（始终记录程序集与加载上下文信息）
	/// </summary>
	public static void WriteLog(string error, Type type, string additionalInfo)
	{
		try
		{
			var asm = type.Assembly;
			string location = GetAssemblyLocationSafe(asm);
			string moduleName = GetModuleFileNameSafe(type.Module);
			var loadCtx = AssemblyLoadContext.GetLoadContext(asm);
			// This is the calling thread's contextual reflection context, which is null unless one
			// has been entered; the null case is written as "<n/a>".
			var contextualCtx = AssemblyLoadContext.CurrentContextualReflectionContext;
			string loadCtxName = loadCtx?.Name ?? "<n/a>";
			// True only when the type's assembly lives in the default context; false for a custom
			// load context or when no context was found.
			bool isDefaultCtx = loadCtx == AssemblyLoadContext.Default;
			string contextualCtxName = contextualCtx?.Name ?? "<n/a>";

			var sb = new System.Text.StringBuilder();
			sb.AppendFormat("{0:yyyy-MM-dd HH:mm:ss}  ERROR: {1}", DateTime.Now, error);
			sb.AppendLine();
			sb.AppendLine("  Type: " + type.FullName);
			sb.AppendLine("  Assembly: " + asm.FullName);
			sb.AppendLine("  Location: " + location);
			sb.AppendLine("  Module: " + moduleName);
			sb.AppendLine("  LoadContext: " + loadCtxName);
			sb.AppendLine("  IsDefaultContext: " + isDefaultCtx);
			sb.AppendLine("  CurrentLoadContext: " + contextualCtxName);
			// Blank or whitespace-only extra text adds no line, so an entry without it has exactly
			// seven detail lines after the header.
			if (!string.IsNullOrWhiteSpace(additionalInfo))
				sb.AppendLine("  " + additionalInfo);
			sb.AppendLine(); // 额外空行分隔
			string text = sb.ToString();

			lock (_sync)
			{
				// Creating the directory before every append recreates it if it was deleted while
				// the process runs; CreateDirectory does nothing when the directory already
				// exists.
				Directory.CreateDirectory(_logDir);
				File.AppendAllText(_logFilePath, text);
			}
		}
		catch
		{
			// 记录日志失败，静默忽略，避免影响主流程
		}
	}

    /// <summary>
    /// 在 IExternalApplication.OnStartup 中记录错误（兼容重载）
    /// </summary>
    public static void WriteLog(string error, Type type, UIControlledApplication uiControlledApp, string additionalInfo)
    {
        var revitVersion = $"Revit {GetRevitVersionSafe(uiControlledApp)}";
        WriteLog(error, type, Combine(additionalInfo, revitVersion));
    }

    /// <summary>
    /// 在 IExternalCommand.Execute 中记录错误（兼容重载）
    /// </summary>
    public static void WriteLog(string error, Type type, UIApplication uiApp, string additionalInfo)
    {
        var revitVersion = $"Revit {GetRevitVersionSafe(uiApp)}";
        WriteLog(error, type, Combine(additionalInfo, revitVersion));
    }

    private static string Combine(string a, string b)
    {
        // For example, Combine("step 3", "Revit unknown") gives "step 3 | Revit unknown", while a
        // blank first part yields just "Revit unknown".
        if (string.IsNullOrWhiteSpace(a)) return b;
        return a + " | " + b;
    }

    /// <summary>
    /// Any exception while reading the version, including one from a null app, yields "unknown", so
    /// the entry is still written.
    /// </summary>
    private static string GetRevitVersionSafe(UIControlledApplication app)
    {
        try
        {
            return app.ControlledApplication.VersionNumber;
        }
        catch
        {
            return "unknown";
        }
    }

    private static string GetRevitVersionSafe(UIApplication uiApp)
    {
        try
        {
			return uiApp.Application.VersionNumber;
        }
        catch
        {
            return "unknown";
        }
    }

    private static string GetAssemblyLocationSafe(Assembly asm)
    {
        try
        {
            // An assembly loaded from a byte array reports an empty Location, which is written as
            // "<n/a>".
            return string.IsNullOrWhiteSpace(asm.Location) ? "<n/a>" : asm.Location;
        }
        catch
        {
            return "<n/a>";
        }
    }

    private static string GetModuleFileNameSafe(Module module)
    {
        try
        {
            return string.IsNullOrWhiteSpace(module.FullyQualifiedName) ? "<n/a>" : module.FullyQualifiedName;
        }
        catch
        {
            return "<n/a>";
        }
    }
}
