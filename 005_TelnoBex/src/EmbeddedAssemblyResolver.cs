using System;
using System.Collections.Generic;
using System.Reflection;
using System.Runtime.CompilerServices;

internal static partial class EmbeddedAssemblyResolver
{
	/// <summary>
	/// Only resource requests coming from this assembly are handled.
	/// </summary>
	private static readonly Assembly OwnAssembly = typeof(EmbeddedAssemblyResolver).Assembly;
	private static volatile Dictionary<string, AssemblyEntry> Entries;
	/// <summary>
	/// Per-thread flag that stops the handler from re-entering while it is resolving.
	/// </summary>
	[ThreadStatic]
	private static bool Resolving;

	internal static void RegisterResolver()
	{
		AppDomain.CurrentDomain.ResourceResolve += new ResolveEventHandler(OnResourceResolve);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static Assembly OnResourceResolve(object sender, ResolveEventArgs args)
	{
		if ((object)args.RequestingAssembly != (object)OwnAssembly) return null;
		if (Resolving) return null;
		return Resolve(args.Name);
	}

	[MethodImpl(MethodImplOptions.NoInlining)]
	private static Assembly Resolve(string name)
	{
		Resolving = true;
		try
		{
			LoadEntries();
			AssemblyEntry entry;
			if (!Entries.TryGetValue(name, out entry)) return null;
			return entry.GetAssembly();
		}
		finally
		{
			Resolving = false;
		}
	}

	/// <summary>
	/// Double-checked lazy load; Entries is volatile so the finished map is seen by other threads
	/// without the lock.
	/// </summary>
	private static void LoadEntries()
	{
		if (Entries != null) return;
		lock (OwnAssembly)
		{
			if (Entries != null) return;
			string map = ResourceStrings.Lookup(-1074925947);
			// Rows are separated by ':'; each row is a resource name followed by '|'-separated
			// names mapping to it.
			string[] rows = map.Split(new char[] { ':' });
			Dictionary<string, AssemblyEntry> entries = new Dictionary<string, AssemblyEntry>(1, StringComparer.Ordinal);
			for (int i = 0; i != rows.Length; i++)
			{
				string[] parts = rows[i].Split(new char[] { '|' });
				AssemblyEntry entry = new AssemblyEntry(parts[0]);
				for (int j = 1; j != parts.Length; j++)
				{
					// Add throws on a duplicate name, so each name must appear only once across
					// rows.
					entries.Add(parts[j], entry);
				}
			}
			Entries = entries;
		}
	}

	private sealed partial class AssemblyEntry
	{
		private readonly string resourceName;
		private volatile Assembly assembly;

		internal AssemblyEntry(string name)
		{
			resourceName = name;
		}

		private static Assembly LoadAssembly(string name)
		{
			// Falls back to a normal load by name when the loader returns nothing.
			Assembly loaded = AssemblyLoader.LoadAssembly(name);
			if (loaded == null)
			{
				loaded = Assembly.Load(name);
			}
			return loaded;
		}
	}
}
