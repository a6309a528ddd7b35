using System;
using System.Diagnostics.CodeAnalysis;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;

/// <summary>
/// Holds one load context and one assembly at a time; loading a different path replaces both, and
/// the previous context is no longer referenced from here.
/// </summary>
internal static class AssemblyLoader
{
    private static DependencyAssemblyLoadContext? _assemblyLoadContext;
    private static Assembly? _currentAssembly;
    private static string? _currentAssemblyPath;

    /// <summary>
    /// Retourne l'AssemblyLoadContext actuellement chargé.
    /// </summary>
    public static DependencyAssemblyLoadContext GetLoadContext()
    {
        if (_assemblyLoadContext == null)
            throw new InvalidOperationException("Assembly not loaded. Call LoadTelnoBexFromFile first.");
        return _assemblyLoadContext;
    }

    /// <summary>
    /// Charge une DLL dans un nouveau contexte si le chemin diffère du précédent.
    /// </summary>
    [SuppressMessage("Style", "IDE0060:Supprimer le paramètre inutilisé", Justification = "<En attente>")]
    public static Assembly LoadAssembly(Type type)
    {
        string path = type.Assembly.Location;

        // Location is empty for an assembly loaded without a file, so the simple name plus ".dll"
        // in the application base directory serves as both the path and the cache key.
        if (string.IsNullOrEmpty(path))
        {
            path = Path.Combine(AppContext.BaseDirectory, type.Assembly.GetName().Name + ".dll");
        }

        // The path compares case-insensitively, so the same file reuses the cached context and
        // assembly instead of loading again.
        if (_assemblyLoadContext == null || _currentAssembly == null || !string.Equals(_currentAssemblyPath, path, StringComparison.OrdinalIgnoreCase))
        {
            _currentAssemblyPath = path;
            _assemblyLoadContext = new DependencyAssemblyLoadContext(_currentAssemblyPath, false);
            _currentAssembly = _assemblyLoadContext.LoadFromAssemblyPath(_currentAssemblyPath);
        }

        return _currentAssembly;
    }

    public static T? CreateInstance<T>(Type type) where T : class
    {
        if (_assemblyLoadContext == null)
        {
            throw new InvalidOperationException("Assembly not loaded. Call LoadTelnoBexFromFile first.");
        }
        // The check only requires that a load has happened; the instance comes from the given
        // type, and a result that is not a T makes the cast throw.
        object? result = Activator.CreateInstance(type);
        return (T?)result;
    }

    public static object InvokeMethod(string typeName, string methodName, object[] parameters)
    {
        if (_assemblyLoadContext == null || _currentAssembly == null)
        {
            throw new InvalidOperationException("Assembly not loaded. Call LoadTelnoBexFromFile first.");
        }
        // throwOnError makes a missing type throw here, which the null-forgiving use on the next
        // line relies on.
        Type? type = _currentAssembly.GetType(typeName, throwOnError: true);
        MethodInfo? method = type!.GetMethod(methodName, BindingFlags.Public | BindingFlags.Static | BindingFlags.Instance | BindingFlags.NonPublic);
        if (method == null)
        {
            throw new MissingMethodException(typeName, methodName);
        }
        // Instance methods run on a fresh object built with the parameterless constructor, so no
        // state carries over between calls.
        object? instance = method.IsStatic ? null : Activator.CreateInstance(type);
        return method.Invoke(instance, parameters);
    }

    // Optionnel : exposer les contextes pour debug/statistiques
    public static (AssemblyLoadContext? Context, Assembly? Assembly) GetLoadState()
    {
        return (Context: _assemblyLoadContext, _currentAssembly);
    }
}
