using System.IO;
using System.Xml.Serialization;

namespace CalviRix.Forms
{
	public static class DataStoreHelper
	{
		internal static object storedObject;

		/// <summary>
		/// An XML round trip stores a separate copy, so later edits to the caller's object do not
		/// affect it. If it fails, nothing is stored.
		/// </summary>
		public static void Save<T>(T storeobject)
		{
			XmlSerializer xmlSerializer = new XmlSerializer(typeof(T));
			using MemoryStream stream = new MemoryStream();
			try
			{
				xmlSerializer.Serialize(stream, storeobject);
				stream.Seek(0L, SeekOrigin.Begin);
				storedObject = (T)xmlSerializer.Deserialize(stream);
			}
			catch
			{
				storedObject = null;
			}
		}

		/// <summary>
		/// Returns the same stored instance each time, or default when nothing of type T is stored.
		/// </summary>
		public static T Restore<T>()
		{
			if (!(storedObject is T))
			{
				return default(T);
			}
			return (T)storedObject;
		}
	}
}
