/*
 * Loads an assembly and its dependencies into a separate load context, resolving paths through a
 * resolver built from the main assembly's path. Names in a fixed list are first looked up among
 * assemblies already loaded in the default context, so this context shares those copies. All other
 * names, and listed names not yet loaded, resolve to a file under this context. Native libraries
 * resolve through the same resolver.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Runtime.Loader;

internal sealed class DependencyAssemblyLoadContext : System.Runtime.Loader.AssemblyLoadContext
{
    private readonly System.Runtime.Loader.AssemblyDependencyResolver _resolver;

    /// <summary>
    /// The context is named after the file without its extension, so "plugins/Foo.dll" gives "Foo".
    /// </summary>
    public DependencyAssemblyLoadContext(string mainAssemblyToLoadPath, bool isCollectible = false)
        : base(Path.GetFileNameWithoutExtension(mainAssemblyToLoadPath), isCollectible)
    {
        _resolver = new System.Runtime.Loader.AssemblyDependencyResolver(mainAssemblyToLoadPath);
        _mainAssemblyToLoadPath = mainAssemblyToLoadPath;
    }

    [System.Diagnostics.DebuggerBrowsable(System.Diagnostics.DebuggerBrowsableState.Never)]
    private readonly string _mainAssemblyToLoadPath;

    public string GetAssemblyPath()
    {
        return _mainAssemblyToLoadPath;
    }

    protected override Assembly Load(AssemblyName assemblyName)
    {
        // Matching is by simple name only, so a version differing from the default context's copy
        // is still shared.
        if (IsProtectedAssembly(assemblyName))
        {
            // Look for an existing assembly that is already loaded
            var existingAssembly = AssemblyLoadContext.Default
                .Assemblies
                .FirstOrDefault(a => a.GetName().Name == assemblyName.Name);

            if (existingAssembly != default(Assembly))
                // The assembly is already loaded, return it.
                return existingAssembly;
        }

        var dllPath = _resolver.ResolveAssemblyToPath(assemblyName);
        // Returning null lets the runtime fall back to the default context.
        return dllPath != default(string) ? LoadFromAssemblyPath(dllPath) : default(Assembly);
    }

    protected override IntPtr LoadUnmanagedDll(string unmanagedDllName)
    {
        var dllPath = _resolver.ResolveUnmanagedDllToPath(unmanagedDllName);

        // IntPtr.Zero lets the runtime use its default native probing.
        return dllPath != default(string) ? LoadUnmanagedDllFromPath(dllPath) : IntPtr.Zero;
    }

    private static bool IsProtectedAssembly(AssemblyName assemblyName)
    {
        var assemblyPath = assemblyName.Name;
        // A nameless request is not treated as listed and goes to the resolver.
        if (assemblyPath == null)
        {
            return false;
        }

        // Comparisons are ordinal and case-sensitive, so "api.X" is not matched.
        return assemblyPath.StartsWith("API.", StringComparison.Ordinal) || //API assembly
               assemblyPath == "DynamoCore" ||
               assemblyPath == "DynamoServices" ||
               assemblyPath == "DynamoUtilities" ||
               assemblyPath.StartsWith("ProtoGeometry", StringComparison.Ordinal) ||
               assemblyPath == "VMDataBridge" ||
               assemblyPath.StartsWith("LibG", StringComparison.Ordinal);
    }
}
