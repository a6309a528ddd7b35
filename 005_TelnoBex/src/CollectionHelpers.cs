using Newtonsoft.Json;
using TelnoBex.PIAAPI.Classes.DataSource;
using TelnoBex.PIAAPI.API;
using System;
using System.Collections.Generic;

[System.Runtime.InteropServices.StructLayout(System.Runtime.InteropServices.LayoutKind.Auto, CharSet = System.Runtime.InteropServices.CharSet.Auto)]
internal static class CollectionHelpers
{
	/// <summary>
	/// Throws on a null list; an empty list returns default(T), e.g. null or 0.
	/// </summary>
	internal static T FirstOrDefault<T>(List<T> list)
	{
		if (list == null) throw new ArgumentNullException();
		if (list.Count <= 0)
		{
			return default(T);
		}
		return list[0];
	}

	/// <summary>
	/// Same rule for arrays: null throws, empty returns default(T).
	/// </summary>
	internal static T FirstOrDefault<T>(T[] array)
	{
		if (array == null) throw new ArgumentNullException();
		if (array.Length == 0)
		{
			return default(T);
		}
		return array[0];
	}
}
